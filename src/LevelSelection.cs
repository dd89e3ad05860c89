/*
 * Runs a level ball on the level-select screen. While moving is true, it pans Camera.main toward
 * the page of the highest unlocked group, and ButtonManager's paging waits until that ends.
 * Tapping starts an async load of "Level " plus the parent's name with activation held back. The
 * ball and its two hands then fade while the hands fall, and a smoke transition plays before the
 * scene switches.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {
    private GameObject[] hand;
    private bool balltapped;
    public bool moving = true;
    public GameObject Effects;
    public Color[] myCol;
    AsyncOperation async;
    private Animator myAnim;
    float alpha = 1;
    // Use this for initialization
    void Awake ()
    {
        // Makes sure the last branch of LevelCheck always matches, so a fresh save pans to the
        // 1-10 page.
        PlayerPrefs.SetInt("Level 1", 1);
	}
    private void Start()
    {
        hand = new GameObject[2];
        for (int i = 0; i < hand.Length; i++)
        {
            // The hands are the parent's children at indexes 1 and 2, so the parent needs at least
            // three children.
            hand[i] = transform.parent.GetChild(i + 1).gameObject;
        }
        moving = true;
        myAnim = GameObject.FindGameObjectWithTag("Smoky").GetComponentInChildren<Animator>();
    }
    // Update is called once per frame
    void Update () {
        LevelCheck();
        if(balltapped)
        {
            // Eases alpha toward 0 without reaching it. At 60 fps the factor is about 0.033, so
            // alpha drops from 1 to about 0.967 on the first frame.
            alpha = Mathf.Lerp(alpha, 0, Time.deltaTime * 2f);
            for (int i = 0; i < hand.Length; i++)
            {
                hand[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1,alpha);
                hand[i].GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
                gameObject.transform.GetChild(0).gameObject.GetComponent<TextMesh>().color = new Color(1, 1, 1, alpha);
            }
        }   
    }

    private void OnMouseDown()
    {
        FindObjectOfType<AudioManager>().CompSound1.Play();
        FindObjectOfType<AudioManager>().ButtonTap.Play();
        balltapped = true;
        Invoke("Anim", 1f);
        // Disabling the collider keeps a second tap from starting another load.
        GetComponent<CircleCollider2D>().enabled = false;
        async = SceneManager.LoadSceneAsync("Level " + gameObject.transform.parent.gameObject.name);
        // Holding activation back lets the smoke animation play while the scene loads.
        async.allowSceneActivation = false;
        // SELECTLEVEL only ever rises. int.Parse throws if the parent's name is not a whole
        // number.
        if (PlayerPrefs.GetInt("SELECTLEVEL") < int.Parse(gameObject.transform.parent.gameObject.name))
        {
            PlayerPrefs.SetInt("SELECTLEVEL", int.Parse(gameObject.transform.parent.gameObject.name));
        }
        
    }
    /// <summary>
    /// Runs one second after the tap and allows the scene switch 0.7 s later, about 1.7 s after the
    /// tap.
    /// </summary>
    void Anim()
    {
        myAnim.SetTrigger("SmokeIn");
        Invoke("LoadScene", 0.7f);
    }
    void LoadScene()
    {
        myAnim.SetTrigger("SmokeOut");
        // The switch happens only once loading has finished, so a slow load delays it past this
        // call.
        async.allowSceneActivation = true;
    }
    /// <summary>
    /// Checks groups from the highest start level down and uses the first whose key is 1. With
    /// Level 21 set but Level 31 not, the target is the object named 21-30. The step is 0.02 units
    /// per frame, so a 22.5-unit pan takes 1125 frames, and moving stays true until the camera
    /// equals the target.
    /// </summary>
    void LevelCheck()
    {
        if (moving)
        {
            #region LevelCheck

            if (PlayerPrefs.GetInt("Level 51") == 1)
            {
                Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, GameObject.Find("51-60").transform.position + new Vector3(0, 0, -10), 0.02f);
                if (Camera.main.transform.position == GameObject.Find("51-60").transform.position + new Vector3(0, 0, -10))
                {
                    moving = false;
                }
            }
            else if (PlayerPrefs.GetInt("Level 41") == 1)
            {
                Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, GameObject.Find("41-50").transform.position + new Vector3(0, 0, -10), 0.02f);
                if (Camera.main.transform.position == GameObject.Find("41-50").transform.position + new Vector3(0, 0, -10))
                {
                    moving = false;
                }
            }
            else if (PlayerPrefs.GetInt("Level 31") == 1)
            {
                Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, GameObject.Find("31-40").transform.position + new Vector3(0, 0, -10), 0.02f);
                if (Camera.main.transform.position == GameObject.Find("31-40").transform.position + new Vector3(0, 0, -10))
                {
                    moving = false;
                }
            }
            else if (PlayerPrefs.GetInt("Level 21") == 1)
            {
                Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, GameObject.Find("21-30").transform.position + new Vector3(0, 0, -10), 0.02f);
                if (Camera.main.transform.position == GameObject.Find("21-30").transform.position + new Vector3(0, 0, -10))
                {
                    moving = false;
                }
            }
            else if (PlayerPrefs.GetInt("Level 11") == 1)
            {
                Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, GameObject.Find("11-20").transform.position + new Vector3(0, 0, -10), 0.02f);

                if (Camera.main.transform.position == GameObject.Find("11-20").transform.position + new Vector3(0, 0, -10))
                {
                    moving = false;
                }
            }
            else if (PlayerPrefs.GetInt("Level 1") == 1)
            {
                Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, GameObject.Find("1-10").transform.position + new Vector3(0, 0, -10), 0.02f);
                if (Camera.main.transform.position == GameObject.Find("1-10").transform.position + new Vector3(0, 0, -10))
                {
                    moving = false;
                }
            }
            #endregion
        }     
    }
}
