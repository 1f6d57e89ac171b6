/*
 * Hides every child of parent and then shows one picked at random. Integer Random.Range excludes
 * childCount, so any existing child can be picked.
 */
using UnityEngine;

public class HouseItem : MonoBehaviour
{
    [SerializeField]
    Transform parent;
    void Start()
    {
        var childCount = parent.childCount;
        foreach (Transform item in parent)
        {
            item.gameObject.SetActive(false);
        }
        parent.GetChild(Random.Range(0, childCount)).gameObject.SetActive(true);
    }
}
