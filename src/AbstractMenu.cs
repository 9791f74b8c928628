/*
 * Turns the vertical input axis into single Up or Down steps and Space or Return into Press, while
 * subclasses supply what each action does. Update runs all three checks every frame.
 */
using UnityEngine;

public abstract class AbstractMenu : MonoBehaviour
{
    /// <summary>
    /// Set after a step and cleared only when the axis reads exactly 0, so holding the stick moves
    /// the selection once rather than every frame. Since Down sets it first, Up cannot also fire in
    /// the same frame.
    /// </summary>
    private bool _block = false;

    void Update()
    {
        if(Input.GetAxisRaw("Vertical") < 0 && !_block)
        {
            Down();
            _block = true;
        }

        if(Input.GetAxisRaw("Vertical") > 0 && !_block)
        {
            Up();
            _block = true;
        }

        if(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
        {
            Press();
        }

        if(Input.GetAxisRaw("Vertical") == 0)
        {
            _block = false;
        }
    }

    public abstract void Up();

    public abstract void Down();

    public abstract void Press();
}
