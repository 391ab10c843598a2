using UnityEngine;
using UnityEngine.UI;

public class Canvas : MonoBehaviour
{
    public Text txtLanzamientos;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame so the label follows the static counter without any event.
        txtLanzamientos.text = "Lanzamientos: " + Lanzamiento.ContadorLanzamientos.ToString();
    }
}
