/*
 * Asset that collects StoryShelter assets in editor order and returns the stored list itself.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "StoryDataBase", menuName = "MyData/CreateStoryDataBase")]

public class StoryDataBase : ScriptableObject
{
    [SerializeField]
    private List<StoryShelter> storyLists = new List<StoryShelter>();

    public List<StoryShelter> GetStoryLists()
    {
        return storyLists;
    }
}
