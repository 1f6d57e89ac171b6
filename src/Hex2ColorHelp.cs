using System.Globalization;
using UnityEngine;

/// <summary>
/// Turns the colour text of the data tables into a Color: "RRGGBB" or "RRGGBBAA" in hex, with or
/// without a leading '#'; alpha is 1 when it is left out.
/// </summary>
public static class Hex2ColorHelp
{
    public static Color HexToColor(string hex)
    {
        hex = hex.TrimStart('#');
        var r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
        var g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
        var b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
        var a = hex.Length >= 8 ? byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber) : (byte)255;
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }
}
