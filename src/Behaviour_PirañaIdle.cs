/*
 * Animator state behaviour for the piranha's idle state: each update it checks the piranha's
 * circle collider against the player's box collider, and contact fires the Mordida trigger.
 */
using UnityEngine;

[RequireComponent(typeof(CircleCollider2D))]
public class Behaviour_PirañaIdle : StateMachineBehaviour
{
    [SerializeField] private float Lens_Ortho_Size;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<CircleCollider2D>().enabled = true;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animator.GetComponent<CircleCollider2D>().IsTouching(GameManager.GetInstancia().refJugador.GetComponent<BoxCollider2D>()))
        {
            // Disabling the collider first keeps later updates in this state from firing Mordida
            // again before the transition happens.
            animator.GetComponent<CircleCollider2D>().enabled = false;
            animator.SetTrigger("Mordida");
        }
    }
    /// <summary>
    /// On any exit from this state the player is hidden, Atrapado is set for the active state's
    /// exit check, and the camera follows the piranha at orthographic size 2.
    /// </summary>
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<CircleCollider2D>().enabled = true;
        GameManager.GetInstancia().refJugador.gameObject.SetActive(false);
        animator.SetBool("Atrapado", true);
        GameManager.GetInstancia().virtualCamera.Follow = animator.gameObject.transform;
        GameManager.GetInstancia().virtualCamera.m_Lens.OrthographicSize = 2f;
        AudioManager.instancia.PlaySFX(0);
    }
}
