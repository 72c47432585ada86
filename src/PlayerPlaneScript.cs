using UnityEngine;

/// <summary>
/// Empty component; PlaneBulletController holds a reference to it.
/// </summary>
public class PlayerPlaneScript : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
