/*
 * Difficulty picker shown at start. It freezes time, steps through sprites with Up and Down,
 * wrapping at both ends, and on Press passes Easy, Medium or Hard to DifficultyManager, restores
 * time and removes itself and its image.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiffSelector : AbstractMenu
{
    [SerializeField]
    private Image _image;

    [SerializeField]
    private Sprite[] _sprites;

    private int _index;

    private void Start()
    {
        _index = 0;
        UpdateMenu();

        // Time scale 0 holds the game still until Press sets it back to 1.
        Time.timeScale = 0.0f;
    }

    public override void Up()
    {
        if(_index > 0)
        {
            _index--;
        }
        else
        {
            // Wraps from the first entry to the last. With 3 sprites, Up from index 0 goes to 2.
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
        Debug.Log("Press");

        DifficultyManager manager = DifficultyManager.instance;


        // Only indices 0 to 2 map to a difficulty. A higher index selects nothing but still
        // resumes time below.
        switch (_index)
        {
            case 0:
                manager.Select(Difficulty.EASY);
                break;
            case 1:
                manager.Select(Difficulty.MEDIUM);
                break;
            case 2:
                manager.Select(Difficulty.HARD);
                break;
        }

        Time.timeScale = 1.0f;

        // Destroying the component stops its Update, so input no longer reaches the picker.
        // Destroying _image removes the Image component that showed it.
        Destroy(this);
        Destroy(_image);
    }

    private void UpdateMenu()
    {
        _image.sprite = _sprites[_index];
    }
}
