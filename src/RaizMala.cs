/*
 * A cuttable root piece hit by the player's AttackPlayer trigger. A hit while vida is 0 or more
 * plays a sound and particles, lowers vida and disables the collider for 0.8 s. A hit once vida is
 * below 0 cuts Padre through Cortar and resets pieces to 5 health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RaizMala : MonoBehaviour
{
    [SerializeField] Raiz Cortar;
    [SerializeField] GameObject Padre;
    
    Animator m_Animator;
    BoxCollider2D m_BoxCollider;
    ParticleSystem m_Particulas;
    [SerializeField] int vida;
    bool antibugs;

    public RaizMala LaOtraRaiz;
    void Awake()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        m_BoxCollider = GetComponent<BoxCollider2D>();
        m_Animator = GetComponent<Animator>();
        m_Particulas = GetComponentInChildren<ParticleSystem>();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("AttackPlayer"))
        {
            // From vida 5, six hits bring vida to -1 and the seventh cuts; antibugs blocks a
            // second cut until Activarse clears it.
            if (vida < 0 && !antibugs)
            {
                Cortar.Cortar(Padre);
                antibugs = true;
                Activarse();
                if(LaOtraRaiz!=null)
                {
                    // Runs after this piece's Activarse disabled LaOtraRaiz, so the other piece
                    // ends up enabled; if it links back here, its own Activarse disables this
                    // piece.
                    LaOtraRaiz.Activarse();
                }
            }
            else
            {
                StartCoroutine(RutinaDanio());
            }
        }
    }

    public void Desactivarse()
    {
        // Stopping coroutines first keeps a pending RutinaDanio from re-enabling the collider.
        StopAllCoroutines();
        m_Animator.enabled = false;
        m_BoxCollider.enabled = false;
            
    }

    public void Activarse()
    {
        m_Animator.enabled = true;
        m_BoxCollider.enabled = true;
        antibugs = false;
        vida = 5;
        if(LaOtraRaiz!=null)
        {
            LaOtraRaiz.Desactivarse();
        }
    }

    /// <summary>
    /// Same reset as Activarse but leaves LaOtraRaiz untouched.
    /// </summary>
    public void ActivarseAwake()
    {
        m_Animator.enabled = true;
        m_BoxCollider.enabled = true;
        antibugs = false;
        vida = 5;
    }
    IEnumerator RutinaDanio()
    {
        AudioManager.instancia.PlaySFX(1);
        m_BoxCollider.enabled = false;
        m_Particulas.Play();
        vida--;
        yield return new WaitForSeconds(.8f);
        m_BoxCollider.enabled = true;
    }
}
