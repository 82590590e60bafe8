/*
 * Destroys its own GameObject, plays sound effect 9 or loads the QuickTimeEvent scene, each from a
 * public method without arguments; Raiz reads ReferenciaRaizMala.
 */
using UnityEngine;

public class Phases : MonoBehaviour
{
    public RaizMala ReferenciaRaizMala;
    public void Destroy ()
    {
        Destroy(gameObject);
    }

    public void ReproducirSonido()
    {
        AudioManager.instancia.PlaySFX(9);
    }

    public void CambioEscena()
    {
        GameManager.GetInstancia().scenemanager.CargarEscena("QuickTimeEvent");
    }
}
