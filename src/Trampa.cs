using UnityEngine;

public class Trampa : MonoBehaviour
{
    bool triggerActivo1 = true;
    bool triggerActivo2 = true;
    [SerializeField] GameObject proyectil;
    [SerializeField] GameObject particulas;
    GameObject copiaparticula;
    int numRandom = 0;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (triggerActivo1)
        {
            if (collision.CompareTag("Player"))
            {
                // The copy is kept so the exit handler can remove it. triggerActivo1 stops more
                // copies from spawning until the player leaves.
                copiaparticula = Instantiate(particulas, collision.transform.position, Quaternion.identity);
                triggerActivo1 = false;
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (triggerActivo2)
        { 
            if (collision.CompareTag("Player"))
            {
                // The upper bound is exclusive, so the result is 1 to 9. Four of those nine values
                // are even, which gives about a 44% chance of firing.
                numRandom = Random.Range(1, 10);
                
                if(numRandom % 2 == 0)
                {
                    Instantiate(proyectil);
                }
                StartCoroutine(ControladorTrigger());
                Destroy(copiaparticula);
                triggerActivo1 = true;
            }
        }

    }
    /// <summary>
    /// Blocks exit handling for 0.5 s, so quick re-exits cannot fire again.
    /// </summary>
    System.Collections.IEnumerator ControladorTrigger()
    {
        triggerActivo2 = false;
        yield return new WaitForSeconds(.5f);
        triggerActivo2 = true;
    }
}
