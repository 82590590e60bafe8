/*
 * Creates m_Amount inactive copies of m_BaseObject on Start and hands out the first inactive one
 * on request, activating it; a copy returns to the pool when deactivated.
 */
using UnityEngine;

public class ProyectilePooler : MonoBehaviour
{
    [SerializeField]
    GameObject m_BaseObject;
    [SerializeField]
    int m_Amount;

    GameObject[] m_ObjectPool; 
    // Start is called before the first frame update
    void Start()
    {
        m_ObjectPool = new GameObject[m_Amount];
        for(int i=0;i<m_Amount;i++)
        {
            m_ObjectPool[i] = Instantiate(m_BaseObject);
            m_ObjectPool[i].SetActive(false);
        }
    }

    public GameObject GetObjectFromPool()
    {
        for(int i=0;i<m_Amount;i++)
        {
            if (!m_ObjectPool[i].activeInHierarchy)
            {
                m_ObjectPool[i].SetActive(true);
                return m_ObjectPool[i];
            }
        }
        // Null when every copy is active; callers must check, as SpawnerSuperThorn does.
        return null;
    }
}
