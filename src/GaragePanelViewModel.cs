using System.Collections.Generic;
using Gravity.ShootArrow;
using UnityEngine;

/// <summary>
/// The garage panel: unlocks skins of the current car.
/// </summary>
public class GaragePanelViewModel : MonoBehaviour
{
    private static GaragePanelViewModel instance;

    public static GaragePanelViewModel Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(GaragePanelViewModel)) as GaragePanelViewModel;
                if (!instance)
                {
                    Debug.Log("Can not find GaragePanelViewModel instance");
                }
            }
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    private void OnDisable()
    {
        instance = null;
    }

    /// <summary>
    /// Unlocks one locked skin of the current car, picked at random, by adding its index to the
    /// car's unlocked skin list ("0,2"). Nothing happens when the car is locked or has every
    /// skin.
    /// </summary>
    public void RangeUnlockSkin()
    {
        var carId = PlayerCharacter.Instance.CarModelID;
        CarShopUnlockItem unlockItem;
        if (!BagManager.Instance.InventoryMsg.CarShopUnlockItems.TryGetValue(carId, out unlockItem))
        {
            return;
        }
        var skins = new List<string>(unlockItem.Skin.Split(','));
        var locked = new List<int>();
        for (int i = 0; i < GameDataSet.Instance.GetCarShopItem(carId).prefabs.Count; i++)
        {
            if (!skins.Contains(i.ToString()))
            {
                locked.Add(i);
            }
        }
        if (locked.Count == 0)
        {
            return;
        }
        skins.Add(locked[Random.Range(0, locked.Count)].ToString());
        unlockItem.Skin = string.Join(",", skins);
    }
}
