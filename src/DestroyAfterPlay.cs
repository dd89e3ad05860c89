/*
 * Keeps its object across scene loads and destroys it once its AudioSource clip's length in
 * seconds has passed.
 */
using UnityEngine;

public class DestroyAfterPlay : MonoBehaviour {

	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(this.gameObject);
        Invoke("Des", GetComponent<AudioSource>().clip.length);
    }
	void Des()
    {
        Destroy(this.gameObject);
    }
}
