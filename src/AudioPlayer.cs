/*
 * On each click of the attached button, plays one sound, or a different sound when the button is
 * not interactable.
 */
using UnityEngine;
using UnityEngine.UI;

using Gravity.ShootArrow;

public class AudioPlayer : MonoBehaviour
{
	[AudioName]
	public string audioName;
	[AudioName]
	public string disabledAudioName;

	private Button relateButton;

	/// <summary>
	/// Without a Button on the same object no listener is added, and the handler returns at once.
	/// </summary>
	public void Awake()
	{
		relateButton = GetComponent<Button> ();
		if (relateButton != null)
			relateButton.onClick.AddListener (PlayDisabledButtonAudio);
	}

	public void PlayDisabledButtonAudio()
	{
		if (relateButton == null)
			return;
		if (relateButton.IsInteractable())
			GameAudioManager.Instance.PlaySingleAudio(audioName);
		else
			GameAudioManager.Instance.PlaySingleAudio(disabledAudioName);
	}
}
