/*
 * Sets up a zombie's Animator on Awake, giving layer 1 full weight. On the first Update it writes
 * 3 to the direction parameter through its HashID hash, and the dead flag keeps that write from
 * repeating on later frames.
 */
using UnityEngine;

public class Zombie : MonoBehaviour
{

    [SerializeField]
    private Animator m_Animator;

    private HashID m_HashID;

    private bool dead;

    void Awake()
    {
        m_HashID = new HashID();
        m_Animator = GetComponent<Animator>();
        m_Animator.SetLayerWeight(1, 1f);
       
    }

	// Update is called once per frame
	void Update () {

        if (!dead)
        {
            m_Animator.SetFloat(m_HashID.id_Direction, 3);
            dead = true;
        }

	}
}
