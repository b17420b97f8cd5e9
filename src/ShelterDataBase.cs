/*
 * Asset holding the list of Shelter assets that ShelterManager searches by name; the stored list
 * is returned as is.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ShelterDataBase", menuName = "MyData/CreateShelterDataBase")]
public class ShelterDataBase : ScriptableObject
{
    [SerializeField]
    private List<Shelter> shelterLists = new List<Shelter>();

    public List<Shelter> GetShelterLists()
    {
        return shelterLists;
    }
}
