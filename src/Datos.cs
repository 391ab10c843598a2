/*
 * Holds the game's cross-scene state in static fields: the map being played, the last rating per
 * map and the best rating per map. Menu buttons call Nivel1 to Nivel3 to set Mapa and load a
 * level, and Estrellas1 to Estrellas3 to show each map's saved best as stars.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Datos : MonoBehaviour
{
    /// <summary>
    /// Read by Botones to pick the rating field and the scene to reload or advance to; expected to
    /// be 1 to 3.
    /// </summary>
    public static int Mapa;
    public static int Mapa1;
    public static int Mapa1Max;
    public static int Mapa2;
    public static int Mapa2Max;
    public static int Mapa3;
    public static int Mapa3Max;
    public Animator ES1;
    public Animator ES2;
    public Animator ES3;

    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 for a key never saved, so an unplayed map starts with a best of 0 and
        // shows no stars.
        Mapa1Max = PlayerPrefs.GetInt("Mapa1Guardado");
        Mapa2Max = PlayerPrefs.GetInt("Mapa2Guardado");
        Mapa3Max = PlayerPrefs.GetInt("Mapa3Guardado");
    }
    /// <summary>
    /// The kept instance; each menu load lays out a new one with that menu's stars, which replaces it.
    /// </summary>
    static Datos Actual;
    private void Awake()
    {
        // Destroying the older instance leaves only this one, which DontDestroyOnLoad then carries
        // through the level scenes.
        if (Actual != null)
        {
            Destroy(Actual.gameObject);
        }
        Actual = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Nivel1()
    {
        SceneManager.LoadScene("Primer Nivel");
        Mapa = 1;
    }
    public void Nivel2()
    {
        SceneManager.LoadScene("Segundo Nivel");
        Mapa = 2;
    }
    public void Nivel3()
    {
        SceneManager.LoadScene("Tercer Nivel");
        Mapa = 3;
    }
    public void Estrellas1()
    {
        // Stars are switched on cumulatively: a best of 2 sets EST1 and EST2. A best of 0 sets
        // nothing.
        switch (Mapa1Max)
        {
            case 1:
                ES1.SetBool("EST1", true);
                break;
            case 2:
                ES1.SetBool("EST1", true);
                ES1.SetBool("EST2", true);
                break;
            case 3:
                ES1.SetBool("EST1", true);
                ES1.SetBool("EST2", true);
                ES1.SetBool("EST3", true);
                break;
        }
    }
    public void Estrellas2()
    {
        switch (Mapa2Max)
        {
            case 1:
                ES2.SetBool("EST1", true);
                break;
            case 2:
                ES2.SetBool("EST1", true);
                ES2.SetBool("EST2", true);
                break;
            case 3:
                ES2.SetBool("EST1", true);
                ES2.SetBool("EST2", true);
                ES2.SetBool("EST3", true);
                break;
        }
    }
    public void Estrellas3()
    {
        switch (Mapa3Max)
        {
            case 1:
                ES3.SetBool("EST1", true);
                break;
            case 2:
                ES3.SetBool("EST1", true);
                ES3.SetBool("EST2", true);
                break;
            case 3:
                ES3.SetBool("EST1", true);
                ES3.SetBool("EST2", true);
                ES3.SetBool("EST3", true);
                break;
        }
    }
    public void Salir()
    {
        Application.Quit();
    }
}
