/*
 * Shows the transform buttons while the player is inside the runway trigger. A plane inside
 * enables roboBtn and a robot inside enables PlaneBtn, re-applied on every stay callback, and
 * leaving hides the matching button.
 */
using UnityEngine;

public class RunwayScript : MonoBehaviour {
    public GameObject PlaneBtn;
    public GameObject roboBtn;
    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    private void OnTriggerStay(Collider col)
    {
        // The two tag checks are separate ifs, so each stay call tests both.
        if(col.gameObject.tag == "PlayerPlane")
        {
            roboBtn.SetActive(true);
        }if(col.gameObject.tag == "PlayerRobot")
        {
            PlaneBtn.SetActive(true);
        }
    }
    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "PlayerPlane")
        {
            Debug.Log("Exit >>>>>>>>>>>>>>>>>>>" + col.gameObject.tag);
            roboBtn.SetActive(false);
        }else if (col.gameObject.tag == "PlayerRobot")
        {
            PlaneBtn.SetActive(false);
        }
    }
}
