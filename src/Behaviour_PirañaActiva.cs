/*
 * Animator state behaviour for the piranha's active state: on leaving the state, if Atrapado is
 * set, it shows the GameManager's quick-time event object.
 */
using UnityEngine;

public class Behaviour_PirañaActiva : StateMachineBehaviour
{
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<CircleCollider2D>().IsTouching(GameManager.GetInstancia().refJugador.GetComponent<BoxCollider2D>());
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animator.GetBool("Atrapado") == true)
        {
            GameManager.GetInstancia().QTE.SetActive(true);
        }
    }
}
