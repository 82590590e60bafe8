/*
 * Moves the player each frame by changing the transform directly from the raw Horizontal and
 * Vertical axes, and keeps the animator's direction flags and Vel in step with that input.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider2D))]
public class PlayerMove : MonoBehaviour
{
    [SerializeField]
    float velocidadMov;

    float movHorizontal;
    float movVertical;

    Transform spritesMov;

    Animator m_Animator;

    Rigidbody2D m_rby;

    void Start()
    {
        movHorizontal = 0;
        movVertical = 0;
        m_Animator = GetComponentInChildren<Animator>();
        m_Animator.SetBool("Izq", true);
        m_rby=GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        MoverPersonaje();
    }

    void MoverPersonaje()
    {
        movHorizontal = Input.GetAxisRaw("Horizontal");
        movVertical = Input.GetAxisRaw("Vertical");

        // With keyboard input the raw axes are -1, 0 or 1, so with velocidadMov 5 and a 0.02 s
        // frame each axis moves 0.1 units; on a diagonal both add, giving about 0.14.
        transform.position += new Vector3(movHorizontal, movVertical, 0) * Time.deltaTime * velocidadMov;

        // Vel starts as the horizontal value; the branches below overwrite it, so when vertical
        // input is present its value wins.
        m_Animator.SetFloat("Vel", movHorizontal);

        // The 0.1 thresholds leave the last direction flags in place when there is no input, so
        // the animator keeps the last facing.
        if (movHorizontal > 0.1)
        {
            m_Animator.SetBool("Izq", false);
            m_Animator.SetBool("Arriba", false);
            m_Animator.SetBool("Abajo", false);
            m_Animator.SetBool("Der", true);
            m_Animator.SetFloat("Vel", movHorizontal);
        }
        if (movHorizontal < -0.1)
        {
            m_Animator.SetBool("Der", false);
            m_Animator.SetBool("Arriba", false);
            m_Animator.SetBool("Abajo", false);
            m_Animator.SetBool("Izq", true);
            m_Animator.SetFloat("Vel", movHorizontal);
        }

        // Vertical checks run after horizontal ones, so on a diagonal Arriba or Abajo ends up set
        // and Der and Izq cleared.
        if (movVertical > 0.1)
        {
            m_Animator.SetBool("Der", false);
            m_Animator.SetBool("Izq", false);
            m_Animator.SetBool("Abajo", false);
            m_Animator.SetBool("Arriba", true);
            m_Animator.SetFloat("Vel", movVertical);
        }
        if (movVertical < -0.1)
        {
            m_Animator.SetBool("Der", false);
            m_Animator.SetBool("Izq", false);
            m_Animator.SetBool("Arriba", false);
            m_Animator.SetBool("Abajo", true);
            m_Animator.SetFloat("Vel", movVertical);
        }
    }
}
