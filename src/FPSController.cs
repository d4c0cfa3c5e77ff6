using UnityEngine;

public class FPSController : MonoBehaviour {

    // degrees a second for each unit of joystick offset
    [SerializeField]
    private float m_fSpeed = 1f;

    private Vector2 m_v2Aim;

    public void Aim(Vector2 v2Aim)
    {
        m_v2Aim = v2Aim;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 v3Angles = transform.eulerAngles;
        v3Angles.x -= m_v2Aim.y * m_fSpeed * Time.deltaTime;
        v3Angles.y += m_v2Aim.x * m_fSpeed * Time.deltaTime;
        transform.eulerAngles = v3Angles;
    }
}
