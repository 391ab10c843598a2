// Drives the game through the host's scenes and commands; one class, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test, so the constructor's reset runs before every test.
/// </summary>
public class Pruebas
{
    public Pruebas()
    {
        // File.Delete does not throw when the file is absent. Removing it makes every
        // PlayerPrefs.GetInt return 0.
        File.Delete("PlayerPrefs.txt");
        // These static fields outlive a test, so they are zeroed by hand.
        Datos.Mapa = Datos.Mapa1 = Datos.Mapa2 = Datos.Mapa3 = 0;
        Juego.Iniciar();
    }

    /// <summary>
    /// The text each command returns is discarded; tests inspect the objects directly.
    /// </summary>
    static void Jugar(params string[] ordenes)
    {
        foreach (string orden in ordenes)
        {
            Juego.Orden(orden);
        }
    }

    /// <summary>
    /// The newest object with the name wins, which is a freshly spawned ball when there is one;
    /// null when there is none.
    /// </summary>
    static GameObject Objeto(string nombre) => Engine.objects.LastOrDefault(o => o.name == nombre);

    static Vector2 Posicion(string nombre) => Objeto(nombre).transform.position;

    /// <summary>
    /// Counts the Animator bools that are true.
    /// </summary>
    static int Encendidos(string nombre) => Objeto(nombre).GetComponent<Animator>().parameters.Count(b => b.Value);

    /// <summary>
    /// Drops a ball straight into Muerte for each miss, then scores with one throw.
    /// </summary>
    static void Anotar(int fallos)
    {
        // Press and release on the same pixel; at default gravity, the ball dropping from y −2
        // reaches Muerte's overlap depth of −6.25 after about 0.93 s, inside the 1.2 s wait.
        for (int i = 0; i < fallos; i++)
        {
            Jugar("press 400 300", "release 400 300", "wait 1.2");
        }
        // A drag of 240 by 101 pixels is 4 by about 1.68 world units, because 600 pixels span 10
        // units.
        Jugar("press 400 300", "release 640 401", "wait 1.5");
    }

    [Fact]
    public void ElJuegoEmpiezaEnElMenuYLeeLoGuardado()
    {
        Assert.Equal("Menu Principal", SceneManager.activeScene);
        // Saved before entering the level, so the value is expected to be read on the way back to
        // the menu.
        PlayerPrefs.SetInt("Mapa2Guardado", 2);
        Jugar("click Nivel1");
        Assert.NotNull(Objeto("Datos"));
        Jugar("click MenuPrincipal");
        Assert.Equal(2, Datos.Mapa2Max);
    }

    [Theory]
    [InlineData("Nivel1", "Primer Nivel", 1)]
    [InlineData("Nivel2", "Segundo Nivel", 2)]
    [InlineData("Nivel3", "Tercer Nivel", 3)]
    public void CadaNivelCargaSuEscena(string boton, string escena, int mapa)
    {
        Jugar("click " + boton);
        Assert.Equal(escena, SceneManager.activeScene);
        Assert.Equal(mapa, Datos.Mapa);
    }

    [Fact]
    public void LasEstrellasDelMenuSiguenLoGuardado()
    {
        for (int mapa = 1; mapa <= 3; mapa++)
        {
            PlayerPrefs.SetInt($"Mapa{mapa}Guardado", mapa);
        }
        // Each click goes to the newest live behaviour that has the method.
        Jugar("click Nivel1", "click MenuPrincipal", "click Estrellas1", "click Estrellas2", "click Estrellas3");
        Assert.Equal(new[] { 1, 2, 3 }, new[] { "Estrellas1", "Estrellas2", "Estrellas3" }.Select(Encendidos));
    }

    [Fact]
    public void SalirTerminaLaPartida()
    {
        StringWriter salida = new StringWriter();
        Console.SetOut(salida);
        // The second line must never run, so the scene is still expected to be the menu.
        Console.SetIn(new StringReader("click Salir\nclick Nivel1\n"));
        Juego.Main();
        Assert.EndsWith("Fin: Application.Quit" + Environment.NewLine, salida.ToString());
        Assert.Equal("Menu Principal", SceneManager.activeScene);
    }

    [Fact]
    public void LaPelotaApareceEnInicioYOtraVezAlPerderse()
    {
        Jugar("click Nivel1");
        GameObject primera = Objeto("Pelota");
        Assert.Equal(new Vector2(-6, -2), Posicion("Pelota"));
        Jugar("press 400 300", "release 400 300", "wait 1.2");
        // Exactly one ball is expected: the lost one is removed and a different one takes its
        // place.
        Assert.NotSame(primera, Assert.Single(Engine.objects, o => o.name == "Pelota"));
        Assert.Equal(new Vector2(-6, -2), Posicion("Pelota"));
    }

    [Fact]
    public void ArrastrarMuestraLaTrayectoria()
    {
        // A 60-pixel drag is 1 world unit; the expected initial velocity is (5, 0).
        Jugar("click Nivel1", "press 400 300", "move 460 300");
        LineRenderer linea = Objeto("Pelota").GetComponent<LineRenderer>();
        Assert.True(linea.enabled);
        Assert.Equal(500, linea.positionCount);
        // 500 steps of 0.02 / 8 s at (5, 0) from (-6, -2), gravity added before each step.
        Assert.Equal(-6 + 5 * 1.25f, linea.positions[499].x, 0.001f);
        // With a step of 0.0025 s, this gives a drop of about 7.68, ending near y −9.68.
        Assert.Equal(-2 - 9.81f * 0.0025f * 0.0025f * 500 * 501 / 2, linea.positions[499].y, 0.001f);
        Jugar("release 460 300");
        Assert.False(linea.enabled);
    }

    [Fact]
    public void SoltarLanzaYCuentaUnaVezPorPelota()
    {
        Jugar("click Nivel1", "press 400 300", "release 460 330");
        // 60 by 30 pixels is (1, 0.5) in world units, five times which is the velocity expected.
        Assert.Equal(new Vector2(5, 2.5f), Objeto("Pelota").GetComponent<Rigidbody2D>().velocity);
        // A second drag while the first ball is still flying is expected not to add a launch.
        Jugar("press 400 300", "release 400 600");
        Assert.Equal(1, Lanzamiento.ContadorLanzamientos);
        Assert.Equal("Lanzamientos: 1", Objeto("Canvas").GetComponent<Text>().text);
    }

    [Fact]
    public void UnaPelotaQueNoAnotaEn5SegundosSeQuita()
    {
        // A 300-pixel drag upward: at 4.9 s the ball is still above y 0, so its removal after 0.2
        // s more comes from the 5-second limit, not from Muerte.
        Jugar("click Nivel1", "press 400 0", "release 400 300", "wait 4.9");
        Assert.True(Posicion("Pelota").y > 0);
        Jugar("wait 0.2");
        Assert.Single(Engine.objects, o => o.name == "Pelota");
        Assert.Equal(new Vector2(-6, -2), Posicion("Pelota"));
        Jugar("press 400 300", "release 400 300");
        Assert.Equal(2, Lanzamiento.ContadorLanzamientos);
    }

    [Fact]
    public void AnotarTerminaElNivel()
    {
        Jugar("click Nivel1");
        Anotar(0);
        Jugar("wait 5");
        Assert.Single(Engine.objects, o => o.name == "Pelota");
        Assert.Equal(new Vector2(0, 0), Posicion("Cartel"));
        Assert.Null(Objeto("Rein"));
        Assert.Null(Objeto("Puerta"));
    }

    [Theory]
    [InlineData(1, 3)]
    [InlineData(2, 2)]
    [InlineData(3, 1)]
    [InlineData(4, 0)]
    public void LasEstrellasSiguenLosLanzamientos(int lanzamientos, int estrellas)
    {
        Jugar("click Nivel1");
        Anotar(lanzamientos - 1);
        Assert.Equal(estrellas, new[] { "Estrella1", "Estrella2", "Estrella3" }.Sum(Encendidos));
        Assert.Equal(estrellas, PlayerPrefs.GetInt("Mapa1Guardado"));
    }

    [Fact]
    public void LaCalificacionSeGuardaComoLaMejorDeCadaMapa()
    {
        Jugar("click Nivel1");
        Anotar(0);
        Jugar("click Reiniciar");
        Anotar(2);
        Jugar("click SiguienteNivel");
        Anotar(1);
        Jugar("click SiguienteNivel");
        Anotar(0);
        // Map 1 keeps the 3 from its first clear over the 1 from its four-throw replay; map 2 took
        // two throws and map 3 one.
        Assert.Equal(new[] { 3, 2, 3 }, new[] { 1, 2, 3 }.Select(mapa => PlayerPrefs.GetInt($"Mapa{mapa}Guardado")));
        Jugar("click MenuPrincipal", "click Estrellas1");
        Assert.Equal(3, Encendidos("Estrellas1"));
    }

    [Fact]
    public void LosBotonesDelFinalCambianDeEscena()
    {
        Jugar("click Nivel2", "press 400 300", "release 400 300", "click Reiniciar");
        Assert.Equal("Segundo Nivel", SceneManager.activeScene);
        // Restarting is expected to reset the launch count.
        Assert.Equal(0, Lanzamiento.ContadorLanzamientos);
        Jugar("click SiguienteNivel", "press 400 300", "release 400 300", "click SiguienteNivel");
        Assert.Equal("Tercer Nivel", SceneManager.activeScene);
        Assert.Equal(1, Lanzamiento.ContadorLanzamientos);
        Jugar("click MenuPrincipal");
        Assert.Equal("Menu Principal", SceneManager.activeScene);
    }

    [Fact]
    public void ElObstaculoGiraCadaCuadro()
    {
        Jugar("click Nivel1", "wait 0.1");
        // The click's own frame plus the five frames of "wait 0.1" make six frames.
        Assert.Equal(6, Objeto("Obstaculo").transform.eulerAngles.z);
    }
}
