/*
 * Attribute that carries a text note for a serialized field, as Randomizer uses on its randomType
 * setting.
 */
using UnityEngine;

public class CommentAttribute : PropertyAttribute
{
    public string comment;

    public CommentAttribute(string comment)
    {
        this.comment = comment;
    }
}
