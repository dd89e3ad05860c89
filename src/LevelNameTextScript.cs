using UnityEngine;
using UnityEngine.UI;
public class LevelNameTextScript : MonoBehaviour {
    private Text myTex;
	// Use this for initialization
	void Start () {
        myTex = GetComponent<Text>();
        // Shows the grandparent's object name, so the UI hierarchy must keep that depth.
        myTex.text = gameObject.transform.parent.parent.gameObject.name;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
