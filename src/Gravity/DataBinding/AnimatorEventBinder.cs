using UnityEngine;
using System.Collections.Generic;

namespace Gravity.DataBinding
{
	/// <summary>
	/// 动画事件绑定器
	/// </summary>
	[Binder]
	[RequireComponent(typeof(Animator))]
	[AddComponentMenu("Gravity/DataBinding/Binder/Component/AnimatorEvent Binder")]
	public class AnimatorEventBinder : MonoBehaviour 
	{
		/// <summary>
		/// 动画名称
		/// </summary>
		public string name;
		/// <summary>
		/// 时间点
		/// </summary>
		public float time;
		/// <summary>
		/// 路径
		/// </summary>
		public string commandPath;

		Animator animator;

		Binding binding;
		IDataContext dataContext;
		Dictionary<string,AnimationClip> clipsDic;
		ICommand command;
		public ICommand Command{
			set{
				command = value;
			}
		}
		void Start () 
		{
			animator = this.GetComponent<Animator>();
			if(animator == null)
			{
				Debug.LogError("Require Animator Component",gameObject);
				return;
			}
			initData();
			foreach (var clip in animator.runtimeAnimatorController.animationClips)
			{
				// If clips share a name, the last one wins.
				clipsDic[clip.name] = clip;
			}
			CreateBinding();
		}
		void initData()
		{
			clipsDic = new Dictionary<string, AnimationClip>();
		}
		void CreateBinding()
		{
			CreateBindingData();
			BindingUtility.AddBinding(binding, this.transform, out dataContext);
		}
		void CreateBindingData()
		{

			// name must match a clip in the controller, otherwise the dictionary lookup throws.
			AnimationClip clip = clipsDic[name];
			AnimationEvent evt = new AnimationEvent();
			// The event is kept 0.1s inside both ends of the clip. For a 2s clip, time 0 becomes
			// 0.1 and time 5 becomes 1.9.
			evt.time =  Mathf.Clamp(time,0.1f,clip.length - 0.1f);
			// Unity calls this method by name, so the string must match the handler below. The
			// event goes on the shared clip asset, once for every binder that puts it at this time.
			evt.functionName = "OnClipEventHandle";
			if (!System.Array.Exists(clip.events, e => e.functionName == evt.functionName && e.time == evt.time))
			{
				clip.AddEvent(evt);
			}
			binding = new Binding(commandPath,this,"Command");
			binding.Flags = Binding.ControlFlags.ResetTargetValue;
		}
		public void OnClipEventHandle(string name)
		{
			// The command runs only while bound and while it reports it can execute.
			if (binding.IsBound && command != null && command.CanExecute())
			{
				command.Execute();
			}
		}
		void OnDestroy () 
		{
			BindingUtility.RemoveBinding(binding, dataContext);
		}
	}
} 
