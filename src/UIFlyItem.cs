using System;
using System.Collections;
using Gravity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One flying icon: it waits delayTime, moves from start to end in duration seconds (scaled game
/// time), then reports its arrival.
/// </summary>
public class UIFlyItem : MonoBehaviour
{
    public Image icon;
    public SpriteTable icons;

    public float delayTime { get; set; }

    /// <summary>
    /// The icon's place in its burst.
    /// </summary>
    public int indexOffset { get; set; }

    public float duration { get; set; }

    public void StartFlyingFromUI2UI(Vector3 start, Vector3 end, Action onArrive, bool destroyOnArrive)
    {
        transform.position = start;
        StartCoroutine(Fly(start, end, onArrive, destroyOnArrive));
    }

    public void SetIcon(string iconName)
    {
        if (icon != null)
        {
            icon.sprite = icons.GetSprite(iconName);
        }
    }

    private IEnumerator Fly(Vector3 start, Vector3 end, Action onArrive, bool destroyOnArrive)
    {
        if (delayTime > 0f)
        {
            yield return new WaitForSeconds(delayTime);
        }
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            transform.position = Vector3.Lerp(start, end, t / duration);
            yield return null;
        }
        transform.position = end;
        if (onArrive != null)
        {
            onArrive();
        }
        if (destroyOnArrive)
        {
            Destroy(gameObject);
        }
    }
}
