/*
 * Runs a button-mash bar: each Space press raises the fill by velocidadSubida, and every 0.05 s it
 * drops by an amount chosen from the plant count. Leaving 0 to 1 ends the event: normal mode fires
 * a fail or success trigger, hides itself and returns the camera to the player, while monster mode
 * loads the Lose or Win scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuickTimeEvent : MonoBehaviour
{
    public float _fillAmount;
    [SerializeField] private GameObject objQT;
    [SerializeField] private GameObject panelCambio;
    [SerializeField] private bool esMounstruo;

    private float velocidadBajada;
    [SerializeField] private float velocidadSubida;
    public float timeThreshold;
    
    KeyCode barraEspaciadora = KeyCode.Space;
    void Start()
    {
        _fillAmount = .8f;
        AudioManager.instancia.PlaySFX(9);
        EstablecerVelocidad(GameManager.GetInstancia().plantascont);
    }

    void Update()
    {
        if (Input.GetKeyDown(barraEspaciadora))
        {
            _fillAmount += velocidadSubida;
        }

        // At most one drop per frame once 0.05 s has built up; at high frame rates that is about
        // 20 drops a second, so 0.03 per drop loses about 0.6 a second.
        timeThreshold += Time.deltaTime;

        if (timeThreshold > .05f)
        {
            timeThreshold = 0;
            _fillAmount -= velocidadBajada;
        }

        if (!esMounstruo)
        {
            if (_fillAmount < 0)
            {
                objQT.GetComponent<Animator>().SetTrigger("QT_Fracasado");
                // Deactivating this GameObject stops further Update calls, so the outcome is
                // handled once.
                this.gameObject.SetActive(false);
                TerminarFaseQT();
            }
            else if (_fillAmount > 1)
            {
                objQT.GetComponent<Animator>().SetTrigger("QT_Logrado");
                this.gameObject.SetActive(false);
                TerminarFaseQT();
            }
        }
        else if(esMounstruo)
        {
            if (_fillAmount < 0)
            {
                panelCambio.SetActive(true);
                GameManager.GetInstancia().scenemanager.CargarEscena("Lose");
            }
            else if (_fillAmount > 1)
            {
                panelCambio.SetActive(true);
                GameManager.GetInstancia().scenemanager.CargarEscena("Win");
            }
        }
        GetComponent<Image>().fillAmount = _fillAmount;
    }

    void TerminarFaseQT()
    {
        GameManager.GetInstancia().virtualCamera.Follow = GameManager.GetInstancia().refJugador.transform;
        GameManager.GetInstancia().virtualCamera.m_Lens.OrthographicSize = 5f;
        GameManager.GetInstancia().refJugador.SetActive(true);
    }

    /// <summary>
    /// 0 or 1 plant gives 0.01 per drop; 2, 3, 4 and 5 give 0.03, 0.04, 0.05 and 0.07. Other counts
    /// leave velocidadBajada at its default of 0.
    /// </summary>
    void EstablecerVelocidad(int indice)
    {
        if (indice <=1) {
            velocidadBajada = .01f;
        }

        if (indice==2) 
        {
            velocidadBajada = .03f;
        }

        if (indice==3) 
        {
            velocidadBajada = .04f;
        }

        if (indice==4) 
        {
            velocidadBajada = .05f;
        }

        if (indice==5) 
        {
            velocidadBajada = .07f;
        }
    }
}
