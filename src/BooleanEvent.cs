/*
 * Declares a serializable Unity event that carries one bool argument.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class BooleanEvent : UnityEvent<bool>
{
}
