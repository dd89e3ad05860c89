using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerScript : MonoBehaviour {
    public bool comp;
    public bool PowerComp;
    [SerializeField]
    private GameObject PowerBall;

    private void OnTriggerEnter2D(Collider2D col)
    {
        // A level is credited once, by the ball or by the power ball.
        if (col.gameObject.tag == "Goal" && !comp && !PowerComp)
        {
            comp = true;
            FindObjectOfType<AudioManager>().CompSound.Play();
            FindObjectOfType<AudioManager>().Success.Play();
            Levelpaar();
        }
    }

    /// <summary>
    /// Passing scene "Level N" unlocks "Level N+1", the key that LevelSelection reads.
    /// </summary>
    public void Levelpaar()
    {
        PlayerPrefs.SetInt("Level " + (int.Parse(SceneManager.GetActiveScene().name.Substring(6)) + 1), 1);
    }

    public void PowerUp()
    {
        Instantiate(PowerBall, transform.position, Quaternion.identity);
    }
}
