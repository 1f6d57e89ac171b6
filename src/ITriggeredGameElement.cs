/*
 * Element with a trigger object that is notified when triggered.
 */
using UnityEngine;

public interface ITriggeredGameElement
{
    GameObject Trigger { get; }

    GameObject GameObject { get; }
    
    void OnTriggered();
}
