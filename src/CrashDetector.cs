/*
 * Ends the run when this object touches a collider tagged Ground. It freezes player input, plays
 * the crash sound and particles, switches off the surface effector, and reloads the current scene
 * after a delay. hasCrashed makes any later ground contact do nothing until the reload.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CrashDetector : MonoBehaviour
{
    [SerializeField] private ParticleSystem crashEffect;
    [SerializeField] private float reloadInvokeTime = 1f;
    
    
    
    SurfaceEffector2D surfaceEffector;
    AudioSource crashSource;
    bool hasCrashed;
    
    // Start is called before the first frame update
    void Start()
    {
        surfaceEffector = FindObjectOfType<SurfaceEffector2D>();
        crashSource = GetComponent<AudioSource>();
    }
    
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Ground" && !hasCrashed)
        {
            reloadLevel();
        }
    }

    void reloadLevel()
    {
        Debug.Log("Crashed!");
        hasCrashed = true;
        
        FindObjectOfType<PlayerController>().DisableController();
        
        crashSource.Play();
        
        crashEffect.Play();
        
        surfaceEffector.enabled = false;
        
        // The target method is named by a string, so renaming reloadLevelScene means updating this
        // text too. The delay reloadInvokeTime is in seconds.
        Invoke("reloadLevelScene", reloadInvokeTime);
    }

    void reloadLevelScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

}
