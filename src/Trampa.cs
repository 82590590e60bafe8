/*
 * Trap that shows particles where the player enters its trigger. When the player leaves, it
 * removes them and sometimes fires a projectile. The flags allow one spawn per visit and ignore
 * exits for half a second after each.
 */
using UnityEngine;

public class Trampa : MonoBehaviour
{
    bool triggerEntradaActivo = true;
    bool triggerSalidaActivo = true;
    [SerializeField] GameObject proyectil;
    [SerializeField] GameObject particulas;
    GameObject copiaparticula;
    int numRandom = 0;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (triggerEntradaActivo)
        {
            if (collision.CompareTag("Player"))
            {
                // The copy is kept so the exit handler can remove it. triggerEntradaActivo stops
                // more copies from spawning until the player leaves.
                copiaparticula = Instantiate(particulas, collision.transform.position, Quaternion.identity);
                triggerEntradaActivo = false;
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (triggerSalidaActivo)
        { 
            if (collision.CompareTag("Player"))
            {
                // The integer overload excludes the upper bound, giving 1 to 9; the evens 2, 4, 6
                // and 8 fire, so 4 chances in 9.
                numRandom = Random.Range(1, 10);
                
                if(numRandom % 2 == 0)
                {
                    // No position is given, so the projectile appears where the prefab is placed.
                    Instantiate(proyectil);
                }
                StartCoroutine(ControladorTrigger());
                Destroy(copiaparticula);
                triggerEntradaActivo = true;
            }
        }

    }
    System.Collections.IEnumerator ControladorTrigger()
    {
        triggerSalidaActivo = false;
        yield return new WaitForSeconds(.5f);
        triggerSalidaActivo = true;
    }
}
