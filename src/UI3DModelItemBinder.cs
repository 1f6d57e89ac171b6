/*
 * Binds two data-context paths onto a UI3DModelItem on the same GameObject: the value at
 * prefabNamePath goes to PrefabName, and the value at dirtyPath goes to IsDirty. The bindings are
 * created in Start and removed in OnDestroy using the same list and context.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Gravity.DataBinding;

public class UI3DModelItemBinder : MonoBehaviour
{
    private UI3DModelItem target;
    private List<IBinding> bindingList;
    private IDataContext dataContext;

    public string dirtyPath;
    public string prefabNamePath;

    void Start()
    {
        target = GetComponent<UI3DModelItem>();
        if (target == null)
        {
            Debug.LogError("Require Text Component", gameObject);
            return;
        }
        CreateBinding();
    }

    void OnDestroy()
    {
        BindingUtility.RemoveBinding(bindingList, dataContext);
    }

    private void CreateBinding()
    {
        bindingList = new List<IBinding>();
        var binding = new Binding(prefabNamePath, this, "Text");
        bindingList.Add(binding);
        binding = new Binding(dirtyPath, this, "Dirty");
        bindingList.Add(binding);

        BindingUtility.AddBinding(bindingList, transform, out dataContext);
    }

    public object Text
    {
        set { SetText(value); }
    }

    public bool Dirty
    {
        set { SetDirty(value); }
    }

    private void SetText(object value)
    {
        // The value is cast straight to string, so a bound value of any other non-null type throws
        // InvalidCastException.
        target.PrefabName = (string)value;
    }

    private void SetDirty(bool value)
    {
        target.IsDirty = value;
    }
}
