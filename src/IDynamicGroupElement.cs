/*
 * Element of a dynamic group that can be told to kill itself.
 */
using UnityEngine;

public interface IDynamicGroupElement
{
    void Kill();
}
