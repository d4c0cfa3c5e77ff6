using UnityEngine;

public class DestroyAfterSecond : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        Destroy(gameObject, 1f);
    }
}
