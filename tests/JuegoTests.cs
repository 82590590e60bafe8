/*
 * Tests that play one level through typed commands and check the results. The constructor sends
 * all console output to `consola`, removes the persistent `DontDestroy` and `AudioManager` objects
 * left by an earlier test, seeds `Random` with 1 and starts the level, in that order, so every
 * test begins the same way. `E` feeds lines to `Juego.Ejecutar`, and the helpers below read back
 * objects, tags, distances and console counts. The test timings (100 steps for 5 s, 16 for 0.8 s)
 * take each step as 0.05 s.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

// Each test builds the level with the example's scene builders and plays it through typed input.
public class JuegoTests
{
    /// <summary>
    /// `consola` holds everything written to the console during one test. Sounds appear there as
    /// `sound: &lt;clip&gt;`, so counting that text counts plays, and a zero count of an exception
    /// name shows that no such text was written.
    /// </summary>
    readonly StringWriter consola = new StringWriter();
    /// <summary>
    /// `gm` and `jugador` are read again on every use, so they follow whatever the current scene
    /// holds after a load.
    /// </summary>
    static GameManager gm => GameManager.GetInstancia();
    static GameObject jugador => Juego.jugador;

    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own writer. `SetOut` runs
    /// before `Empezar` so that output from startup is also captured.
    /// </summary>
    public JuegoTests()
    {
        Console.SetOut(consola);
        if (DontDestroy.GetInstancia()) Object.Destroy(DontDestroy.GetInstancia().gameObject);
        if (AudioManager.instancia) Object.Destroy(AudioManager.instancia.gameObject);
        Random.InitState(1);
        Juego.Empezar();
    }

    static void E(params string[] lineas)
    {
        foreach (string linea in lineas) Juego.Ejecutar(linea);
    }

    /// <summary>
    /// `texto` is used as a regular expression, not as plain text.
    /// </summary>
    int Veces(string texto) => Regex.Matches(consola.ToString(), texto).Count;
    /// <summary>
    /// `First` throws `InvalidOperationException` when no object of type T exists.
    /// </summary>
    static T Uno<T>() where T : Object => Object.FindObjectsOfType<T>().First();
    /// <summary>
    /// Counts the objects tagged `Damage`, which are the thorns in play.
    /// </summary>
    static int Espinas => GameObject.FindGameObjectsWithTag("Damage").Length;
    static Animator Piraña => Juego.piraña.GetComponent<Animator>();
    static float Largo(Vector2 v) => MathF.Sqrt(v.x * v.x + v.y * v.y);
    /// <summary>
    /// The `Vector3` difference converts to `Vector2`, so depth is ignored.
    /// </summary>
    static float Distancia(GameObject a, GameObject b) => Largo(a.transform.position - b.transform.position);

    // Walks right into the piranha and waits for the bite to end.
    static void Atrapar() => E("24 Horizontal=1", "19");

    /// <summary>
    /// Ten steps right and then four down end at (2.5, -1), which is 0.25 units per step. `x` stays
    /// at 2.5 during the down steps, so an axis value applies only to its own line.
    /// </summary>
    [Fact]
    public void Caminar()
    {
        Animator animator = jugador.transform.GetComponentInChildren<Animator>();
        E("10 Horizontal=1");
        Assert.True(animator.GetBool("Der") && !animator.GetBool("Izq"));
        Assert.Equal(1, animator.GetFloat("Vel"));
        E("4 Vertical=-1");
        Assert.True(animator.GetBool("Abajo") && !animator.GetBool("Der"));
        Assert.Equal(-1, animator.GetFloat("Vel"));
        Assert.Equal(2.5f, jugador.transform.position.x, 3);
        Assert.Equal(-1f, jugador.transform.position.y, 3);
    }

    [Fact]
    public void AtacarMuestraElColliderDelLado()
    {
        // With no movement input before the attack, the collider shown is the left one.
        E("12", "1 Fire1");
        Assert.Equal(1, Veces("sound: sfx5"));
        Assert.Equal("ColliderIzquierda", Assert.Single(GameObject.FindGameObjectsWithTag("AttackPlayer")).name);
        E("4");
        Assert.Empty(GameObject.FindGameObjectsWithTag("AttackPlayer"));
    }

    [Fact]
    public void ElAtaqueEsperaSuIntervalo()
    {
        // At 0.1 s, 0.65 s, 0.7 s and 1.2 s: the first waits one interval from Start, the third is too soon.
        E("1 Fire1", "10", "1 Fire1", "1 Fire1", "9", "1 Fire1");
        // Only the presses at 0.65 s and 1.2 s play the attack sound.
        Assert.Equal(2, Veces("sound: sfx5"));
    }

    [Fact]
    public void CortarRaizMalaPasaALaOtra()
    {
        // An interval of 100 keeps the roots from growing during the test, so `Phase` changes only
        // through cutting.
        Uno<RootsBehavior>().intervalo = 100;
        RaizMala[] malas = Object.FindObjectsOfType<RaizMala>();
        Raiz raiz = Uno<Raiz>();
        GameObject segmento = raiz.GetComponentsInChildren<SpriteRenderer>()[0].gameObject;
        E("3", "8 Horizontal=1");
        int fases = raiz.Phase;
        // Each round is one attack followed by 17 idle steps (0.9 s in all), which is longer than
        // the attack interval and the 0.8 s collider pause. Because of that, every swing lands.
        for (int i = 0; i < 6; i++) E("1 Fire1", "17");
        Assert.Equal(6, Veces("sound: sfx1"));
        Assert.True(malas[0].GetComponentInChildren<ParticleSystem>().isPlaying && segmento.activeSelf);
        // The seventh hit removes the segment, lowers `Phase` by one and moves the active bad root
        // from the first to the second.
        E("1 Fire1", "17");
        Assert.False(segmento.activeSelf);
        Assert.Equal(fases - 1, raiz.Phase);
        Assert.False(malas[0].GetComponent<BoxCollider2D>().enabled || malas[0].GetComponent<Animator>().enabled);
        Assert.True(malas[1].GetComponent<BoxCollider2D>().enabled && malas[1].GetComponent<Animator>().enabled);
    }

    [Fact]
    public void RaizMalaGolpeadaQuedaSinCollider08Segundos()
    {
        BoxCollider2D collider = Uno<RaizMala>().GetComponent<BoxCollider2D>();
        E("3", "8 Horizontal=1", "1 Fire1", "1");
        // The collider stays off for the 16 steps after the hitting step (0.8 s) and comes back on
        // the step after that.
        Assert.False(collider.enabled);
        E("15");
        Assert.False(collider.enabled);
        E("1");
        Assert.True(collider.enabled);
    }

    [Fact]
    public void RaicesCrecenYMaduran()
    {
        RootsBehavior raices = Uno<RootsBehavior>();
        Raiz[] raizes = Object.FindObjectsOfType<Raiz>();
        RaizMala mala = Uno<RaizMala>();
        E("1");
        // With the interval at zero, every step adds one phase and plays `sfx8`.
        raices.intervalo = 0;
        int fases = raices.ContadorDeFases;
        E("1");
        Assert.Equal(fases + 1, raices.ContadorDeFases);
        Assert.Contains("sound: sfx8", consola.ToString());
        // Runs at most 40 steps, stopping once the first plant is ripe.
        for (int i = 0; i < 40 && gm.plantascont == 0; i++) E("1");
        // `Single` also asserts that exactly one root is at phase 4 at this moment. A ripe root
        // shows red 255, and the plant text reads 1.
        Assert.Equal(255, raizes.Single(r => r.Phase == 4).GetComponentInChildren<SpriteRenderer>().color.r);
        Assert.Equal("1", gm.PlantasText.text);
        // The segment with Phases grows at phase 2: its bad root goes off.
        for (int i = 0; i < 40 && raizes[2].Phase < 3; i++) E("1");
        Assert.False(mala.GetComponent<BoxCollider2D>().enabled || mala.GetComponent<Animator>().enabled);
        Assert.All(raizes, r => Assert.Equal(r.Phase == 4, r.GetComponentInChildren<SpriteRenderer>().color.r == 255));
        // Checks that the plant count matches the number of ripe roots.
        Assert.Equal(gm.plantascont, raizes.Count(r => r.Phase == 4));
    }

    [Fact]
    public void RaicesTopeDe22FasesYQuintaPlanta()
    {
        RootsBehavior raices = Uno<RootsBehavior>();
        raices.intervalo = 0;
        // At 22 phases the counter is at its cap, so five steps log no `Crecio`.
        raices.ContadorDeFases = 22;
        E("5");
        Assert.Equal(0, Veces("Crecio"));
        // Every root ripe before the fifth plant: the empty pool grows nothing.
        raices.ContadorDeFases = 0;
        gm.plantascont = -2;
        E("100");
        Assert.Equal(4, gm.plantascont);
        Assert.Equal(0, Veces("ArgumentOutOfRange"));
        // This call brings the count to the fifth plant. That opens the end panel and stores 5 in
        // the persistent object.
        gm.aumentarplantas();
        Assert.True(Juego.panel.activeSelf);
        Assert.Equal(5, DontDestroy.GetInstancia().plantascont);
    }

    [Fact]
    public void RelojCuentaHastaCeroYTermina()
    {
        E("22");
        // 22 steps are 1.1 s, enough to take one whole second off the clock.
        Assert.Equal("119", gm.TiempoText.text);
        gm.tiempo = 2;
        gm.plantascont = 3;
        // After 1 s the clock reads 1 and the panel stays closed. One more second brings it to 0,
        // which opens the panel and saves the three plants.
        E("20");
        Assert.False(Juego.panel.activeSelf);
        E("20");
        Assert.True(Juego.panel.activeSelf);
        Assert.Equal(0, gm.tiempo);
        Assert.Equal(3, DontDestroy.GetInstancia().plantascont);
    }

    [Fact]
    public void TeleportAbreElMapaYLlevaAlHoyo()
    {
        // Nine steps up bring the player to the spot where a child named `E` appears as the
        // prompt.
        E("9 Vertical=1");
        Assert.Contains(jugador.transform.GetComponentsInChildren<Transform>(), t => t.gameObject.name == "E");
        E("1 E");
        Assert.True(Juego.mapa.activeSelf);
        // `hoyo 1` picks hole index 1. The player takes that hole's x and the map closes.
        E("hoyo 1");
        Assert.Equal(gm.hoyos[1].position.x, jugador.transform.position.x);
        Assert.False(Juego.mapa.activeSelf);
    }

    [Fact]
    public void AgujeroDetieneAlJugador()
    {
        Rigidbody2D cuerpo = jugador.GetComponent<Rigidbody2D>();
        // The velocity is set to left beforehand so that the zeroed x can be seen.
        cuerpo.velocity = Vector2.left;
        E("9 Vertical=-1");
        Assert.Equal(0, cuerpo.velocity.x);
        Assert.False(jugador.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void PirañaAtrapaYAbreElQuickTimeEvent()
    {
        // 24 steps right reach the piranha. The player is hidden, and the camera follows the
        // piranha at orthographic size 2.
        E("24 Horizontal=1");
        Assert.False(jugador.activeSelf);
        Assert.True(Piraña.GetBool("Atrapado"));
        Assert.Same(Juego.piraña.transform, gm.virtualCamera.Follow);
        Assert.Equal(2, gm.virtualCamera.m_Lens.OrthographicSize);
        Assert.Equal(1, Veces("sound: sfx0"));
        Assert.False(Juego.barra.activeSelf);
        // 19 more steps let the bite finish. Only then does the bar appear, at 0.8, with `sfx9`.
        E("19");
        Assert.True(Juego.barra.activeSelf);
        Assert.Equal(.8f, Juego.barra.GetComponent<QuickTimeEvent>()._fillAmount, 3);
        Assert.Equal(1, Veces("sound: sfx9"));
    }

    [Fact]
    public void QuickTimeEventGanadoDevuelveAlJugador()
    {
        Atrapar();
        // Three Space presses are enough to win from 0.8. The camera returns to the player at size
        // 5.
        E("1 Space", "1 Space", "1 Space");
        Assert.True(Piraña.GetBool("QT_Logrado"));
        Assert.False(Juego.barra.activeSelf);
        Assert.True(jugador.activeSelf);
        Assert.Same(jugador.transform, gm.virtualCamera.Follow);
        Assert.Equal(5, gm.virtualCamera.m_Lens.OrthographicSize);
    }

    [Fact]
    public void QuickTimeEventPerdidoYElDelMonstruo()
    {
        Atrapar();
        // 200 idle steps (10 s) without presses lose the event, and the player is shown again.
        E("200");
        Assert.True(Piraña.GetBool("QT_Fracasado") && !Piraña.GetBool("QT_Logrado"));
        Assert.True(jugador.activeSelf);
        // Scene index 1 is the separate QuickTimeEvent scene. Winning it loads `Win`, and idling
        // there for 200 steps loads `Lose`.
        E("escena 1", "1 Space", "1 Space", "1 Space");
        Assert.Equal("Win", Juego.escena);
        E("escena QuickTimeEvent", "200");
        Assert.Equal("Lose", Juego.escena);
    }

    [Fact]
    public void QuickTimeEventBajaSegunLasPlantas()
    {
        foreach ((int plantas, float bajada) in new[] { (1, .01f), (2, .03f), (3, .04f), (4, .05f), (5, .07f) })
        {
            gm.plantascont = plantas;
            SceneManager.LoadScene(1);
            // Two steps let the newly loaded scene start before the fill is read.
            E("1", "1");
            float antes = Juego.barra.GetComponent<QuickTimeEvent>()._fillAmount;
            E("10");
            // Ten steps (0.5 s) lose five times the listed amount, so each amount is the drop per
            // 0.1 s. For example, with 3 plants the loss is 5 × 0.04 = 0.2.
            Assert.Equal(5 * bajada, antes - Juego.barra.GetComponent<QuickTimeEvent>()._fillAmount, 4);
        }
    }

    [Fact]
    public void EscenasPorIndiceYNombreConLoQuePersiste()
    {
        DontDestroy persistente = DontDestroy.GetInstancia();
        AudioManager sonido = AudioManager.instancia;
        E("escena 2");
        Assert.Equal("Win", Juego.escena);
        E("escena Lose");
        Assert.Equal("Lose", Juego.escena);
        // The objects kept across scene loads are the same instances after loading by index and by
        // name.
        Assert.True(persistente && persistente == DontDestroy.GetInstancia() && sonido && sonido == AudioManager.instancia);
        E("salir");
        Assert.True(Application.quitRequested);
        // The scene-change panel's fade.
        E("escena 0");
        gm.GameOver(true);
        // Two steps after `GameOver(true)`, the QuickTimeEvent scene is loaded.
        E("1", "1");
        Assert.Equal("QuickTimeEvent", Juego.escena);
    }

    [Fact]
    public void FasesDestruyeYSuena()
    {
        Phases fase = Juego.panel.GetComponent<Phases>();
        fase.ReproducirSonido();
        Assert.Equal(1, Veces("sound: sfx9"));
        fase.Destroy();
        // `==` is used so that `UnityEngine.Object`'s comparison for destroyed objects applies.
        Assert.True(Juego.panel == null);
    }

    [Fact]
    public void ArañaPersigueYRevientaEnDiminutas()
    {
        float lejos = Distancia(Juego.grande, jugador);
        // 100 steps (5 s) of chasing bring the big spider closer to the player.
        E("100");
        Assert.True(Distancia(Juego.grande, jugador) < lejos);
        int particulas = Object.FindObjectsOfType<ParticleSystem>().Length;
        // Three `K` presses and one step burst it. This adds one particle system and sends one
        // small spider to each side.
        E("1 K", "1 K", "1 K", "1");
        Assert.False(Juego.grande.activeSelf);
        Assert.Equal(particulas + 1, Object.FindObjectsOfType<ParticleSystem>().Length);
        Assert.True(Juego.diminutos[0].transform.position.x > Juego.grande.transform.position.x);
        Assert.True(Juego.diminutos[1].transform.position.x < Juego.grande.transform.position.x);
        E("10");
        // Ten steps later, every small spider moves at speed 2.
        Assert.All(Juego.diminutos, d => Assert.Equal(2, Largo(d.GetComponent<Rigidbody2D>().velocity), 3));
    }

    [Fact]
    public void SuperEspinaSaleDelSpawnerYExplotaEnElJugador()
    {
        E("1");
        int espinas = Espinas;
        // `Backspace` makes the spawner release a super thorn at x = -6.
        E("1 Backspace");
        Assert.Equal(espinas + 1, Espinas);
        GameObject espina = GameObject.FindGameObjectsWithTag("Damage").Single(g => g.transform.position.x == -6);
        // Steps until the thorn is destroyed, at most 200 steps. It must hit the player, which
        // lowers health below 3.
        for (int i = 0; i < 200 && espina; i++) E("1");
        Assert.True(espina == null);
        Assert.True(jugador.GetComponent<PlayerSignals>().CurrentHealth < 3);
    }

    [Fact]
    public void SpawnerSacaUnaEspinaCada5SegundosHastaAgotarElPool()
    {
        // The player is moved out of reach, so no thorn is spent by hitting it.
        jugador.transform.position = new Vector3(100, 100, 0);
        E("1");
        Assert.Equal(1, Espinas);
        // One thorn comes out on the first step and one more after 100 steps (5 s).
        E("100");
        Assert.Equal(2, Espinas);
        // Only three appear by step 301 because the pool is then empty, as the final `null` from
        // the pool shows.
        E("100", "100");
        Assert.Equal(3, Espinas);
        Assert.Null(Uno<BasicThornSpawner>().GetComponent<ProyectilePooler>().GetObjectFromPool());
    }

    [Fact]
    public void TrampaDisparaConTiradaParYEspera05Segundos()
    {
        // A thorn leaves the trap before the player ever came in, and flies on into the player.
        E("1");
        // Moves the first thorn so that its path meets the player.
        GameObject.FindGameObjectsWithTag("Damage")[0].transform.position = new Vector3(-3, 0, 0);
        E("40");
        Assert.Equal(0, Veces("NullReference"));
        int particulas = Object.FindObjectsOfType<ParticleSystem>().Length, espinas = Espinas;
        // Walking nine steps left into the trap starts its particle system.
        E("9 Horizontal=-1");
        Assert.Equal(particulas + 1, Object.FindObjectsOfType<ParticleSystem>().Length);
        Random.InitState(0);
        E("1 Horizontal=1");
        Assert.Equal(espinas, Espinas);
        // Back in and out within 0.5 s: no roll; after it, an even roll fires.
        E("10", "1 Horizontal=-1");
        // Reseeding just before each exit makes the roll repeatable. Seed 4 fires at this exit, so
        // the second exit with seed 4 shows that the 0.5 s wait, not the roll, blocks it.
        Random.InitState(4);
        E("1 Horizontal=1");
        Assert.Equal(espinas + 1, Espinas);
        E("1 Horizontal=-1");
        Random.InitState(4);
        E("1 Horizontal=1");
        Assert.Equal(espinas + 1, Espinas);
    }

    [Fact]
    public void EspinasQuitanVidaHastaElGameOver()
    {
        // Idles for up to 600 steps (30 s) while the level is loaded. Thorns drain health to 0,
        // and the game moves on to the QuickTimeEvent scene.
        for (int i = 0; i < 600 && Juego.escena == "Nivel"; i++) E("1");
        Assert.Equal(0, jugador.GetComponent<PlayerSignals>().CurrentHealth);
        Assert.Equal("QuickTimeEvent", Juego.escena);
    }

    [Fact]
    public void AudioManagerTocaElClip()
    {
        // `PlaySFX(3)` plays the clip named `sfx3` once.
        AudioManager.instancia.PlaySFX(3);
        Assert.Equal(1, Veces("sound: sfx3"));
    }

    [Fact]
    public void SegundoGameManagerODontDestroySeDestruye()
    {
        GameManager primero = gm;
        DontDestroy persistente = DontDestroy.GetInstancia();
        GameObject copia = new GameObject();
        GameManager segundo = copia.AddComponent<GameManager>();
        // Registering the object with `PlayerLoop` lets its start-up run. The second manager then
        // destroys itself and the first stays the instance.
        PlayerLoop.Add(copia);
        Assert.True(segundo == null);
        Assert.Same(primero, gm);
        // A scene round trip still leaves a single `DontDestroy`.
        E("escena Win", "escena Nivel");
        Assert.True(persistente && persistente == DontDestroy.GetInstancia());
        Assert.Single(Object.FindObjectsOfType<DontDestroy>());
    }
}
