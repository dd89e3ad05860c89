/*
 * Drives a power-up object that destroys itself after five seconds, or earlier when it enters a
 * MainCamera-tagged trigger. Reaching a Goal-tagged trigger while PlayerScript.comp is false
 * completes the level through PlayerScript and sets PlatformControl's waitAd flag.
 */
using UnityEngine;

public class BallPowerScript : MonoBehaviour {
    private Animator myAnim;
	void Start () {
        myAnim = GameObject.FindGameObjectWithTag("Smoky").GetComponentInChildren<Animator>();
        Invoke("des", 5f);
        
	}
	
	// Update is called once per frame
	void Update () {

        
	}

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Goal" && !FindObjectOfType<PlayerScript>().comp)
        {
            FindObjectOfType<AudioManager>().CompSound1.Play();
            FindObjectOfType<AudioManager>().Success.Play();
            myAnim.SetTrigger("SmokeIn");
            FindObjectOfType<PlayerScript>().PowerComp = true;
            FindObjectOfType<PlayerScript>().Levelpaar();
            // Setting waitAd makes ButtonManager.nextBtnAd skip its call until
            // ButtonManager.gameAd clears the flag again.
            PlatformControl.Instance.waitAd = true;
        }


        if (col.gameObject.tag == "MainCamera")
        {
            Destroy(this.gameObject);
        }
    }

    void des()
    {
        Destroy(this.gameObject);
    }
}
