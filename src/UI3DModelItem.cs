using UnityEngine;

/// <summary>
/// Shows a 3D prefab inside the UI (the garage car preview): the prefab at PrefabName, a path
/// under Resources, is placed as this object's child, and set again when it is marked dirty.
/// </summary>
public class UI3DModelItem : MonoBehaviour
{
    private string prefabName;
    private GameObject model;

    public string PrefabName
    {
        set
        {
            if (prefabName == value)
            {
                return;
            }
            prefabName = value;
            Reload();
        }
    }

    public bool IsDirty
    {
        set
        {
            if (value)
            {
                Reload();
            }
        }
    }

    private void Reload()
    {
        if (model != null)
        {
            Destroy(model);
            model = null;
        }
        if (string.IsNullOrEmpty(prefabName))
        {
            return;
        }
        var prefab = Resources.Load<GameObject>(prefabName);
        if (prefab == null)
        {
            Debug.LogError("Can not load model " + prefabName);
            return;
        }
        model = Instantiate(prefab);
        model.transform.SetParent(transform, false);
    }
}
