/*
 * Plays the attack sound and fires the Attack trigger when Fire1 is pressed, at most once per
 * interval seconds.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
    public float interval;
    public float ultimoAtaque;

    Animator m_Animator;
    void Start()
    {
        m_Animator = GetComponentInChildren<Animator>();
        ultimoAtaque = Time.timeSinceLevelLoad;
    }

    void Update()
    {
        // With interval 0.5 and a last attack at 10.0, the next press counts only after 10.5.
        if (Input.GetButtonDown("Fire1") && Time.timeSinceLevelLoad > ultimoAtaque + interval)
        {
            AudioManager.instancia.PlaySFX(5);
            m_Animator.SetTrigger("Attack");
            ultimoAtaque = Time.timeSinceLevelLoad;
        }
    }
}
