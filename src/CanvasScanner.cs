/*
 * Holds a CanvasData reference together with a section's width and height.
 */
using UnityEngine;

public class CanvasScanner : MonoBehaviour
{
	public CanvasData data;
	public float     sectionWidth;
	public float     sectionHeight;
}
