/*
 * Acts as a kill zone. When a Player-tagged collider enters while PlayerScript.comp is false, it
 * plays a random Fail sound and destroys the collider's parent. One second later it resets the
 * camera to the origin and spawns PlayerPrefab where the object named Ball stood at Start.
 */
using UnityEngine;

public class DeadScript : MonoBehaviour {
    private Vector3 startPos;
    [SerializeField]
    private GameObject PlayerPrefab;
    public int deads;
	// Use this for initialization
	void Start () {
        startPos = GameObject.Find("Ball").transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player" && !FindObjectOfType<PlayerScript>().comp)
        {
            FindObjectOfType<AudioManager>().Fail[Random.Range(0, FindObjectOfType<AudioManager>().Fail.Length)].Play();
            Destroy(col.gameObject.transform.parent.gameObject);
            Invoke("Respawn", 1f);
            // deads counts from 0 to 5, and the next death resets it to 0, so it wraps every six
            // deaths.
            if(deads <= 4)
            {
                deads++;
            }
            else
            {
                if(PlayerPrefs.GetInt("PowerUps") == 0)
                {
                }
                deads = 0;
            }
        }
    }

    void Respawn()
    {
        Camera.main.transform.position = new Vector3(0, 0, -10);
        Instantiate(PlayerPrefab, startPos, Quaternion.identity);
    }
}
