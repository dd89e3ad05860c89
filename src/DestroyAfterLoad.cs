/*
 * Keeps one instance alive across scene loads and removes later copies at once. Each frame it pins
 * itself 10 units along z from the main camera, so a camera at z -10 puts it at z 0.
 */
using UnityEngine;

public class DestroyAfterLoad : MonoBehaviour {
    public static DestroyAfterLoad TranInstance;
    // Use this for initialization
    private void Awake()
    {
        if (TranInstance)
        {
            DestroyImmediate(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
            TranInstance = this;
        }
    }
    void Start () {
		
	}
	 
	// Update is called once per frame
	void Update () {
       
        transform.position = Camera.main.transform.position + new Vector3(0, 0, 10);
    }
}
