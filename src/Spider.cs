/*
 * Drives a large enemy that steers toward the Player-tagged object and, once its resistance runs
 * out, splits into small copies that burst sideways and then chase faster. Start hides every
 * Diminuto-tagged object, and Update steers the large body each frame. Damage comes through
 * DañoRecibido, bound here to the K key. After DetenerEntrada sets arañasCActivos, Update also
 * steers the small ones.
 */
using System.Collections;
using UnityEngine;

public class Spider : MonoBehaviour
{
    GameObject arañaG;
    /// <summary>
    /// Start overwrites this with every object tagged Diminuto, so the Inspector contents are
    /// replaced.
    /// </summary>
    [SerializeField] GameObject[] arañasC;
    [SerializeField] GameObject particulas;
    [SerializeField] int resistenciaArañaGrande;

    Transform m_Player = default;
    Rigidbody2D rbArañaG;
    [SerializeField] float m_RotationVelocity;
    [SerializeField] float m_Speed;


    /// <summary>
    /// Until DetenerEntrada sets this, Update leaves the small ones to physics alone.
    /// </summary>
    private bool arañasCActivos = false;

    void Start()
    {
        rbArañaG = GetComponentInChildren<Rigidbody2D>();
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        rbArañaG.gravityScale = 0;
        // The child carrying Divisible is the large body; it is hidden on the split, and its
        // position seeds the small ones.
        arañaG = GetComponentInChildren<Divisible>().gameObject;
        StartCoroutine(AnimarAraña());

        arañasC = GameObject.FindGameObjectsWithTag("Diminuto");
        for (int i = 0; i < arañasC.Length; i++)
        {
            arañasC[i].SetActive(false);
        }


    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.K))
        {
            DañoRecibido();
        }


        Vector2 haciaJugador = (Vector2)m_Player.position - rbArañaG.position;
        haciaJugador.Normalize();

        // The z of the cross product is toward.x*up.y - toward.y*up.x. With the player straight
        // right (1,0) and up (0,1), it is 1, so the angular velocity is negative, a clockwise turn
        // toward the player. It is 0 once they are aligned.
        float giro = Vector3.Cross(haciaJugador, arañaG.transform.up).z;
        rbArañaG.angularVelocity = -giro * m_RotationVelocity;
        rbArañaG.velocity = arañaG.transform.up * m_Speed;


        if(arañasCActivos)
        {
            ActivarMovArañaC();
        }
    }

    void DañoRecibido()
    {
        resistenciaArañaGrande--;

        // The split runs once: the large one is then deactivated, not destroyed.
        if (resistenciaArañaGrande <= 0 && arañaG.activeSelf)
        {
            Instantiate(particulas, arañaG.transform.position, Quaternion.identity);
            arañaG.SetActive(false);
            for (int i = 0; i < arañasC.Length; i++)
            {

                arañasC[i].gameObject.transform.position = arañaG.transform.position;

                arañasC[i].gameObject.SetActive(true);
                // Even indices are pushed right and odd ones left, so two small ones fly apart in
                // opposite directions.
                if (i % 2 == 0)
                {
                    arañasC[i].GetComponent<Rigidbody2D>().AddForce(Vector2.right, ForceMode2D.Impulse);
                    StartCoroutine(DetenerEntrada(arañasC[i]));
                }
                else
                {
                    arañasC[i].GetComponent<Rigidbody2D>().AddForce(Vector2.left, ForceMode2D.Impulse);
                    StartCoroutine(DetenerEntrada(arañasC[i]));
                }



            }
        }

    }

    void ActivarMovArañaC()
    {
        // Only indices 0 and 1 are steered, turning 2.5 times and moving twice as fast as the
        // large one.
        Vector2 haciaJugador0 = m_Player.position - arañasC[0].transform.position;
        haciaJugador0.Normalize();
        Vector2 haciaJugador1 = m_Player.position - arañasC[1].transform.position;
        haciaJugador1.Normalize();

        float giro0 = Vector3.Cross(haciaJugador0, arañasC[0].transform.up).z;
        float giro1 = Vector3.Cross(haciaJugador1, arañasC[1].transform.up).z;

        arañasC[0].GetComponent<Rigidbody2D>().angularVelocity = -giro0 * m_RotationVelocity * 2.5f;
        arañasC[0].GetComponent<Rigidbody2D>().velocity = arañasC[0].transform.up * m_Speed * 2f;

        arañasC[1].GetComponent<Rigidbody2D>().angularVelocity = -giro1 * m_RotationVelocity * 2.5f;
        arañasC[1].GetComponent<Rigidbody2D>().velocity = arañasC[1].transform.up * m_Speed * 2f;
    }


    IEnumerator AnimarAraña()
    {
        yield return new WaitForSeconds(.3f);
        arañaG.GetComponent<SpriteRenderer>().flipX = true;
        yield return new WaitForSeconds(.3f);
        arañaG.GetComponent<SpriteRenderer>().flipX = false;
        // Restarts itself, flipping the sprite every 0.3 seconds.
        StartCoroutine(AnimarAraña());
    }
    IEnumerator AnimarArañitas()
    {
        yield return new WaitForSeconds(.15f);
        arañasC[0].GetComponent<SpriteRenderer>().flipX = true;
        arañasC[1].GetComponent<SpriteRenderer>().flipX = false;
        yield return new WaitForSeconds(.15f);
        arañasC[0].GetComponent<SpriteRenderer>().flipX = false;
        arañasC[1].GetComponent<SpriteRenderer>().flipX = true;
        StartCoroutine(AnimarArañitas());
    }

    /// <summary>
    /// After 0.5 seconds, zeroes the given small one's drift, hands steering to Update and starts
    /// the alternating flip of the first two sprites.
    /// </summary>
    IEnumerator DetenerEntrada(GameObject arañita)
    {
        yield return new WaitForSeconds(.5f);
        arañita.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        arañasCActivos = true;
        StartCoroutine(AnimarArañitas());
    }
}
