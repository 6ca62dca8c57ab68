using UnityEngine;
using UnityEngine.SceneManagement;

public class Finish : MonoBehaviour
{
    [SerializeField] private ParticleSystem finishEffect;
    [SerializeField] private float finishInvokeTime = 1f;
    AudioSource finishSource;

    int currentSceneIndex;
    int totalScenesCount;

    // Start is called before the first frame update
    void Start()
    {
        levelIndexSet();
        finishSource = GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // The trigger fires on every entry, so a second touch before loading schedules another
        // load.
        if (other.tag == "Player")
        {
            levelFinisher();
        }
    }

    void levelFinisher()
    {
        Debug.Log("Level Finished!");
        finishSource.Play();
        finishEffect.Play();
        
        // The delay lets the sound and particles play before the scene unloads; the name string
        // must match finishIndexUpdater.
        Invoke("finishIndexUpdater", finishInvokeTime);
    }

    void finishIndexUpdater()
    {
        // Build indices run 0 to count-1, so with 3 scenes, finishing index 2 gives 3 and wraps to
        // the first scene.
        int nextSceneIndex = currentSceneIndex + 1;
        if (nextSceneIndex == totalScenesCount)
        {
            SceneManager.LoadScene(0);
        }
        else
        {
            SceneManager.LoadScene(nextSceneIndex);
        }
    }

    void levelIndexSet()
    {
        totalScenesCount = SceneManager.sceneCountInBuildSettings;
        currentSceneIndex = SceneManager.GetActiveScene().buildIndex;
        Debug.Log(totalScenesCount.ToString() + " " + currentSceneIndex.ToString());
    }
}
