using UnityEngine;
using UnityEngine.SceneManagement;


public class BGTextScript : MonoBehaviour {
    private MeshRenderer myMesh;
    private TextMesh myText;
	// Use this for initialization
	private void Awake () {
        myMesh = GetComponent<MeshRenderer>();
        myMesh.sortingOrder = -19;
        myText = GetComponent<TextMesh>();
        // Drops the first six characters of the scene name, so "Level 12" shows as "12"; a name
        // shorter than six characters throws.
        myText.text = SceneManager.GetActiveScene().name.Substring(6);

    }

    // Update is called once per frame
    void Update () {

	}
}
