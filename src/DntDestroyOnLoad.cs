using UnityEngine;

public class DntDestroyOnLoad : MonoBehaviour {
    public static DntDestroyOnLoad bgMusicInstance;

    // Use this for initialization
    void Awake () {

        

        // Only one music object survives; copies in reloaded scenes are destroyed at once so the
        // music never restarts.
        if (bgMusicInstance)
        {
            DestroyImmediate(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
            bgMusicInstance = this;
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
