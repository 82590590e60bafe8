using System.Collections.Generic;
using UnityEngine;

public class RootsBehavior : MonoBehaviour
{

    int MaximoDeFases = 22;
    [SerializeField] List<Raiz> Raices;
    public int ContadorDeFases;
    public int contadorDePkantas = 0;
    public float intervalo;
    public float ultimoMovimiento;
    // Start is called before the first frame update
    void Start()
    {
        // Appends to the serialized list, so entries set in the Inspector stay alongside these.
        foreach (Raiz raiz in GetComponentsInChildren<Raiz>())
        {
            Raices.Add(raiz);
        }
        ultimoMovimiento = Time.timeSinceLevelLoad;
    }

    // Update is called once per frame
    void Update()
    {
        // One growth attempt every intervalo seconds, only while some root is unripe and the total
        // phase count is below 22.
        if (Raices.Count > 0 && ContadorDeFases < MaximoDeFases && Time.timeSinceLevelLoad > ultimoMovimiento + intervalo)
        {
            int randomIndex = Random.Range(0, Raices.Count);
            if (Raices[randomIndex].Crecer())
            {
                ContadorDeFases++;
                AudioManager.instancia.PlaySFX(8);
            }
            // A root at exactly phase 4 is ripe. It turns red, leaves the growth pool and counts
            // as one plant.
            if (Raices[randomIndex].Phase == 4)
            {
                Raices[randomIndex].CambiarColor();
                Raices.Remove(Raices[randomIndex]);
                GameManager.GetInstancia().aumentarplantas();
            }
            ultimoMovimiento = Time.timeSinceLevelLoad;
        }
    }
}
