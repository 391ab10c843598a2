/*
 * Turns the end of a level into a saved star rating and handles the level's buttons. When a ball
 * scores, Lanzamiento raises the static Destruir flag. The next Update then removes Rein and
 * Puerta, converts the launch count into stars for the current map and calls Map to keep the best
 * rating in PlayerPrefs. Reiniciar, SiguienteNivel and MenuPrincipal load scenes, choosing by
 * Datos.Mapa.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Botones : MonoBehaviour
{
    public GameObject Rein;
    public GameObject Puerta;
    
    /// <summary>
    /// Static, so Lanzamiento can raise it without a reference to this object; it also outlives
    /// scene loads.
    /// </summary>
    public static bool Destruir;
    // Start is called before the first frame update
    void Start()
    {
        // Clears the flag and the launch count left from a previous level, since static fields are
        // not reset when a scene loads.
        Destruir = false;
        Lanzamiento.ContadorLanzamientos = 0;       
    }

    // Update is called once per frame
    void Update()
    {
        if (Destruir)
        {
            Destroy(Rein);
            Destroy(Puerta);
            // Fewer launches earn more stars: 1 launch gives 3, 2 give 2, 3 give 1. With four or
            // more launches no case matches and no rating is recorded.
            switch (Lanzamiento.ContadorLanzamientos)
            {
                case 3:
                    // Datos.Mapa picks which map's field receives the stars; Destruir is cleared
                    // only when a case matches.
                    switch (Datos.Mapa)
                    {
                        case 1:
                            Destruir = false;
                            Datos.Mapa1 = 1; Map();
                            break;
                        case 2:
                            Destruir = false;
                            Datos.Mapa2 = 1; Map();
                            break;
                        case 3:
                            Destruir = false;
                            Datos.Mapa3 = 1; Map();
                            break;  
                    }
                    
                    break;
                case 2:
                    switch (Datos.Mapa)
                    {
                        case 1:
                            Destruir = false;
                            Datos.Mapa1 = 2; Map();
                            break;
                        case 2:
                            Destruir = false;
                            Datos.Mapa2 = 2; Map();
                            break;
                        case 3:
                            Destruir = false;
                            Datos.Mapa3 = 2; Map();
                            break;
                    }                   
                    break;
                case 1:
                    switch (Datos.Mapa)
                    {
                        case 1:
                            Destruir = false;
                            Datos.Mapa1 = 3; Map();
                            break;
                        case 2:
                            Destruir = false;
                            Datos.Mapa2 = 3; Map();
                            break;
                        case 3:
                            Destruir = false;
                            Datos.Mapa3 = 3; Map();
                            break;
                    }
                   
                    break;
            }
        }
    }
    /// <summary>
    /// Writes a map's rating to PlayerPrefs only when it beats that map's best, e.g. 2 stars over a
    /// saved 1; the rating saved becomes the best, so a later, worse result is not saved over it.
    /// </summary>
    public void Map()
    {
        if (Datos.Mapa1 > Datos.Mapa1Max)
        {
            PlayerPrefs.SetInt("Mapa1Guardado", Datos.Mapa1);
            Datos.Mapa1Max = Datos.Mapa1;
        }
        if (Datos.Mapa2 > Datos.Mapa2Max)          
        {
            PlayerPrefs.SetInt("Mapa2Guardado", Datos.Mapa2);
            Datos.Mapa2Max = Datos.Mapa2;
        }
        if(Datos.Mapa3 > Datos.Mapa3Max)         
        {
            PlayerPrefs.SetInt("Mapa3Guardado", Datos.Mapa3);
            Datos.Mapa3Max = Datos.Mapa3;
        }
    }
    public void Reiniciar()
    {
        // Mapa survives the reload, so the same level is loaded again; a value outside 1 to 3
        // loads nothing.
        switch (Datos.Mapa)
        {
            case 1:
                SceneManager.LoadScene("Primer Nivel");
                break;
            case 2:
                SceneManager.LoadScene("Segundo Nivel");
                break;
            case 3:
                SceneManager.LoadScene("Tercer Nivel");
                break;
        }
    }
    public void SiguienteNivel()
    {
        // Mapa is raised after LoadScene because the load completes on the next frame, so the new
        // level already sees the new value. On map 3 no case matches and nothing loads.
        switch (Datos.Mapa)
        {
            case 1:
                SceneManager.LoadScene("Segundo Nivel");
                Datos.Mapa++;
                break;
            case 2:
                SceneManager.LoadScene("Tercer Nivel");
                Datos.Mapa++;
                break;
        }
    }
    public void MenuPrincipal()
    {
        SceneManager.LoadScene("Menu Principal");
    }
}
