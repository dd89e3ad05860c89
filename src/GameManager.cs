/*
 * Owns the exit, love-playing and offer panels. Each No button resets Time.timeScale to 1 before
 * hiding its panel, and Yes on exit quits. Instance is set by the first GameManager to wake.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
    public static GameManager Instance { get; private set; }
    public GameObject ExitCanvas, LovePlayingCanvas, OfferCanvas;
    // Use this for initialization
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    void Start () {
 
	}
	 
	// Update is called once per frame
	void Update () {
        // Pressing Delete erases every PlayerPrefs key, level progress included.
        if(Input.GetKeyDown(KeyCode.Delete))
        {
            PlayerPrefs.DeleteAll();
        }
    }

    public void btnExitYes()
    {
        Application.Quit();
    }
    public void btnExitNo()
    {
        Time.timeScale = 1;
        ExitCanvas.SetActive(false);
    }

    public void btnLovedPlayingCanvasNo()
    {
        Time.timeScale = 1;
        // Counts dismissals; a missing key reads as 0, so the first close stores 1.
        PlayerPrefs.SetInt("Closed", PlayerPrefs.GetInt("Closed") + 1);
        print(PlayerPrefs.GetInt("Closed"));
        LovePlayingCanvas.SetActive(false);
    }

    public void offerCanvasDisplay()
    {
        OfferCanvas.SetActive(true);
    }
    public void btnOfferCanvasNo()
    {
        Time.timeScale = 1;
        OfferCanvas.SetActive(false);
    }

}
