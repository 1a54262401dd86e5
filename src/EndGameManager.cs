using UnityEngine;

public class EndGameManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Called from outside this class, it reloads GameScene after one second.
    /// </summary>
    public void myStart()
    {
        StartCoroutine(restart());
    }

    private System.Collections.IEnumerator restart()
    {
        yield return new WaitForSeconds(1f);
        // The scene name must match a scene in the build.
        UnityEngine.SceneManagement.SceneManager.LoadScene("GameScene");
    }
}
