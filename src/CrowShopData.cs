/*
 * Asset that groups CrowShop entries in editor order and returns the stored list itself rather
 * than a copy.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "CrowShopData",menuName = "MyData/CrowShopData")]
public class CrowShopData : ScriptableObject
{
    [SerializeField]
    private List<CrowShop> shopLists = new List<CrowShop>();

    public List<CrowShop> GetShopLists()
    {
        return shopLists;
    }
}
