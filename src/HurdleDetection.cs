/*
 * Tracks the robot's health and reacts to what it collides with. Health is a static field, so
 * every instance shares one value, and Start does not reset it. Hit lowers health, and Update
 * redraws the health bar from it each frame. OnCollisionEnter spawns sparks, plays the crash clip
 * and vibrates for contacts with anything outside the listed ground, player and traffic tags, then
 * applies crash damage gated by the once flag. Touching a Water-tagged object disables the
 * camera's follow component and, through WaitDrown, reports failure to the game controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class HurdleDetection : MonoBehaviour
{
    GameObject gc;
    public static  int health = 100;
    int maxHealth = 100;
    GameObject mc;
    RaycastHit hit;
    Vector3 right, down;
    public static int excavatorOnFire;
    public Image healthBar;
	public GameObject spark;
    int truckNo;
	public AudioClip crashS;
    float timeInHours;
    float distanceTravelled;
    // Use this for initialization
    void Start()
    {
        // Both objects are looked up once by tag. The water branch and WaitDrown rely on them
        // being found.
        mc = GameObject.FindGameObjectWithTag("MainCamera");
        gc = GameObject.FindGameObjectWithTag("GameController");
    }
    bool once;
    // Update is called once per frame
    void Update()
    {
        right = transform.TransformDirection(Vector3.right);
        Debug.DrawRay(transform.position + transform.right, right, Color.red);
        if (Physics.Raycast(transform.position + transform.right, right, out hit, 5))
        {
            if (hit.collider.tag == "SideCol")
            {
            }
        }
        else
        {
        }
        // The bar is rebuilt from health every frame, so any earlier change to fillAmount lasts
        // one frame at most. For example, 75 of 100 gives 0.75. The float cast stops integer
        // division from giving 0.
        healthBar.fillAmount = (float)health / maxHealth;
    }
    public void OnCollisionEnter(Collision col)
    {
        Debug.Log("OnEnter " + col.gameObject.name);
        if (col.gameObject.tag == "Bullet")
        {
            healthBar.fillAmount -= 0.5f;
        }

        // Street, Player, Grass, digger and Traffic contacts are excluded, so only other objects
        // cause sparks and crash damage.
        if (col.gameObject.tag != "Street" && col.gameObject.tag != "Player" && col.gameObject.tag != "Grass" && col.gameObject.tag != "digger" && col.gameObject.tag != "Traffic")
        {
            if (col.transform != transform && col.contacts.Length != 0)
            {
                // Each contact point gets its own spark, clip and vibration, so a collision with
                // three contacts plays the clip three times.
                for (int i = 0; i < col.contacts.Length; i++)
                {
                    Instantiate(spark, col.contacts[i].point, Quaternion.identity);
                    GetComponent<AudioSource>().PlayOneShot(crashS);
                    Handheld.Vibrate();
                }
            }
            // The once flag limits crash damage to one Hit(5) per contact burst; WaitCrash clears
            // it 1 second after the hit. From 100, twenty such hits reach zero.
            if (!once)
            {
                Hit(5);
                once = true;
                StartCoroutine(WaitCrash());
            }
        }
        
		// Water is not in the exclusion list above, so a Water contact also produces sparks and
		// crash damage before the drown sequence starts.
		if (col.gameObject.tag == "Water")
        {
            mc.GetComponent<VehicleCamera>().enabled = false;
            StartCoroutine(WaitDrown());
        }
    }
    public void OnCollisionExit(Collision col)
    {
        if (col.gameObject.tag != "Street" && col.gameObject.tag != "Passenger" && col.gameObject.tag != "GPlane")
        {
        }
    }

    public void OnTriggerEnter(Collider col)
    {
    }
    IEnumerator WaitDrown()
    {
        // Fails the level 0.1 seconds after the water contact, calling CallFail and then Failed
        // with the drown message.
        yield return new WaitForSeconds(0.1f);
        gc.GetComponent<GamePlayController>().CallFail();
        gc.GetComponent<GamePlayController>().Failed("You're Drown!\n Start over by pressing the RESTART button");
    }
    IEnumerator WaitCrash()
    {
        yield return new WaitForSeconds(1.0f);
        once = false;
    }
    public void OnRefreshBtn()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y + 3.0f, transform.position.z);
    }
	/// <summary>
	/// Subtracts damage from the shared health and clears once. Health is not clamped, so it can go
	/// below zero, and every hit while at or below zero calls Failed again.
	/// </summary>
	public void Hit(int damage)
    {
        health -= damage;
        once = false;
        if (health <= 0)
        {
			GameObject.FindWithTag("GameController").GetComponent<GamePlayController>().Failed("Robot's critically damaged!\n Start over by pressing the RESTART button");
            if (gameObject.tag == "PlayerCar")
            {
            }
        }
    }
}
