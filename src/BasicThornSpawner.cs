/*
 * Takes one object from the ProyectilePooler on the same GameObject every tiempo seconds, for as
 * long as this component runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BasicThornSpawner : MonoBehaviour
{
    [SerializeField] int velocidad;
    [SerializeField] int tiempo;
    [SerializeField] float direccionX,direccionY;
    ProyectilePooler m_Pool;
    int direccion;
    // Start is called before the first frame update
    void Start()
    {
        m_Pool = GetComponent<ProyectilePooler>();
        StartCoroutine(SpawnEnemy());
    }

    IEnumerator SpawnEnemy()
    {
        while (true)
        {
            // Returns null when every pooled object is active, so that tick spawns nothing.
            m_Pool.GetObjectFromPool();
            yield return new WaitForSeconds(tiempo);
        }
    }

}
