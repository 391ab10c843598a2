using UnityEngine;

public class Cartel : MonoBehaviour
{
    
     public GameObject Cartelito;
    /// <summary>
    /// Set by Lanzamiento on scoring; while true the sign is held at the world origin.
    /// </summary>
    public static bool puntuacion;
    // Start is called before the first frame update
    void Start()
    {
        puntuacion = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (puntuacion)
        {
            transform.position = new Vector2(0, 0);
        }
        
    }
}
