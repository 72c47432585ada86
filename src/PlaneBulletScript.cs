/*
 * Moves a bullet straight toward enemyTarget at 250 units per second and destroys it after 2.5
 * seconds or on its first collision. Hitting a Traffic object stops and pauses that object's
 * hoMove component, disables its TrafficCollision and activates its first child.
 */
using UnityEngine;
using System.Collections;

public class PlaneBulletScript : MonoBehaviour {
    public GameObject playerPlane;
    public Transform enemyTarget;
    private float speed = 250;
    void Start () {
        playerPlane = GameObject.FindGameObjectWithTag("PlayerPLane");
        StartCoroutine(Wait());
    } 
	
	// Update is called once per frame
	void Update () {
        float step = speed * Time.deltaTime;
        // MoveTowards never overshoots, so the bullet comes to rest on the target's position.
        // enemyTarget must be assigned or this throws every frame.
        transform.position = Vector3.MoveTowards(transform.position, enemyTarget.position, step);
    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(2.5f);
        
        Destroy(gameObject);
    }
    private void OnCollisionEnter(Collision col)
    {
        if(col.collider.tag == "Traffic")
        {
            col.gameObject.GetComponent<hoMove>().StopAllCoroutines();
            col.gameObject.GetComponent<hoMove>().Pause();
            col.gameObject.GetComponent<TrafficCollision>().enabled = false;
            col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        // Destroys the bullet on any collision, not only on Traffic.
        Destroy(gameObject);
    }
}
