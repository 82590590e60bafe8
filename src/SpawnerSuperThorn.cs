using UnityEngine;

public class SpawnerSuperThorn : MonoBehaviour
{
    ProyectilePooler m_Pool;
    // Start is called before the first frame update
    void Start()
    {
        m_Pool = GetComponent<ProyectilePooler>();

    }

    // Update is called once per frame
    void Update()
    {
        // Takes a pooled object and moves it to this spawner. When the pool is empty, nothing
        // spawns.
        if (Input.GetKeyDown(KeyCode.Backspace))
        {
            GameObject go = m_Pool.GetObjectFromPool();
            if (go)
            {
                go.transform.position = transform.position;
            }
        }
    }
}
