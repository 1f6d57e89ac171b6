/*
 * Plays particle effects and an optional sound chosen by a string key when an animation event
 * calls PlayEffect; the key table is built from the inspector configs in Start.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Gravity.ShootArrow;

public class AnimationEventAction : MonoBehaviour
{
	[Serializable]
	public class EffectConfig	{
		public string key;
		[AudioName]
		public string audioName;
		public ParticleSystem[] fxs;
	}

	[Header("FuncName:PlayEffect")]
	public EffectConfig[] configs;
	Dictionary<string, EffectConfig> effectDictionary;

	void Start()
	{
		effectDictionary = new Dictionary<string, EffectConfig> ();
		// Dictionary.Add throws on a repeated key, so each config key must be unique.
		foreach (var config in configs)
			effectDictionary.Add(config.key, config);
	}

	public void PlayEffect(string key)
	{
		if (effectDictionary.ContainsKey(key))
		{
			var config = effectDictionary [key];
			for (int i = 0; i < config.fxs.Length; i++) {
				ParticlePlayer.PlayFx (config.fxs [i]);
			}
			if (!string.IsNullOrEmpty(config.audioName))
				GameAudioManager.Instance.PlaySingleAudio (config.audioName);
		}
	}
}
