using UnityEngine;

public class Rotacion : MonoBehaviour
{
    public int girarx;
    public int girary;
    public int girarz;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Values are degrees added every frame, so spin speed depends on frame rate.
        transform.Rotate(girarx, girary, girarz);
    }
}
