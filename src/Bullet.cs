/*
 * Runs one reusable projectile: Fly puts it at the gun aimed along the main camera, Update moves
 * it while flying, and Ready returns it to the gun when out of range or after it destroys a
 * zombie-tagged object and adds one kill and 10 points to the saved preferences.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

    [SerializeField]
    private Transform m_Gun;

    [SerializeField]
    private float m_fSpeed = 50f;

    [SerializeField]
    private float m_fRange = 60f;

    // 0 = ready, 1 = flying
    private int m_iStatus;

    private Vector3 m_v3Direction;

    private Tags m_Tags = new Tags();

    public int GetStatus()
    {
        return m_iStatus;
    }

    public void Fly()
    {
        transform.position = m_Gun.position;
        m_v3Direction = Camera.main.transform.forward;
        m_iStatus = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_iStatus == 0) return;

        transform.position += m_v3Direction * (m_fSpeed * Time.deltaTime);

        // Range is measured from where the gun is now, not from where the shot began.
        if ((transform.position - m_Gun.position).magnitude >= m_fRange)
        {
            Ready();
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (m_iStatus == 0 || !col.gameObject.tag.Equals(m_Tags.zombie)) return;

        Destroy(col.gameObject);
        PlayerPrefs.SetInt("numberKilled", PlayerPrefs.GetInt("numberKilled") + 1);
        PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 10);
        Ready();
    }

    void Ready()
    {
        m_iStatus = 0;
        transform.position = m_Gun.position;
    }
}
