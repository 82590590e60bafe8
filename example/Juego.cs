// Plays the engine's part on the stand-in in stubs/: registers the scenes as code, sets each script's
// serialized fields as the inspector would, and runs the game from typed input. Art and sound are
// blank placeholders (clips sfx0 to sfx9); the attack clip, the panel's fade and the buttons, which
// are assets in the engine, are played here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Juego
{
    public static string escena;
    public static GameObject jugador, panel, mapa, barra, piraña, grande;
    public static GameObject[] botones, diminutos;
    public static ControlEscenas control;
    static Animator animJugador;
    static ActivateColliders ataque;

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Empezar();
        string linea;
        while (!Application.quitRequested && (linea = Console.ReadLine()) != null)
        {
            Ejecutar(linea);
            Console.WriteLine(Estado());
        }
    }

    /// <summary>Registers the scenes under their build index and loads the first.</summary>
    public static void Empezar()
    {
        SceneManager.Register(0, "Nivel", Nivel);
        SceneManager.Register(1, "QuickTimeEvent", QuickTime);
        SceneManager.Register(2, "Win", () => Final("Win"));
        SceneManager.Register(3, "Lose", () => Final("Lose"));
        SceneManager.LoadScene(0);
        PlayerLoop.Frame(0);
    }

    /// <summary>`N [Horizontal=v] [Vertical=v] [keys…]`, `hoyo N`, `escena X` or `salir`.</summary>
    public static void Ejecutar(string linea)
    {
        string[] partes = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (partes.Length == 0) return;
        if (int.TryParse(partes[0], out int cuadros))
        {
            Avanzar(cuadros, partes.Skip(1));
            return;
        }
        // A click is part of a frame; a hidden button can't be clicked.
        if (partes[0] == "hoyo" && int.TryParse(partes[1], out int n) && n >= 0 && n < botones.Length && botones[n] && botones[n].activeInHierarchy)
            botones[n].GetComponent<PuntoTeleporte>().AsignarHoyo(n);
        else if (partes[0] == "escena" && control && int.TryParse(partes[1], out int indice))
            control.CargarEscena(indice);
        else if (partes[0] == "escena" && control)
            control.CargarEscena(partes[1]);
        else if (partes[0] == "salir" && control)
            control.Salir();
        Avanzar(1, new string[0]);
    }

    static void Avanzar(int cuadros, IEnumerable<string> entrada)
    {
        Input.axes.Clear();
        List<string> teclas = new List<string>();
        foreach (string e in entrada)
        {
            string[] eje = e.Split('=');
            if (eje.Length == 2) Input.axes[eje[0]] = float.Parse(eje[1], CultureInfo.InvariantCulture);
            else teclas.Add(e);
        }
        for (int i = 0; i < cuadros; i++)
        {
            if (i == 0) Input.down.UnionWith(teclas);
            if (i == cuadros - 1) Input.up.UnionWith(teclas);
            PlayerLoop.Frame(.05f);
            Clips();
        }
    }

    /// <summary>The clips: the player's swing shows the hitbox of the facing side; the panel's fade changes scene.</summary>
    static void Clips()
    {
        if (animJugador && animJugador.GetBool("Attack"))
        {
            animJugador.ResetTrigger("Attack");
            ataque.HabilitarColliders(animJugador.GetBool("Arriba") ? ActivateColliders.colliders.arriba
                : animJugador.GetBool("Abajo") ? ActivateColliders.colliders.abajo
                : animJugador.GetBool("Der") ? ActivateColliders.colliders.derecha : ActivateColliders.colliders.izquierda);
        }
        if (panel && panel.activeInHierarchy) panel.GetComponent<Phases>().CambioEscena();
    }

    static string Estado()
    {
        string estado = $"{escena} t={Time.timeSinceLevelLoad:0.00}";
        if (jugador)
        {
            GameManager gm = GameManager.GetInstancia();
            CinemachineVirtualCamera camara = gm.virtualCamera;
            estado += $" jugador {Sitio(jugador)} {Visto(jugador)} vida {jugador.GetComponent<PlayerSignals>().CurrentHealth}"
                + $" tiempo {gm.tiempo} plantas {gm.plantascont} piraña {piraña.GetComponent<Animator>().current?.name}"
                + $" cámara {camara.Follow.gameObject.name} {camara.m_Lens.OrthographicSize}"
                + $" araña {(grande.activeSelf ? Sitio(grande) : string.Join(" ", diminutos.Select(Sitio)))}"
                + $" espinas {GameObject.FindGameObjectsWithTag("Damage").Length} panel {Visto(panel)} mapa {Visto(mapa)}";
        }
        if (barra) estado += $" barra {Visto(barra)} {barra.GetComponent<QuickTimeEvent>()._fillAmount:0.00}";
        return estado;
    }

    static string Sitio(GameObject g) => $"({g.transform.position.x:0.00},{g.transform.position.y:0.00})";
    static string Visto(GameObject g) => g.activeSelf ? "visible" : "oculto";

    static GameObject Objeto(string nombre, float x, float y, GameObject padre = null, string tag = "Untagged")
    {
        GameObject g = new GameObject(nombre) { tag = tag };
        g.transform.position = new Vector3(x, y, 0);
        if (padre) g.transform.parent = padre.transform;
        return g;
    }

    /// <summary>Sets a serialized field, as the inspector would.</summary>
    static T Con<T>(this T componente, string campo, object valor)
    {
        componente.GetType().GetField(campo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(componente, valor);
        return componente;
    }

    static void Nivel()
    {
        escena = "Nivel";
        // Prefabs stay out of the scene until Instantiate copies them in.
        GameObject particulas = new GameObject("Particulas");
        particulas.AddComponent<ParticleSystem>();
        GameObject espina = Objeto("Espina", 6, -6, tag: "Damage");
        espina.AddComponent<SuperThornBehavior>().Con("m_RotationVelocity", 180f).Con("m_Speed", 2f).Con("Explosion", particulas.GetComponent<ParticleSystem>());
        espina.AddComponent<BoxCollider2D>().size = new Vector2(.5f, .5f);

        jugador = Objeto("Player", 0, 0, tag: "Player");
        jugador.AddComponent<SpriteRenderer>();
        jugador.AddComponent<Rigidbody2D>().gravityScale = 0;
        jugador.AddComponent<PlayerMove>().Con("velocidadMov", 5f);
        jugador.AddComponent<PlayerAttack>().interval = .5f;
        PlayerSignals señales = jugador.AddComponent<PlayerSignals>().Con("E", Objeto("E", 0, 1, jugador));
        señales.MaxHealth = señales.CurrentHealth = 3;
        GameObject sprites = Objeto("Sprites", 0, 0, jugador);
        animJugador = sprites.AddComponent<Animator>();
        ataque = sprites.AddComponent<ActivateColliders>().Con("TiempoActivo", .2f);
        foreach ((string lado, float x, float y) in new[] { ("Arriba", 0f, 1f), ("Abajo", 0f, -1f), ("Derecha", 1f, 0f), ("Izquierda", -1f, 0f) })
        {
            GameObject golpe = Objeto("Collider" + lado, x, y, sprites, "AttackPlayer");
            golpe.AddComponent<BoxCollider2D>().isTrigger = true;
            ataque.Con("Collider" + lado, golpe);
        }

        GameObject objetoGm = Objeto("GameManager", 0, 0);
        control = objetoGm.AddComponent<ControlEscenas>();
        GameManager gm = objetoGm.AddComponent<GameManager>();
        gm.TiempoText = Objeto("TiempoText", 0, 0, objetoGm).AddComponent<TextMeshProUGUI>();
        gm.PlantasText = Objeto("PlantasText", 0, 0, objetoGm).AddComponent<TextMeshProUGUI>();
        panel = Objeto("PanelCambioEscena", 0, 0, objetoGm);
        panel.AddComponent<Phases>();
        panel.SetActive(false);
        gm.Con("panelCambioEscena", panel);
        mapa = gm.mapa = Objeto("Mapa", 0, 0, objetoGm);
        mapa.SetActive(false);
        Vector2[] sitios = { new Vector2(-8, 3), new Vector2(8, 3), new Vector2(0, -8) };
        gm.hoyos = sitios.Select((s, i) => Objeto("Hoyo" + i, s.x, s.y, objetoGm).transform).ToArray();
        botones = sitios.Select((s, i) => Objeto("Boton" + i, 0, 0, mapa)).ToArray();
        for (int i = 0; i < botones.Length; i++) botones[i].AddComponent<PuntoTeleporte>().Con("numHoyo", i);
        gm.virtualCamera = Objeto("Camara", 0, 0, objetoGm).AddComponent<CinemachineVirtualCamera>();
        gm.virtualCamera.Follow = jugador.transform;
        gm.virtualCamera.m_Lens.OrthographicSize = 5;

        GameObject persistente = Objeto("DontDestroy", 0, 0);
        persistente.AddComponent<DontDestroy>();
        GameObject sonido = Objeto("AudioManager", 0, 0);
        sonido.AddComponent<AudioSource>();
        sonido.AddComponent<AudioManager>().Con("sonidos", Enumerable.Range(0, 10).Select(i => new AudioClip { name = "sfx" + i }).ToList());

        GameObject teleport = Objeto("Teleport", 0, 3, tag: "Teleport");
        teleport.AddComponent<BoxCollider2D>().isTrigger = true;
        GameObject agujero = Objeto("Agujero", 0, -3);
        agujero.AddComponent<BoxCollider2D>();
        agujero.AddComponent<Agujero>().flecha = Objeto("Flecha", 0, 12, agujero);

        // Six roots of four segments; the cut segments of the two bad roots, and one segment whose
        // growth switches the first bad root off.
        GameObject raices = Objeto("Raices", 10, 10);
        raices.AddComponent<RootsBehavior>().Con("Raices", new List<Raiz>()).intervalo = 3;
        GameObject[][] segmentos = new GameObject[6][];
        Raiz[] raizes = new Raiz[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject raiz = Objeto("Raiz" + i, 10 + 2 * i, 10, raices);
            segmentos[i] = Enumerable.Range(0, 4).Select(j => Objeto("Segmento" + j, 10 + 2 * i, 11 + j, raiz)).ToArray();
            foreach (GameObject s in segmentos[i]) s.AddComponent<SpriteRenderer>();
            raizes[i] = raiz.AddComponent<Raiz>().Con("m_Raices", segmentos[i]);
        }
        RaizMala[] malas = new RaizMala[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject mala = Objeto("RaizMala" + i, 3, 2 * i);
            mala.AddComponent<BoxCollider2D>();
            mala.AddComponent<Animator>();
            Objeto("Particulas", 3, 2 * i, mala).AddComponent<ParticleSystem>();
            malas[i] = mala.AddComponent<RaizMala>().Con("vida", 5).Con("Cortar", raizes[i]).Con("Padre", segmentos[i][0]);
        }
        malas[0].LaOtraRaiz = malas[1];
        malas[1].LaOtraRaiz = malas[0];
        segmentos[2][2].AddComponent<Phases>().ReferenciaRaizMala = malas[0];

        // The piranha's controller: Idle, Activa on Mordida, then a last state after the bite.
        piraña = Objeto("Piranha", 6, 0);
        piraña.AddComponent<Piranha>();
        AnimatorState idle = new AnimatorState { name = "Idle", behaviours = new[] { new Behaviour_PirañaIdle() } };
        AnimatorState activa = new AnimatorState { name = "Activa", behaviours = new[] { new Behaviour_PirañaActiva() } };
        AnimatorState fin = new AnimatorState { name = "Fin" };
        idle.transitions.Add(new AnimatorTransition { destination = activa, trigger = "Mordida" });
        activa.transitions.Add(new AnimatorTransition { destination = fin, exitTime = 1 });
        piraña.AddComponent<Animator>().states.AddRange(new[] { idle, activa, fin });

        barra = Objeto("QuickTimeEvent", 0, 0, tag: "QuickTimeEvent");
        barra.AddComponent<Image>();
        barra.AddComponent<QuickTimeEvent>().Con("objQT", piraña).Con("velocidadSubida", .1f);

        GameObject arañas = Objeto("Spider", -6, 6);
        grande = Objeto("ArañaGrande", -6, 6, arañas);
        grande.AddComponent<Divisible>();
        arañas.AddComponent<Spider>().Con("particulas", particulas).Con("resistenciaArañaGrande", 3).Con("m_RotationVelocity", 90f).Con("m_Speed", 1f);
        diminutos = new[] { Objeto("Diminuto0", -6, 6, tag: "Diminuto"), Objeto("Diminuto1", -6, 6, tag: "Diminuto") };
        foreach (GameObject a in diminutos.Append(grande))
        {
            a.AddComponent<Rigidbody2D>();
            a.AddComponent<SpriteRenderer>();
        }

        GameObject superThorn = Objeto("SpawnerSuperThorn", -6, -6);
        superThorn.AddComponent<ProyectilePooler>().Con("m_BaseObject", espina).Con("m_Amount", 3);
        superThorn.AddComponent<SpawnerSuperThorn>();
        GameObject basico = Objeto("BasicThornSpawner", 6, -6);
        basico.AddComponent<ProyectilePooler>().Con("m_BaseObject", espina).Con("m_Amount", 3);
        basico.AddComponent<BasicThornSpawner>().Con("tiempo", 5);

        GameObject trampa = Objeto("Trampa", -3, 0);
        trampa.AddComponent<BoxCollider2D>().isTrigger = true;
        trampa.AddComponent<Trampa>().Con("proyectil", espina).Con("particulas", particulas);
        GameObject muro = Objeto("Muro", 0, 8, tag: "Ground");
        muro.AddComponent<BoxCollider2D>().size = new Vector2(10, 1);

        foreach (GameObject g in new[] { objetoGm, persistente, sonido, jugador, teleport, agujero, raices, malas[0].gameObject, malas[1].gameObject,
            piraña, barra, arañas, diminutos[0], diminutos[1], superThorn, basico, trampa, muro })
            PlayerLoop.Add(g);
    }

    /// <summary>The monster's bar: winning or losing it loads Win or Lose.</summary>
    static void QuickTime()
    {
        escena = "QuickTimeEvent";
        GameObject cambio = Objeto("PanelCambio", 0, 0);
        cambio.SetActive(false);
        barra = Objeto("QuickTimeEvent", 0, 0);
        barra.AddComponent<Image>();
        barra.AddComponent<QuickTimeEvent>().Con("esMounstruo", true).Con("panelCambio", cambio).Con("velocidadSubida", .1f);
        PlayerLoop.Add(cambio);
        PlayerLoop.Add(barra);
    }

    static void Final(string nombre)
    {
        escena = nombre;
        GameObject botonera = Objeto("ControlEscenas", 0, 0);
        control = botonera.AddComponent<ControlEscenas>();
        PlayerLoop.Add(botonera);
    }
}
