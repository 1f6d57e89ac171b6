/*
 * Instance that can be activated, deactivated, and exposes its GameObject.
 */
using CommonComponent;
using UnityEngine;

public interface IRecyclableInstance
{
    void ActiveInstance();

    void DeActiveInstance();

    GameObject GameObject { get; }
}
