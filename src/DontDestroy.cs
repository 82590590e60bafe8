/*
 * Keeps the first instance alive across scene loads and destroys later duplicates, carrying
 * plantascont between scenes through GetInstancia.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    private static DontDestroy Instancia;
    [HideInInspector] public int plantascont;

    private void Awake()
    {
        if (Instancia != null)
        {
            Destroy(gameObject);
        }
        else 
        { 
            Instancia = this;
        }
        DontDestroyOnLoad(gameObject);
    }
    public static DontDestroy GetInstancia()
    {
        return Instancia;
    }
}
