/*
 * Fires the plane's two guns from a UI button. OnFireDown plays the gun sound through the main
 * camera's audio source and spawns one bullet at each muzzle. The isFire flag blocks further shots
 * until OnFireUp clears it, so each press fires exactly one pair.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaneBulletController : MonoBehaviour {
    public PlayerPlaneScript ppc;
    public float speed = 300;
    AudioSource mainCamAudio;
    public AudioClip GSound;
    public Transform PlaneBbulletPos1;
    public Transform PlaneBbulletPos2;
    public GameObject PBullet1;
    public GameObject PBullet2;
    bool isFire;
	// Use this for initialization
	void Start () {
        // The main camera's audio source is cached here; OnFireDown needs it.
        mainCamAudio = GameObject.FindWithTag("MainCamera").transform.GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    public void OnFireDown()
    {
        if (!isFire)
        {
            isFire = true;
            mainCamAudio.PlayOneShot(GSound);
            GameObject b1 = Instantiate(PBullet1, PlaneBbulletPos1.position, PlaneBbulletPos1.rotation);
            // Velocity follows the spawned bullet's forward axis, taken from its muzzle's
            // rotation. At speed 300, the bullet moves 300 units per second.
            b1.GetComponent<Rigidbody>().velocity = b1.transform.forward * speed;
            GameObject b2 = Instantiate(PBullet2, PlaneBbulletPos2.position, PlaneBbulletPos2.rotation);
            b2.GetComponent<Rigidbody>().velocity = b2.transform.forward * speed;
           

        }
    }
    public void OnFireUp()
    {
        isFire = false;
    }
}
