/*
 * Shows the localized sprite named spriteName in this Image and swaps it again whenever the
 * language changes, resizing the Image to the sprite's native size when nativeSize is set.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
[DisallowMultipleComponent]
public class ImageLocalize : MonoBehaviour
{
    public string spriteName;
    public bool nativeSize = true;

    Image target;

    void Start()
    {
        target = GetComponent<Image>();
        Localization.Instance.LanguageChanged += OnLocalize;
        // Called once directly so the sprite is set at start, not only after the first language
        // change.
        OnLocalize();
    }

    void OnDestroy()
    {
        Localization.Instance.LanguageChanged -= OnLocalize;
    }

    void OnLocalize()
    {
        if (string.IsNullOrEmpty(spriteName))
        {
            Debug.LogWarning("SpriteName is null", gameObject);
            return;
        }
        var sprite = Localization.Instance.GetSprite(spriteName);
        // If no sprite is found for the name, the Image keeps its current sprite.
        if (sprite == null)
        {
            return;
        }
        target.sprite = sprite;
        if (nativeSize)
        {
            target.SetNativeSize();
        }
    }
}
