/*
 * Homing projectile that turns toward the Player-tagged object at m_RotationVelocity. It always
 * moves along its up axis at m_Speed and explodes on colliding with the player, the ground or a
 * missile.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class SuperThornBehavior : MonoBehaviour
{
    Transform m_Player = default;
    Rigidbody2D m_rb2D;
    [SerializeField] float m_RotationVelocity;
    [SerializeField] float m_Speed;
    [SerializeField] ParticleSystem Explosion;


    void Start()
    {
        m_rb2D = GetComponent<Rigidbody2D>();
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        m_rb2D.gravityScale = 0;
    }
    void Update()
    {
        Vector2 haciaJugador = (Vector2)m_Player.position - m_rb2D.position; haciaJugador.Normalize();

        float giro = Vector3.Cross(haciaJugador, transform.up).z;
        m_rb2D.angularVelocity = -giro * m_RotationVelocity;
        m_rb2D.velocity = transform.up * m_Speed;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("Ground") || collision.gameObject.CompareTag("Missile"))
        {
            // The particle prefab is spawned first, then moved here, before this object is
            // destroyed.
            Instantiate(Explosion).transform.position = transform.position;
            Destroy(this.gameObject);
        }

        
    }

    /// <summary>
    /// Trigger contacts only log a message and leave the projectile alive.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        print("dañoxd");
    }






}
