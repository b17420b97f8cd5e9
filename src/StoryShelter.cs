/*
 * Defines a named story asset made of Story lines. Each line holds a speaker, up to three lines of
 * editor text, a sprite and a function name, and the asset also stores one function name for the
 * end of the story.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "StoryShelter", menuName = "MyData/CreateStory")]

public class StoryShelter : ScriptableObject
{
    [SerializeField]
    private string storyName;
    [SerializeField]
    [Tooltip("Storyの最後に呼び出される関数")]
    private string endFunction;

    /// <summary>
    /// Public and writable, unlike the other fields, which are read only through getters.
    /// </summary>
    public List<Story> storyList = new List<Story>();

    public string GetStoryName()
    {
        return storyName;
    }

    public string GetEndFunction()
    {
        return endFunction;
    }
}

[System.Serializable]
public class Story
{
    [SerializeField]
    private string character;
    [SerializeField]
    [TextArea(1, 3)]
    private string text;
    [SerializeField]
    private Sprite sprite;
    [SerializeField]
    private string function;

    public string GetText()
    {
        return text;
    }

    public string GetCharacter()
    {
        return character;
    }

    public Sprite GetSprite()
    {
        return sprite;
    }

    public string GetFunction()
    {
        return function;
    }
}
