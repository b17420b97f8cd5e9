/*
 * Looks up a Shelter in the assigned database by exact name, and Start logs the hp of the entry
 * named Easy.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShelterManager : MonoBehaviour
{
    [SerializeField]
    private ShelterDataBase shelterData;

    private Dictionary<Shelter, int> numOfShelter = new Dictionary<Shelter, int>();

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log(GetShelter("Easy").GetHp());
    }

    public Shelter GetShelter(string searchName)
    {
        // List.Find returns the first match, or null when no name matches.
        return shelterData.GetShelterLists().Find(shelterName => shelterName.GetShelterName() == searchName);
    }
}
