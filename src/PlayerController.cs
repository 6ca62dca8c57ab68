/*
 * Reads keyboard input each frame to tilt the player's Rigidbody2D and to set the speed of the
 * first SurfaceEffector2D found, which carries the player along the track. Snow particles play
 * only while the player touches colliders tagged Ground. DisableController turns off all input
 * handling for good, and CrashDetector calls it on a crash.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [SerializeField] private float baseSpeed = 20f;
    [SerializeField] private float slowSpeed = 10f;
    [SerializeField] private float boostSpeed = 40f;
    [SerializeField] private float playerTorque = 600f;
    [SerializeField] private ParticleSystem snowParticle;
    

    private Rigidbody2D rb;

    private SurfaceEffector2D surfaceEffector;

    private bool playerCanMove = true;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        surfaceEffector = FindObjectOfType<SurfaceEffector2D>();
    }

    void Update()
    {
        if (playerCanMove)
        {
            // Order matters here: playerBoost sets either boost or base speed every frame, and
            // playerSlowdown may then overwrite it. So holding W and S together gives slowSpeed.
            playerRotation();
            playerBoost();
            playerSlowdown();
        }
    }
    
    public void DisableController()
    {
        playerCanMove = false;
    }

    void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            snowParticle.Stop();
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            snowParticle.Play();
        }
    }

    void playerSlowdown()
    {
        if (Input.GetKey(KeyCode.S)|| Input.GetKey(KeyCode.DownArrow))
        {
            surfaceEffector.speed = slowSpeed;
        }
    }

    void playerBoost()
    {
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
        {
            surfaceEffector.speed = boostSpeed;
        }
        else
        {
            surfaceEffector.speed = baseSpeed;
        }
    }

    void playerRotation()
    {
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            // The torque is scaled by frame time, so at 60 fps each frame adds about 10 (600 ×
            // 0.0167). Positive torque spins counterclockwise, and the D branch negates it to spin
            // the other way.
            rb.AddTorque(playerTorque * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            rb.AddTorque(-playerTorque * Time.deltaTime);
        }
    }
    
}
