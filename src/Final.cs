using UnityEngine;

public class Final : MonoBehaviour
{
    public static Animator Estrella1;

    // Start is called before the first frame update
    void Start()
    {
        // Static so the last Final started holds the shared Animator reference.
        Estrella1 = GetComponent<Animator>();
        Estrella1.SetBool("EstrellaActiva", false);
    }

    // Update is called once per frame
    void Update()
    {

        // Turned off while the round is unfinished, then Star1 may turn it on again.
        if (!Lanzamiento.Fin)
        {
            Estrella1.SetBool("EstrellaActiva", false);
        }
        Star1();
    }

    void Star1()
    {
        // The first star needs the ball scored within three throws.
        if (Lanzamiento.ContadorLanzamientos <= 3 && Lanzamiento.Fin)
        {
            Estrella1.SetBool("EstrellaActiva", true);

        }
    }
}
