using System;

/// <summary>
/// Data a CanvasScanner holds for other components; nothing reads it yet.
/// </summary>
[Serializable]
public class CanvasData
{
}
