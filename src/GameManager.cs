/*
 * Scene singleton holding the references other scripts reach through GetInstancia: player,
 * quick-time event object, map, camera, scene loader and hole positions. Start finds the tagged
 * objects and starts a one-second countdown from tiempoTotal; Update shows the time and opens the
 * scene-change panel when time runs out or a is set. Reaching five plants also ends the game, and
 * GameOver copies the plant count into DontDestroy before showing the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;
using TMPro;

public class GameManager : MonoBehaviour
{
    #region Level_Manager
    private static GameManager Instancia;
    [HideInInspector] public GameObject refJugador;
    [HideInInspector] public GameObject QTE;

    [SerializeField] GameObject panelCambioEscena;

    public GameObject mapa;

    public CinemachineVirtualCamera virtualCamera;

    public ControlEscenas scenemanager;

    public List<Transform> transformsHoyos;
    public Transform[] hoyos;

    public static float tiempoTotal=120;
    public float tiempo;
    public TextMeshProUGUI TiempoText,PlantasText;
    public int plantascont;
    public float t;
    public int raices;

    public bool a = false;


    /// <summary>
    /// A second GameManager destroys itself and returns, so the first stays the instance.
    /// </summary>
    void Awake()
    {
        if (Instancia != null)
        {
            Destroy(gameObject);
            return;
        }

        Instancia = this;
    }

    public static GameManager GetInstancia()
    {
        return Instancia;
    }

    // Start is called before the first frame update
    void Start()
    {
        refJugador = GameObject.FindGameObjectWithTag("Player");
        QTE = GameObject.FindGameObjectWithTag("QuickTimeEvent");
        // FindGameObjectWithTag only finds active objects, so the QTE object must start active; it
        // is hidden here until a piranha catch shows it.
        QTE.SetActive(false);
        scenemanager = GetComponent<ControlEscenas>();
        AñadirTeleportes();
        t = Time.timeSinceLevelLoad;
        StartCoroutine(RestarTiempo());
        tiempo = tiempoTotal;
    }

    // Update is called once per frame
    void Update()
    {
        TiempoText.text = tiempo.ToString();
        if (a)
        {
            panelCambioEscena.SetActive(true);
        }
        if (tiempo <= 0)
        {
            sigueRestando = false;
            GameOver(false);
        }
    }

    void AñadirTeleportes() 
    {
        transformsHoyos = new List<Transform>();

        for (int x = 0; x < hoyos.Length; x++) 
        {
            transformsHoyos.Add(hoyos[x].transform);
        }
    }

    public void GameOver(bool siono) 
    {
        DontDestroy.GetInstancia().plantascont= plantascont;
        panelCambioEscena.SetActive(true);
    }

    bool sigueRestando = true;
    /// <summary>
    /// Each tick starts the next one, so the countdown ends once sigueRestando is false; from 120
    /// it reaches 0 after about 120 seconds.
    /// </summary>
    IEnumerator RestarTiempo() { 
            yield return new WaitForSeconds(1);
            if(sigueRestando) 
            {
                tiempo-=1;
                StartCoroutine(RestarTiempo());
            }
    }

    public void aumentarplantas() 
    {
        plantascont++;
        PlantasText.text = plantascont.ToString();
        // The check is at least 5, so plant counts past five keep calling GameOver.
        if(plantascont>=5) 
        {
            GameOver(true);
        }
    }

    #endregion
}
