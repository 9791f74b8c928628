/*
 * Main menu driven by AbstractMenu input. Up and Down step through the sprites with wrap-around,
 * and Press loads the scene named at the same index in _scenes, or quits when that entry is
 * "Exit".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuBehavior : AbstractMenu
{
    [SerializeField]
    private Image _image;

    [SerializeField]
    private Sprite[] _sprites;

    /// <summary>
    /// Parallel to _sprites. It needs at least as many entries as _sprites, because Press indexes
    /// it with the sprite index.
    /// </summary>
    [SerializeField]
    private string[] _scenes;

    private int _index;

    private void Start()
    {
        _index = 0;
        UpdateMenu();
    }

    public override void Up()
    {
        if(_index > 0)
        {
            _index--;
        }
        else
        {
            // Wraps from the top to the bottom entry. With 4 sprites, Up from 0 goes to 3.
            _index = _sprites.Length - 1;
        }

        UpdateMenu();
    }

    public override void Down()
    {
        if(_index < _sprites.Length - 1)
        {
            _index++;
        }
        else
        {
            _index = 0;
        }

        UpdateMenu();
    }

    public override void Press()
    {
        // "Exit" is reserved as the quit entry rather than a scene name.
        if(_scenes[_index] == "Exit")
        {
            Application.Quit();
        }
        else
        {
            SceneManager.LoadScene(_scenes[_index]);
        }
    }

    private void UpdateMenu()
    {
        _image.sprite = _sprites[_index];
    }
}
