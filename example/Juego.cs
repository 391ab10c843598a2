// The host: plays the engine's part for the scripts in src/ on the stand-in in stubs/UnityEngine.
// It lays out the scenes, runs the frames and feeds the mouse and the buttons from typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static System.FormattableString;

public static class Juego
{
    /// <summary>
    /// Returned for any line that matches no command; no frame runs in that case, so the scene is
    /// left as it was.
    /// </summary>
    const string Ayuda = "Ordenes: press X Y, move X Y, release X Y (pixeles), wait SEGUNDOS, click METODO";
    /// <summary>
    /// The list Escena is filling; Objeto appends to it, so it only makes sense while a layout call
    /// is running.
    /// </summary>
    static List<GameObject> escena;

    /// <summary>
    /// Prints the first scene, then runs one command per input line. The quit check follows each
    /// command, so once a script calls Application.Quit, no further line is read.
    /// </summary>
    public static void Main()
    {
        Iniciar();
        Console.WriteLine(Mostrar());
        string linea;
        while ((linea = Console.ReadLine()) != null)
        {
            Console.WriteLine(Orden(linea));
            if (Application.quitRequested)
            {
                Console.WriteLine("Fin: Application.Quit");
                return;
            }
        }
        Console.WriteLine("Fin: no hay mas entrada");
    }

    /// <summary>
    /// Reset comes first, so each new start begins with no objects and no held button. The layout
    /// must be set before LoadScene, because the pending scene is only laid out by the Frame that
    /// follows, which also runs the menu's Start methods.
    /// </summary>
    public static void Iniciar()
    {
        Engine.Reset();
        SceneManager.layout = Escena;
        SceneManager.LoadScene("Menu Principal");
        Engine.Frame();
    }

    /// <summary>
    /// Runs one command and returns the scene as it then stands, or the list of commands.
    /// </summary>
    public static string Orden(string linea)
    {
        // RemoveEmptyEntries lets extra spaces through, so "press  400 300" still splits into
        // three parts.
        string[] p = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Press, move, release and click each run exactly one frame after they take effect.
        int cuadros = 1;
        // Pixels count from the bottom left. A number that fails to parse falls through to the
        // help text.
        if (p.Length == 3 && (p[0] == "press" || p[0] == "move" || p[0] == "release") && Numero(p[1], out float x) && Numero(p[2], out float y))
        {
            Input.mousePosition = new Vector3(x, y, 0);
            // Move changes only the position, so a drag keeps the button in its held state. Poll
            // at the next frame start turns a change of mouseHeld into a one-frame down or up.
            if (p[0] != "move")
            {
                Input.mouseHeld = p[0] == "press";
            }
        }
        else if (p.Length == 2 && p[0] == "wait" && Numero(p[1], out float segundos))
        {
            // At 0.02 s per frame, "wait 1.2" runs 60 frames. "wait 0" or a negative time runs
            // none but still shows the scene.
            cuadros = (int)Math.Round(segundos / Time.fixedDeltaTime);
        }
        else if (p.Length == 2 && p[0] == "click" && Engine.All<MonoBehaviour>().LastOrDefault(b => b.GetType().GetMethod(p[1], Type.EmptyTypes) != null) is MonoBehaviour boton)
        {
            // As a button wired to the newest behaviour that has the method.
            boton.GetType().GetMethod(p[1], Type.EmptyTypes).Invoke(boton, null);
        }
        else
        {
            // This also covers clicking a method that no live behaviour has.
            return Ayuda;
        }
        // A scene load requested by a click is carried out at the start of the first of these
        // frames.
        for (int i = 0; i < cuadros; i++)
        {
            Engine.Frame();
        }
        return Mostrar();
    }

    static bool Numero(string texto, out float numero)
    {
        // InvariantCulture keeps "1.5" readable whatever the machine's locale.
        return float.TryParse(texto, NumberStyles.Float, CultureInfo.InvariantCulture, out numero);
    }

    static string Mostrar()
    {
        // The scene name comes first, then one line per live object in Engine.objects order,
        // oldest first.
        StringBuilder texto = new StringBuilder(SceneManager.activeScene);
        foreach (GameObject objeto in Engine.objects)
        {
            Transform t = objeto.transform;
            texto.Append(Invariant($"\n  {objeto.name} ({t.position.x:0.00}, {t.position.y:0.00})"));
            // The angle is shown only for a turned object.
            if (t.eulerAngles.z != 0)
            {
                texto.Append(Invariant($" girado {t.eulerAngles.z:0} grados"));
            }
            if (objeto.GetComponent<Text>() is Text etiqueta)
            {
                texto.Append($" \"{etiqueta.text}\"");
            }
            if (objeto.GetComponent<Animator>() is Animator animador)
            {
                texto.Append(" " + string.Join(" ", animador.parameters.Select(b => b.Key + "=" + b.Value)));
            }
            // The property pattern skips a disabled LineRenderer, so a trajectory is listed only
            // while one is enabled.
            if (objeto.GetComponent<LineRenderer>() is LineRenderer { enabled: true } linea)
            {
                texto.Append($" trayectoria de {linea.positionCount} puntos");
            }
        }
        return texto.ToString();
    }

    /// <summary>
    /// Lays out the menu, or else a level: the three levels share one layout.
    /// </summary>
    static List<GameObject> Escena(string nombre)
    {
        // A fresh list is made on each load, so nothing from the previous scene's layout is
        // returned again.
        escena = new List<GameObject>();
        // Any other name gets the level layout.
        if (nombre == "Menu Principal")
        {
            // AddComponent sends Awake before the three Animator fields below are assigned, so
            // only code that runs from Start onward sees them set.
            Datos datos = Objeto("Datos").AddComponent<Datos>();
            datos.ES1 = Objeto("Estrellas1").AddComponent<Animator>();
            datos.ES2 = Objeto("Estrellas2").AddComponent<Animator>();
            datos.ES3 = Objeto("Estrellas3").AddComponent<Animator>();
            return escena;
        }
        Objeto("Main Camera").AddComponent<Camera>();
        // Made without Objeto, so the ball is not in the returned list. It gets no frames and is
        // not shown; it is only handed to Inicio.
        GameObject pelota = new GameObject("Pelota");
        pelota.AddComponent<Lanzamiento>();
        pelota.AddComponent<Rigidbody2D>();
        pelota.AddComponent<LineRenderer>();
        pelota.AddComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);
        Objeto("Inicio", -6, -2).AddComponent<Inicio>().Pelota = pelota;
        // Anotacion spans x 3.5 to 4.5 and y 0.5 to 1.5. Overlaps uses strict <, so boxes that
        // only touch do not count.
        Caja("Anotacion", 4, 1, 1);
        // Muerte spans x −20 to 20 and y −7.5 to −6.5, under the whole play area.
        Caja("Muerte", 0, -7, 40);
        Botones botones = Objeto("Botones").AddComponent<Botones>();
        botones.Rein = Objeto("Rein");
        botones.Puerta = Objeto("Puerta");
        GameObject canvas = Objeto("Canvas");
        canvas.AddComponent<Canvas>().txtLanzamientos = canvas.AddComponent<Text>();
        Objeto("Cartel", 0, 10).AddComponent<Cartel>();
        Objeto("Estrella1").AddComponent<Animator>().gameObject.AddComponent<Final>();
        Objeto("Estrella2").AddComponent<Animator>().gameObject.AddComponent<Final1>();
        Objeto("Estrella3").AddComponent<Animator>().gameObject.AddComponent<Final2>();
        Objeto("Obstaculo").AddComponent<Rotacion>().girarz = 1;
        return escena;
    }

    static GameObject Objeto(string nombre, float x = 0, float y = 0)
    {
        GameObject objeto = new GameObject(nombre);
        objeto.transform.position = new Vector2(x, y);
        escena.Add(objeto);
        return objeto;
    }

    /// <summary>
    /// A box one unit high, tagged with its name.
    /// </summary>
    static void Caja(string nombre, float x, float y, float ancho)
    {
        // The tag is set equal to the name, so a box can be recognised by its tag.
        GameObject caja = Objeto(nombre, x, y);
        caja.tag = nombre;
        caja.AddComponent<Collider2D>().size = new Vector2(ancho, 1);
    }
}
