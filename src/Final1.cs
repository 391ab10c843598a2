using UnityEngine;

public class Final1 : MonoBehaviour
{
    public static Animator Estrella2;

    // Start is called before the first frame update
    void Start()
    {
        Estrella2 = GetComponent<Animator>();
        Estrella2.SetBool("EstrellaActiva2", false);
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turned off while the round is unfinished, then Star2 may turn it on again.
        if (!Lanzamiento.Fin)
        {
            Estrella2.SetBool("EstrellaActiva2", false);
        }
        Star2();
    }

    void Star2()
    {
        // The second star needs the ball scored within two throws.
        if (Lanzamiento.ContadorLanzamientos <= 2 && Lanzamiento.Fin)
        {
            Estrella2.SetBool("EstrellaActiva2", true);

        }
    }
}
