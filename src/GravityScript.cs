using UnityEngine;

public class GravityScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            // Turns the field off for one second after the player enters so it cannot fire again
            // immediately.
            GetComponent<CircleCollider2D>().enabled = false;
            Invoke("EnableCollider", 1f);
        }
    }  
    void EnableCollider()
    {
        GetComponent<CircleCollider2D>().enabled = true;
    }
}
