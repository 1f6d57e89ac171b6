/*
 * Connects a HorizontalScrollSnap on the same object to data bindings. Start subscribes to the
 * snap's page events and creates up to two bindings from the configured paths, one to CurrentPage
 * and one to ChangePage. It then registers them with the nearest data context found from this
 * transform, and OnDestroy removes both listeners and bindings. When a page change ends,
 * UpdateSource is called on the CurrentPage binding, while writes to ChangePage move the snap to
 * that page.
 */
using Gravity.DataBinding;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI.Extensions;

public class HorizontalScrollSnapBinder : MonoBehaviour
{
    public string sourcePath;
    public string changeSourcePath;

    public int CurrentPage
    {
        get
        {
            return scrollSnap.CurrentPage;
        }
        set
        {
        }
    }

    /// <summary>
    /// The getter reads the live page, and the setter sets both StartingScreen and the current
    /// screen to the value.
    /// </summary>
    public int ChangePage
    {
        get
        {
            return scrollSnap.CurrentPage;
        }
        set
        {
            scrollSnap.StartingScreen = value;
            scrollSnap.GoToScreen(value);
        }
    }

    private HorizontalScrollSnap scrollSnap;

    private Binding binding;
    private Binding changeBinding;
    private IDataContext dataContext;

    private void Start()
    {
        scrollSnap = GetComponent<HorizontalScrollSnap>();

        scrollSnap.OnSelectionChangeEndEvent.AddListener(new UnityAction<int>(OnSelectionPageChangeEnd));
        scrollSnap.OnSelectionPageChangedEvent.AddListener(new UnityAction<int>(OnSelectionPageChanged));

        if (!string.IsNullOrEmpty(sourcePath))
        {
            binding = new Binding(sourcePath, this, "CurrentPage");
        }

        if (!string.IsNullOrEmpty(changeSourcePath))
        {
            changeBinding = new Binding(changeSourcePath, this, "ChangePage");

        }

        // If no context is found, the error is logged and the listeners stay attached but no
        // binding is registered.
        dataContext = BindingUtility.FindDataContext(transform);
        if (dataContext == null)
        {
            Debug.LogError("Failed to find DataContext", gameObject);
            return;
        }

        dataContext.AddBinding(binding);
        dataContext.AddBinding(changeBinding);
    }

    private void OnDestroy()
    {
        if (scrollSnap != null)
        {
            // A new delegate for the same instance and method compares equal, so this removes the
            // listener added in Start.
            scrollSnap.OnSelectionChangeEndEvent.RemoveListener(new UnityAction<int>(OnSelectionPageChangeEnd));
            scrollSnap.OnSelectionPageChangedEvent.RemoveListener(new UnityAction<int>(OnSelectionPageChanged));
        }

        // This stays null when Start found no context, so there is nothing to unregister.
        if (dataContext != null)
        {
            dataContext.RemoveBinding(binding);
            dataContext.RemoveBinding(changeBinding);
        }
    }

    private void OnSelectionPageChangeEnd(int current)
    {
        // This is null when sourcePath was empty.
        if (binding == null)
        {
            return;
        }
        binding.UpdateSource();
    }

    private void OnSelectionPageChanged(int current)
    {
    }
}
