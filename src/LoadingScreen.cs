/*
 * Loads scene 1 asynchronously at start and fills the bar image from the operation's progress each
 * frame until the load is done.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour {

    [SerializeField]
    private Image _bar;

    private AsyncOperation _aSync;

    IEnumerator LoadLevelWithBar()
    {
        _aSync = SceneManager.LoadSceneAsync(1);

        while (!_aSync.isDone)
        {
            // fillAmount and progress share the 0 to 1 range, so the value is used as is.
            _bar.fillAmount = _aSync.progress;
            yield return new WaitForEndOfFrame();
        }
    }

    void Start ()
    {
        StartCoroutine(LoadLevelWithBar());
	}
}
