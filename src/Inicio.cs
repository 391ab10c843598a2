using UnityEngine;

public class Inicio : MonoBehaviour
{
    public GameObject Pelota;

    // Start is called before the first frame update
    void Start()
    {        
        // Resets the shared ball flags on each level load, since static values outlive the
        // previous scene.
        Lanzamiento.Lanzar = true;
        Lanzamiento.Destruida = false;
        Lanzamiento.PuedeDestruirse = true;

        Instantiate(Pelota, transform.position, Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {
        // A ball was destroyed by timeout or the death zone; spawn a new one here and allow
        // another throw.
        if (Lanzamiento.Destruida)
        {
            Instantiate(Pelota, transform.position, Quaternion.identity);
            Lanzamiento.Destruida = false;
            Lanzamiento.Lanzar = true;
        }
    }
}
