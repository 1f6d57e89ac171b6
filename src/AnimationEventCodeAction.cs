/*
 * Lets an animation event call a named method on another object through a message.
 */
using UnityEngine;

public class AnimationEventCodeAction : MonoBehaviour
{
    public GameObject codeObject;
    public void AnimationCodeFunction(string key)
    {
        codeObject.SendMessage(key);
    }
}
