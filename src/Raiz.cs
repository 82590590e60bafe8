/*
 * A root of segments in m_Raices, with Phase counting the active ones. Start hides all segments,
 * then shows the first one or two, and adds Phase to the parent RootsBehavior's counter. Crecer
 * shows the next segment; Cortar hides one and lowers both counts.
 */
using UnityEngine;

public class Raiz : MonoBehaviour
{
    public int Phase = 0;
    [SerializeField] GameObject[] m_Raices;
    public bool noCrecerPrimero = false;

    GameObject ActiveInHir;
    void Start()
    {
        foreach (GameObject segmento in m_Raices)
        {
            segmento.SetActive(false);

        }
        if (!noCrecerPrimero)
        {
            // Random.Range with ints excludes the upper bound, so this gives 1 or 2.
            int random = Random.Range(1, 3);
            if (random > 2)
            {
                random = 2;
            }
            for (int i = 0; i < random; i++)
            {
                m_Raices[i].SetActive(true);
            }
        }
        if (noCrecerPrimero)
        {
            // With noCrecerPrimero set, only the first segment starts visible.
            m_Raices[0].SetActive(true);
        }

        foreach (GameObject hijo in m_Raices)
        {
            if (hijo.activeInHierarchy)
            {
                Phase++;
            }
        }
        GetComponentInParent<RootsBehavior>().ContadorDeFases += Phase;
    }

    public bool Crecer()
    {
        // Returns false once every segment is shown, so RootsBehavior counts growth only on true.
        if (Phase >= m_Raices.Length)
            return false;
        print("Crecio");
        AudioManager.instancia.PlaySFX(8);
        m_Raices[Phase].SetActive(true);
        Phases desactivar = m_Raices[Phase].GetComponent<Phases>();
        if(desactivar!=null)
        {
            desactivar.ReferenciaRaizMala.Desactivarse();
        }
        Phase++;
        return true;
    }

    public void Cortar(GameObject deshabilitar)
    {
        print("No se hare muchas veces o si...");
        deshabilitar.SetActive(false);
        Phase--;
        GetComponentInParent<RootsBehavior>().ContadorDeFases--;
    }
    public void CambiarColor()
    {
        SpriteRenderer[] allSprites = GetComponentsInChildren<SpriteRenderer>();
        Color color = new Color (255, 0, 0);

        foreach (SpriteRenderer sprite in allSprites)
        {
            sprite.color = color;
        }
        
    }
}
