/*
 * Plays a train sound when this object's trigger meets a collider tagged for the start or middle
 * of a train.
 */
using UnityEngine;

public class TrainSoundController : MonoBehaviour
{
	/// <summary>トリガーに侵入</summary>
	void OnTriggerEnter(Collider other)
	{
		var length = MyPlayerProvider.Instance.transform.position.z - this.transform.position.z;
		// Goes on only when the player's z is at most 20 units below this object's z. With this
		// object at 100, a player at 85 passes, but players at 105 or 70 do not.
		if (length > 0f || Mathf.Abs(length) > 20f) return;

		if (other.gameObject.CompareTag("TrainStart"))
		{
			GameAudioManager.Instance.PlayMultipleAudio("Au_Train_01", this.gameObject, false);
		}
		if (other.gameObject.CompareTag("TraoinMiddle"))
		{
			GameAudioManager.Instance.PlayMultipleAudio("Au_Train_02", this.gameObject, false);
		}
	}
}
