using UnityEngine;

public class DestroyParticle : MonoBehaviour {
    private ParticleSystem part;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Destroys the object on the first frame its particle system is not playing, including a
		// system that has not yet started.
		if(!this.gameObject.GetComponent<ParticleSystem>().isPlaying)
        {
            Destroy(this.gameObject);
        }
	}
}
