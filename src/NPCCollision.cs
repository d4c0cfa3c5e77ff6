/*
 * Plays a quiet sound on every collision. Each time, a new GameObject placed at the main camera's
 * position gets an AudioSource with the serialized clip at volume 0.05, and a DestroyAfterSecond
 * component.
 */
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
        
        GameObject go = new GameObject();
        AudioSource audio = go.AddComponent<AudioSource>();
        audio.clip = m_AudioCollision;
        go.transform.position = Camera.main.transform.position;
        audio.volume = 0.05f;
        
        audio.Play();
        go.AddComponent<DestroyAfterSecond>();
    }


}
