/*
 * About every TimeSpawn seconds, places a tagged copy of the zombie prefab at the spawner unless
 * MaxObject of its zombies still exist; destroyed ones are dropped from the list first to free
 * their places.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySpawner : MonoBehaviour {

    public float TimeSpawn;

    public int MaxObject;

    [SerializeField]
    private GameObject m_Zombie;

    private Tags m_Tags = new Tags();

    private List<GameObject> m_Zombies = new List<GameObject>();

    private float m_fTimeCount;

    // Update is called once per frame
    void Update()
    {
        m_Zombies.RemoveAll(zombie => !zombie);
        m_fTimeCount += Time.deltaTime;

        if (m_fTimeCount >= TimeSpawn)
        {
            // The timer resets even when the cap blocks a spawn, so the next try waits a full
            // interval.
            m_fTimeCount = 0f;

            if (m_Zombies.Count < MaxObject)
            {
                GameObject zombie = Instantiate(m_Zombie);
                zombie.transform.position = transform.position;
                zombie.tag = m_Tags.zombie;
                m_Zombies.Add(zombie);
            }
        }
    }
}
