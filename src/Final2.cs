using UnityEngine;

public class Final2 : MonoBehaviour
{
    public static Animator Estrella3;

    // Start is called before the first frame update
    void Start()
    {
        Estrella3 = GetComponent<Animator>();
        Estrella3.SetBool("EstrellaActiva3", false);        
    }

    // Update is called once per frame
    void Update()
    {
        // Turned off while the round is unfinished, then Star3 may turn it on again.
        if (!Lanzamiento.Fin)
        {
            Estrella3.SetBool("EstrellaActiva3", false);
        }
        Star3();
    }

    void Star3()
    {
        // The third star needs the ball scored on the very first throw.
        if (Lanzamiento.ContadorLanzamientos == 1 && Lanzamiento.Fin)
        {
            Estrella3.SetBool("EstrellaActiva3", true);

        }
    }
}
