/*
 * Small game-element contracts: recycling into a container, jump-over checks, and stopping
 * movement.
 */
using CommonComponent;
using UnityEngine;

public interface IInstanceContainer
{
    void Recycle(GameObject instance);
}

public interface IJumpOverElement
{
    bool CanJumpOver { get; }
}

public interface IMoveGameElement
{
    void StopMove();

    bool IgoreKillEvent { set; }
}
