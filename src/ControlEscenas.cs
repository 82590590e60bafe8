/*
 * Loads a scene by build index or by name, or quits the application, as public methods other
 * scripts or UI can call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControlEscenas : MonoBehaviour
{
    public void CargarEscena(int numeroEscena) { 
        SceneManager.LoadScene(numeroEscena);
    }

    public void CargarEscena(string nombre) {
        SceneManager.LoadScene(nombre);
    }

    public void Salir() {
        Application.Quit();
    }
}
