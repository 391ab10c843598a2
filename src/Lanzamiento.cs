/*
 * Lets the player drag to aim and launch a ball, drawing a predicted path while the mouse is held.
 * Release sets the velocity, counts the launch and starts a five-second timer that removes the
 * ball unless it has scored. The static flags tell Inicio to spawn the next ball and tell Botones,
 * Cartel and the star scripts when a goal is reached.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.UI;

public class Lanzamiento : MonoBehaviour
{
    /// <summary>
    /// Gates input: cleared on release and set again by Inicio when a new ball appears, so each
    /// ball is launched once.
    /// </summary>
    public static bool Lanzar;
    public static bool PuedeDestruirse;
    public static bool Destruida;
    public static int ContadorLanzamientos;
    public static bool Fin;
    public float power = 5f;
    LineRenderer lr;
    Rigidbody2D rb;
    Vector2 startDragPos;

    // Start is called before the first frame update
    void Start()
    {
        Fin = false;
        lr = GetComponent<LineRenderer>();
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && Lanzar == true)
        {
            startDragPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        if (Input.GetMouseButton(0) && Lanzar == true)
        {
            lr.enabled = true;
            // Velocity follows the drag direction, scaled by power: dragging 2 units right with
            // power 5 gives (10, 0).
            Vector2 launchVelocity = ((Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) - startDragPos) * power;
            Vector2[] trajectory = Plot(rb, transform.position, launchVelocity, 500);
            lr.positionCount = trajectory.Length;
            Vector3[] positions = new Vector3[trajectory.Length];
            for (int i = 0; i < trajectory.Length; i++)
            {
                positions[i] = trajectory[i];
            }
            lr.SetPositions(positions);
        }
        else
        {
            lr.enabled = false;
        }
        if (Input.GetMouseButtonUp(0)&& Lanzar == true)
        {
            
            rb.velocity = ((Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) - startDragPos) * power;
            Lanzar = false;
            ContadorLanzamientos++;
            StartCoroutine("lanzamiento");
        }        
    }
    public Vector2[] Plot(Rigidbody2D rigidbody, Vector2 pos, Vector2 velocity, int steps)
    {
        Vector2[] results = new Vector2[steps];

        // With fixedDeltaTime 0.02 and 8 velocity iterations, timestep is 0.0025, so 500 steps
        // cover 1.25 seconds. Gravity is multiplied by timestep squared because it is added to the
        // per-step displacement, not to a velocity.
        float timestep = Time.fixedDeltaTime / Physics2D.velocityIterations;
        Vector2 gravityAccel = Physics2D.gravity * rigidbody.gravityScale * timestep * timestep;
        float drag = 1f - timestep * rigidbody.drag;
        Vector2 moveStep = velocity * timestep;

        for (int i = 0; i < steps; ++i)
        {
            moveStep += gravityAccel;
            moveStep *= drag;
            pos += moveStep;
            results[i] = pos;
        }

        return results;
    }
    IEnumerator lanzamiento()
    {
        yield return new WaitForSeconds(5f);
        // Scoring clears PuedeDestruirse, so a ball that reached the goal stays.
        if (PuedeDestruirse)
        {
            Destroy(gameObject);
            Destruida = true;
        }
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Anotacion")
        {
            PuedeDestruirse = false;
            Fin = true;
            Cartel.puntuacion = true;
            Botones.Destruir = true;
            
        }
        if (collision.gameObject.tag == "Muerte")
        {
            Destroy(gameObject);
            Destruida = true;
        }
        
    }
}
