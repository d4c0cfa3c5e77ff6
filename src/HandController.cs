/*
 * Fires one shot per call from a pool of serialized bullets and blocks further shots during a
 * reload. Shoot picks a bullet whose GetStatus is 0, calls Fly on it, clears m_Allow, and starts
 * two CreateAudio coroutines. The first plays the shoot animation and sound at once. The second
 * waits one second, plays the reload animation and sound, and starts Reload, which sets m_Allow
 * again one second later. Each sound plays on a new GameObject that carries a DestroyAfterSecond
 * component.
 */
using UnityEngine;
using System.Collections;

public class HandController : MonoBehaviour
{


    [SerializeField]
    private Bullet[] m_Bullets;

    [SerializeField]
    private AudioClip m_Shoot;

    [SerializeField]
    private AudioClip m_Reload;

    /// <summary>
    /// Fetched in Start; CreateAudio plays clips named shoot and reload on it.
    /// </summary>
    private Animation m_Animation;

    /// <summary>
    /// Gate for Shoot. A shot clears it, and Reload sets it again about two seconds later.
    /// </summary>
    private bool m_Allow;

    // Use this for initialization
    void Start()
    {
        m_Allow = true;
        m_Animation = GetComponent<Animation>();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Shoot()
    {
        if (!m_Allow) return;
        bool flag = false;
        int i = 0;

        // CheckBullet is re-evaluated on each pass, so the loop stops once no bullet in the pool
        // reports status 0.
        while (!flag && CheckBullet())
        {

            if (m_Bullets[i].GetStatus() == 0)
            {
                m_Bullets[i].Fly();
                flag = true;
                m_Allow = false;

                //Animation
                StartCoroutine(CreateAudio(m_Shoot, 0));
                StartCoroutine(CreateAudio(m_Reload, 1));



            }
            else
            {
                if (i < 2)
                {
                    i++;
                }
            }

        }

    }

    /// <summary>
    /// Returns true when any bullet in the pool reports status 0.
    /// </summary>
    private bool CheckBullet()
    {
        for (int i = 0; i < m_Bullets.Length; i++)
        {
            if (m_Bullets[i].GetStatus() == 0)
            {
                return true;

            }

        }

        return false;
    }

    /// <summary>
    /// timeDelay chooses the action as well as the wait. With 0 it plays the shoot animation; with
    /// 1 it starts Reload and plays the reload animation. The given clip plays after either one.
    /// </summary>
    IEnumerator CreateAudio(AudioClip au, int timeDelay)
    {

        yield return new WaitForSeconds(timeDelay);



        if (timeDelay == 0)
            m_Animation.Play("shoot");

        if (timeDelay == 1)
        {
            StartCoroutine(Reload());
            m_Animation.Play("reload");

        }


        AudioSource audio = new GameObject().AddComponent<AudioSource>();
        audio.PlayOneShot(au);
        audio.gameObject.AddComponent<DestroyAfterSecond>();
    }

    /// <summary>
    /// Lets Shoot fire again one second after the reload animation starts, which is two seconds
    /// after the previous shot.
    /// </summary>
    IEnumerator Reload()
    {
        yield return new WaitForSeconds(1);
        m_Allow = true;

    }



}
