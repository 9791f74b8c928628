/*
 * Pause and end-of-race overlay. Escape toggles pause by swapping the time scale and the overlay
 * sprites. The script functions Win and Lose freeze time and show the success or game-over image
 * with the script's Stats text. Space or Return while paused or over goes back to scene 0. Each
 * image shows _white while the game runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InGameMenu : MonoBehaviour
{
    [SerializeField] private Image _backgroundImage;
    [SerializeField] private Image _menu;
    [SerializeField] private Image _return;
    [SerializeField] private Sprite _sprite;
    [SerializeField] private Sprite _black;
    [SerializeField] private Sprite _white;
    [SerializeField] private Sprite _gameOver;
    [SerializeField] private Sprite _success;
    [SerializeField] private Sprite _returnSprite;

    [SerializeField]
    private Text stats;

    private bool _pause;
    private bool _over;


    // Use this for initialization
    void Start ()
    {
        _backgroundImage.sprite = _white;
        _menu.sprite = _white;
        _return.sprite = _white;
        _pause = false;

        // Exposes DisplaySuccess and DisplayGameOver to the script under the names Win and Lose.
        LUAScript.instance.RegisterMethod("Win", DisplaySuccess);
        LUAScript.instance.RegisterMethod("Lose", DisplayGameOver);
    }

    public void DisplayGameOver()
    {
        Time.timeScale = 0;
        _over = true;
        _menu.sprite = _gameOver;
        _return.sprite = _returnSprite;

        // The script variable Stats is read as a string at the moment the race ends.
        stats.text = LUAScript.instance.GetVariable("Stats").String;
    }

    public void DisplaySuccess()
    {
        Time.timeScale = 0;
        _over = true;
        _menu.sprite = _success;
        _return.sprite = _returnSprite;

        stats.text = LUAScript.instance.GetVariable("Stats").String;
    }

    private bool IsSelectPressed()
    {
        return Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return);
    }

    void Update ()
    {
        // Once _over is set, Escape is ignored, so an end screen cannot be paused away.
        if(!_over && Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape flips between paused and running until the race is over. The background, menu
            // and return sprites follow the new time scale.
            Time.timeScale = Time.timeScale == 0 ? 1 : 0;
            _backgroundImage.sprite = Time.timeScale == 0 ? _black : _white;
            _menu.sprite = Time.timeScale == 0 ? _sprite : _white;
            // _pause flips on its own rather than being read from the time scale, and it decides
            // whether the return prompt shows and whether select is accepted.
            _pause = _pause ? false : true;
            _return.sprite = _pause ? _returnSprite : _white;
        }

        if(IsSelectPressed())
        {
            // Select does nothing during normal play.
            if(_pause || _over)
            {
                // Time scale is global and survives scene loads, so it is reset before leaving.
                Time.timeScale = 1;
                SceneManager.UnloadScene(1);
                SceneManager.LoadScene(0);
            }
        }
    }
}
