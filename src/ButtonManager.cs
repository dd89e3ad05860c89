/*
 * Handles UI button callbacks for reloading, going home, level-select paging and reward callbacks.
 * The paging buttons only store a target camera position and clear a reached flag; Update then
 * slides Camera.main there and sets the flag back, so a new page move is refused until the last
 * one ends. Progress and reward deadlines live in PlayerPrefs, and the ad-related steps go through
 * PlatformControl.Instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonManager : MonoBehaviour {
    public bool reachedR = true;
    public bool reachedL = true;
    public static ButtonManager Instance { get; set; }

    public Vector3 rightPos, leftPos;
    public GameObject PowerPlane;
    bool Power;
    public bool IsLevelMenu;

    private void Awake()
    {
        // A later copy leaves Instance pointing at the first one and is not destroyed.
        if (Instance == null)
        {
            Instance = this;
        }
    }
    // Use this for initialization
    void Start () {
        Power = true;
        gameAd();
	}
	/// <summary>
	/// Raises MAXLEVEL to SELECTLEVEL on a new level and picks an ADTYPE by that level; missing
	/// keys read as 0. Example: MAXLEVEL 4 and SELECTLEVEL 5 stores 5 and, since 5 is odd, passes
	/// ADTYPE.INTER. SELECTLEVEL 12 is even and a multiple of 6, so it passes ADTYPE.REWARD.
	/// SELECTLEVEL 8 only updates MAXLEVEL.
	/// </summary>
	public void gameAd() {
        PlatformControl.Instance.waitAd = false;
        if (PlayerPrefs.GetInt("MAXLEVEL") >= PlayerPrefs.GetInt("SELECTLEVEL"))
            return;
        if (PlayerPrefs.GetInt("SELECTLEVEL") > 1)
        {
            PlayerPrefs.SetInt("MAXLEVEL", PlayerPrefs.GetInt("SELECTLEVEL"));
            if (PlayerPrefs.GetInt("SELECTLEVEL") % 2 != 0)
            {
                PlatformControl.Instance.UnityCallAndroid(MSGTYPE.GAME, ADTYPE.INTER);
            }
            else if ((PlayerPrefs.GetInt("SELECTLEVEL") >= 6) && (PlayerPrefs.GetInt("SELECTLEVEL") % 6 == 0))
            {
                PlatformControl.Instance.UnityCallAndroid(MSGTYPE.GAME, ADTYPE.REWARD);
            }

        }

    }



    public void btnWatchVideo()
    {
            Debug.Log("Watch Video");

    }


    /// <summary>
    /// Starts the swipe sound and smoke animation first, then reloads the current scene 0.2 s
    /// later.
    /// </summary>
    public void btnReload()
    {
        FindObjectOfType<AudioManager>().Swipe.Play();
        GameObject.FindGameObjectWithTag("Smoky").GetComponentInChildren<Animator>().SetTrigger("SmokeInOut");
        Invoke("Rel", 0.2f);
    }
    void Rel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void btnHome()
    {
        FindObjectOfType<AudioManager>().Swipe.Play();
        GameObject.FindGameObjectWithTag("Smoky").GetComponentInChildren<Animator>().SetTrigger("SmokeInOut");
        Invoke("Hom", 0.2f);
    }
    void Hom()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void btnCreditsClose()
    {
        // GameObject.Find only finds active objects, so this works only while CreditsCanvas is
        // shown.
        Time.timeScale = 1;
        GameObject.Find("CreditsCanvas").SetActive(false);
    }

    public void btnMoreGames()
    {
        PlayerPrefs.SetInt("MoreGames", 1);
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID&hl=en");
    }

    public void btnRateUs()
    {
        PlayerPrefs.SetInt("RateUs", 1);
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    /// <summary>
    /// Pans one 5.625-unit page to the right. The move is refused while either pan is running or
    /// while LevelSelection is still moving the camera. From x 0, four presses reach 22.5, and a
    /// fifth reaches 28.125, where x &lt; 22.6 fails.
    /// </summary>
    public void btnRight()
    {
        if (Camera.main.transform.position.x < 22.6f && reachedR && reachedL && !FindObjectOfType<LevelSelection>().moving)
        {
            FindObjectOfType<AudioManager>().Swipe.Play();
            rightPos = Camera.main.transform.position + new Vector3(5.625f, 0, 0);
            reachedR = false;
        }
    }
    public void btnLeft()
    {
        if (Camera.main.transform.position.x > 0 && reachedL && reachedR && !FindObjectOfType<LevelSelection>().moving)
        {
            FindObjectOfType<AudioManager>().Swipe.Play();
            leftPos = Camera.main.transform.position + new Vector3(-5.625f, 0, 0);
            reachedL = false;
        }
    }
    public void btnPower()
    {
        powerBtnAd();
    }
    /// <summary>
    /// On true, spawns PowerPlane at (-8.5, 2, -0.01), tilted 8 degrees about z, and calls
    /// PlayerScript.PowerUp. False does nothing.
    /// </summary>
    public void btnPowerAdCallBack(bool _powerUp = true)
    {
        if (_powerUp)
        {
            FindObjectOfType<AudioManager>().PowerUp.Play();
            Instantiate(PowerPlane, new Vector3(-8.5f, 2f, -0.01f), Quaternion.Euler(new Vector3(0, 0, 8f)));
            FindObjectOfType<PlayerScript>().PowerUp();
        }
    }
    /// <summary>
    /// Stores a deadline 24 hours from now as DateTime.ToBinary text and saves at once so it
    /// survives a quit.
    /// </summary>
    public void ResetEASYRewardTime()
    {
        System.DateTime theNewTime = System.DateTime.Now.Add(new System.TimeSpan(24, 0, 0));
        PlayerPrefs.SetString("EASYREWARDTIME", theNewTime.ToBinary().ToString());
        PlayerPrefs.Save();
    }

    public void ResetNEXTRewardTime()
    {
        System.DateTime theNewTime = System.DateTime.Now.Add(new System.TimeSpan(24, 0, 0));
        PlayerPrefs.SetString("NEXTREWARDTIME", theNewTime.ToBinary().ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns the current time when nothing is stored. Convert.ToInt64 throws on text that is not
    /// a number.
    /// </summary>
    System.DateTime GetEASYRewardTime()
    {
        string _time = PlayerPrefs.GetString("EASYREWARDTIME", string.Empty);
        if (!string.IsNullOrEmpty(_time))
        {
            return System.DateTime.FromBinary(System.Convert.ToInt64(_time));
        }

        return System.DateTime.Now;
    }

    System.DateTime GetNEXTRewardTime()
    {
        string _time = PlayerPrefs.GetString("NEXTREWARDTIME", string.Empty);
        if (!string.IsNullOrEmpty(_time))
        {
            return System.DateTime.FromBinary(System.Convert.ToInt64(_time));
        }
        return System.DateTime.Now;
    }

    public void powerBtnAd()
    {
        PlatformControl.Instance.UnityCallAndroid(MSGTYPE.EASY, ADTYPE.REWARD);
    }

    public void nextBtnAd() {

        if (!PlatformControl.Instance.waitAd)
        {
            PlatformControl.Instance.UnityCallAndroid(MSGTYPE.NEXT, ADTYPE.REWARD);
        }
    }

    /// <summary>
    /// On a granted reward, completes the level and sets the key LOCK plus one less than the build
    /// index to 1. For example, build index 6 writes LOCK5.
    /// </summary>
    public void nextAdCallBack(bool _next){
        if (_next) {
            FindObjectOfType<PlayerScript>().Levelpaar();
            FindObjectOfType<AudioManager>().CompSound.Play();
            FindObjectOfType<AudioManager>().CompSound1.Play();
            FindObjectOfType<AudioManager>().Success.Play();
            PlayerPrefs.SetInt("LOCK" + (SceneManager.GetActiveScene().buildIndex - 1), 1);
        }
    }
	/// <summary>
	/// Steps 0.5 units per frame, independent of frame time, so a 5.625-unit page takes 12 frames.
	/// MoveTowards lands exactly on the target, so the equality check ends the pan.
	/// </summary>
	void Update () {
		if(!reachedR)
        {
            Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, rightPos, 0.5f);
            if (Camera.main.transform.position == rightPos)
            {
                reachedR = true;
            }
        }

        if (!reachedL)
        {
            Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, leftPos, 0.5f);
            if (Camera.main.transform.position == leftPos)
            {
                reachedL = true;
            }
        }
    }
}
