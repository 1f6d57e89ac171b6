/*
 * Shows a data-bound value in a UI Text, formatted with the current localization culture, and can
 * also bind the Text colour. Start builds the bindings, finds the nearest data context from this
 * transform and registers the bindings there. It also subscribes to language changes so the same
 * value is formatted again in the new culture. OnDestroy undoes both the registration and the
 * subscription.
 */
using System.Collections.Generic;
using Gravity.DataBinding;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class CultureTextBinder : MonoBehaviour
{
    public string textSourcePath;
    public string textFormatString;
    public string colorSourcePath;

    Text target;
    Binding textBinding;
    List<IBinding> bindingList;
    IDataContext dataContext;

    /// <summary>
    /// Write-only target of the text binding, which reaches it through the property name "Text";
    /// every pushed value goes straight to SetText.
    /// </summary>
    public object Text
    {
        set
        {
            SetText(value);
        }
    }

    void Start()
    {
        CreateBinding();

        // Runs after CreateBinding so the list handed to the context is already filled; when no
        // context is found the bindings are built but never registered.
        dataContext = BindingUtility.FindDataContext(this.transform);
        if (dataContext == null)
        {
            Debug.LogError("Failed to find DataContext", gameObject);
        }
        else
        {
            dataContext.AddBinding(bindingList);
        }

        Localization.Instance.LanguageChanged += OnLocalize;
    }

    void OnDestroy()
    {
        if (dataContext != null)
        {
            dataContext.RemoveBinding(bindingList);
        }

        Localization.Instance.LanguageChanged -= OnLocalize;
    }

    void CreateBinding()
    {
        target = GetComponent<Text>();

        bindingList = new List<IBinding>();

        textBinding = new Binding(textSourcePath, this, "Text");
        bindingList.Add(textBinding);

        // The colour binding is added only when a source path is set, so the list holds one or two
        // bindings.
        if (!string.IsNullOrEmpty(colorSourcePath))
        {
            var colorBinding = new Binding(colorSourcePath, target, "color");
            bindingList.Add(colorBinding);
        }
    }

    void SetText(object value)
    {
        // With no format string, null clears the text and any other value goes through "{0}", so
        // numbers and dates still follow the current culture.
        if (string.IsNullOrEmpty(textFormatString))
        {
            if (value == null)
            {
                target.text = null;
            }
            else
            {
                target.text = string.Format(Localization.Instance.CurrentCulture, "{0}", value);
            }
        }
        else
        {
            target.text = string.Format(Localization.Instance.CurrentCulture, textFormatString, value);
        }
    }

    /// <summary>
    /// Pushes the current source value through the binding again, so SetText reformats it for the
    /// new culture; unbound bindings are skipped.
    /// </summary>
    void OnLocalize()
    {
        if (!textBinding.IsBound)
            return;
        textBinding.UpdateTarget();
    }
}
