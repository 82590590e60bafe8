/*
 * Stops a player that collides with this object by zeroing its velocity and disabling its box
 * collider, then sets modoEleccion; a helper places the flecha object above one of the
 * GameManager's holes.
 */
using UnityEngine;

public class Agujero : MonoBehaviour
{
    public GameObject flecha;

    int index = 0;
    bool modoEleccion = false;

    bool primeraEleccion = false;

    // Start is called before the first frame update
    void Start()
    {
        modoEleccion = false;
        primeraEleccion=false;
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void direccionFlecha(int indice) 
    {
        // The index must be valid for transformsHoyos; a hole at (3, 2) puts the arrow at (3, 17).
        flecha.transform.position = new Vector2(GameManager.GetInstancia().transformsHoyos[indice].position.x, GameManager.GetInstancia().transformsHoyos[indice].position.y + 15);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            modoEleccion = true;
        }
    }
}
