/*
 * Handles reaching the end of a level. When a collider tagged Player enters this trigger, it plays
 * the sound and particles once. After finishInvokeTime seconds it loads the next scene by build
 * index, going back to scene 0 after the last one. The scene count and the current index are read
 * in Start, so the load uses the values from when this scene began.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Finish : MonoBehaviour
{
    [SerializeField] private ParticleSystem finishEffect;
    [SerializeField] private float finishInvokeTime = 1f;
    AudioSource finishSource;

    int currentSceneIndex;
    int totalScenesCount;
    bool hasFinished;

    // Start is called before the first frame update
    void Start()
    {
        levelIndexSet();
        finishSource = GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // hasFinished makes a second touch before loading a no-op, so the finish runs once.
        if (other.tag == "Player" && !hasFinished)
        {
            levelFinisher();
        }
    }

    void levelFinisher()
    {
        Debug.Log("Level Finished!");
        hasFinished = true;
        finishSource.Play();
        finishEffect.Play();
        
        Invoke("finishIndexUpdater", finishInvokeTime);
    }

    void finishIndexUpdater()
    {
        int nextSceneIndex = currentSceneIndex + 1;
        // With three scenes in the build and the player on index 2, the next index is 3, which
        // equals the count, so scene 0 loads.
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
