using UnityEngine;

public class NPCCollision : MonoBehaviour {

    [SerializeField]
    private AudioClip m_AudioCollision;
	// Use this for initialization
	void Start () {

    }
	
    // Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision col)
    {
        
        GameObject gameObject = new GameObject();
        AudioSource audio = gameObject.AddComponent<AudioSource>();
        audio.clip = m_AudioCollision;
        gameObject.transform.position = Camera.main.transform.position;
        audio.volume = 0.05f;
        
        audio.Play();
        gameObject.AddComponent<DestroyAfterSecond>();
    }


}
