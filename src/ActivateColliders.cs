using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one of four direction colliders at a time, each for TiempoActivo seconds before it
/// switches itself off.
/// </summary>
public class ActivateColliders : MonoBehaviour
{
    public enum colliders { arriba, abajo, derecha, izquierda };
    [SerializeField] GameObject ColliderArriba;
    [SerializeField] GameObject ColliderAbajo;
    [SerializeField] GameObject ColliderDerecha;
    [SerializeField] GameObject ColliderIzquierda;
    [SerializeField] float TiempoActivo;
    Animator m_Animator;
    // Start is called before the first frame update
    void Start()
    {
        ColliderArriba.SetActive(false);
        ColliderAbajo.SetActive(false);
        ColliderDerecha.SetActive(false);
        ColliderIzquierda.SetActive(false);
    }

    /// <summary>
    /// All four colliders and their timers are stopped first so that only the requested one ends up
    /// active, for its full TiempoActivo. Any value other than arriba, abajo or derecha falls to
    /// izquierda.
    /// </summary>
    public void HabilitarColliders(colliders direccion)
    {
        StopAllCoroutines();
        if(ColliderArriba.activeInHierarchy)
        {
            ColliderArriba.SetActive(false);
        }
        if (ColliderAbajo.activeInHierarchy)
        {
            ColliderAbajo.SetActive(false);
        }
        if (ColliderDerecha.activeInHierarchy)
        {
            ColliderDerecha.SetActive(false);
        }
        if (ColliderIzquierda.activeInHierarchy)
        {
            ColliderIzquierda.SetActive(false);
        }

        switch (direccion)
        {
            case colliders.arriba:
                StartCoroutine(RutinaColliders(ColliderArriba));
                break;
            case colliders.abajo:
                StartCoroutine(RutinaColliders(ColliderAbajo));
                break;
            case colliders.derecha:
                StartCoroutine(RutinaColliders(ColliderDerecha));
                break;
            default:
                StartCoroutine(RutinaColliders(ColliderIzquierda));
                break;
        }
    }

    /// <summary>
    /// Turns the collider on, waits TiempoActivo seconds, then turns it off again.
    /// </summary>
    IEnumerator RutinaColliders(GameObject objeto)
    {
        objeto.SetActive(true);
        yield return new WaitForSeconds(TiempoActivo);
        objeto.SetActive(false);

    }

}
