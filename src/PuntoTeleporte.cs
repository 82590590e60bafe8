/*
 * Moves the player to the hole at numHoyo in the GameManager's list, shows it, re-enables its
 * collider and hides the map; while teleporteActivo is true this repeats every frame.
 */
using UnityEngine;

public class PuntoTeleporte : MonoBehaviour
{
    [SerializeField] private int numHoyo;
    public bool teleporteActivo;
    // Start is called before the first frame update
    void Start()
    {
        teleporteActivo = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(teleporteActivo)
        {
            AsignarHoyo(numHoyo);
        }
    }

    public void AsignarHoyo(int num)
    {
        // num must be a valid index into transformsHoyos, which GameManager fills in its Start.
        GameManager.GetInstancia().refJugador.transform.position = GameManager.GetInstancia().transformsHoyos[num].position;
        GameManager.GetInstancia().refJugador.GetComponent<SpriteRenderer>().enabled = true;
        GameManager.GetInstancia().refJugador.GetComponent<BoxCollider2D>().enabled = true;
        GameManager.GetInstancia().mapa.SetActive(false);
    }
}
