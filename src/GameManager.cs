/*
 * Runs in edit mode too. Each frame it sets the global shader float _InEditMode (1 when not
 * playing, 0 in play), and pressing R reloads scene 0 at normal speed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[ExecuteInEditMode]
public class GameManager : MonoBehaviour
{
    [SerializeField]
    public WipeoutShaderController shaderController;

    /// <summary>
    /// Searches the scene on every access and returns null when no GameManager exists.
    /// </summary>
    public static GameManager instance
    {
        get
        {
            return FindObjectOfType<GameManager>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        Shader.SetGlobalFloat("_InEditMode", Application.isPlaying ? 0 : 1);

        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(0);
            Time.timeScale = 1;
        }
    }
}
