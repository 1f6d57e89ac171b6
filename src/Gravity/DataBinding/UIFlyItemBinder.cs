/*
 * Turns one trigger from the data context into a burst of flying icons. A bound boolean event
 * calls SetTrigger, which clones the prefab Number times around this object and sends each clone
 * to a target chosen by the fly manager. Each arrival marks FlyDone and plays the target's
 * animation. A DOTween sequence then fires the optional all-complete event after the estimated
 * total flight time. Bindings are built in Start and removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

namespace Gravity.DataBinding
{
	/// <summary>
	/// UIFlyItem binder.
	/// A component bind UIFlyItem for using fly animation.
	/// </summary>
	public class UIFlyItemBinder : MonoBehaviour
	{
		public UIItemFlyManager.TargetType targetType;
		public Vector3 offset;
		public float moveSpeed = 10.0f;
		public float positionRange;
		public float holdSpan;
		public string sourcePath;
		public string numberPath;
		public string iconNamePath;
		public string targetTypePath;
		public string callbackPath;
		public string allFlyCompletePath;
        public string powerUpItemNamePath;
		public GameObject prefab;
        public ParticleSystem endFx;

        string powerUpItemName;
        public string PowerUpItemName
        {
            set { powerUpItemName = value; }
            get { return powerUpItemName; }
        }

        DG.Tweening.Tween curTween = null;
        bool flyDone;
        public bool FlyDone
        {
            // Changes are pushed back through flyDoneBinding only when the value really changes
            // and callbackPath was set, so repeated arrivals after the first one send no further
            // updates.
            set
            {
                if (flyDone == value)
                    return;

                flyDone = value;

                if(flyDoneBinding != null)
                    flyDoneBinding.UpdateSource();
            }
            get { return flyDone; }
        }
		
		public UIItemFlyManager.TargetType TargetType
		{
			set { targetType = value; }
			get { return targetType; }
		}
		int number;
		public int Number
		{
			set { number = value; }
			get { return number;}
		}
		
		string iconName;
		public string IconName
		{
			set { iconName = value; }
			get { return iconName;}		
		}

		UnityEvent<bool> triggerEvent;
		public UnityEvent<bool> TriggerEvent
		{
			// Moves the SetTrigger listener from the old event to the new one, so assigning null,
			// as OnDestroy does, detaches it.
			set
			{ 
				if (triggerEvent != null)
					triggerEvent.RemoveListener(SetTrigger);
				if (value != null)
					value.AddListener(SetTrigger);					
				triggerEvent = value;
			}
		}

		UnityEvent allFlyCompleteEvent;
		public UnityEvent AllFlyCompleteEvent
		{
			set { allFlyCompleteEvent = value; }
		}
		
		List<IBinding> bindingList;
		IDataContext dataContext;
		
		List<ViewFlyItem> flyItemList;

		Binding flyDoneBinding;

		void Start()
		{
			flyItemList = new List<ViewFlyItem>();
			
			// The bindings are built before the data context is looked up; if none is found they
			// are never added, and OnDestroy skips removal because dataContext stays null.
			CreateBinding();
			dataContext = BindingUtility.FindDataContext(transform);
			if(dataContext == null){
				Debug.LogError("Failed to find DataContext");
				return;
			}

			dataContext.AddBinding(bindingList);
		}

		void OnDestroy()
		{
            // Killing the pending sequence keeps the all-complete callback from running after this
            // object is gone.
            if((curTween != null))
            {
                curTween.Kill();
            }

			TriggerEvent = null;
			AllFlyCompleteEvent = null;

            if (dataContext != null)
            {
                dataContext.RemoveBinding(bindingList);
            }
		}

		void CreateBinding()
        {
            bindingList = new List<IBinding>();
            // The source binding is always created; every other binding is added only when its
            // path is non-empty.
            bindingList.Add(new Binding(sourcePath, this, "TriggerEvent"));
            if (string.IsNullOrEmpty(numberPath) == false)
            {
                bindingList.Add(new Binding(numberPath, this, "Number"));            
            }
            if (string.IsNullOrEmpty(iconNamePath) == false)
            {
                bindingList.Add(new Binding(iconNamePath, this, "IconName"));
            }
            if (string.IsNullOrEmpty(targetTypePath) == false)
            {
                bindingList.Add(new Binding(targetTypePath, this, "TargetType"));
            }
            if (string.IsNullOrEmpty(callbackPath) == false)
            {
                flyDoneBinding = new Binding(callbackPath, this, "FlyDone");                
                bindingList.Add(flyDoneBinding);
            }
            if (string.IsNullOrEmpty(powerUpItemNamePath) == false)
            {
                bindingList.Add(new Binding(powerUpItemNamePath, this, "PowerUpItemName"));
            }
            if (string.IsNullOrEmpty(allFlyCompletePath) == false)
            {
                bindingList.Add(new Binding(allFlyCompletePath, this, "AllFlyCompleteEvent"));
            }
        }

		void SetTrigger(bool value)
		{
			// Only a true value starts a burst, and nothing happens without a fly manager or a
			// target.
			if (value == false)
			{
				return;
			}
			
			UIItemFlyManager flyManager = UIItemFlyManager.Instance;
			if (flyManager == null)
			{
				return;
			}

            Transform target = flyManager.GetTarget(targetType, PowerUpItemName);
			if (target == null)
			{
				return;	
			}

            // Reset before launching, so the first arrival's PlayAnimation can flip it back to
            // true.
            FlyDone = false;
			int count = number;
            float totalDelay = UIItemFlyManager.Instance.maxFlyDuration;
			for (int i = 0; i < count; i++)
			{
				GameObject item = GameObject.Instantiate(prefab);

				Transform parent = flyManager.flyItemParent;
				item.transform.SetParent(parent);
				item.transform.SetAsLastSibling();
				item.transform.localScale = Vector3.one;

				UIFlyItem fly = item.GetComponent<UIFlyItem>();
				// Staggers departures: with holdSpan 0.1 the third clone (i = 2) waits 0.2
				// seconds.
				fly.delayTime = holdSpan * i;
				fly.indexOffset = i;
				
				// Each clone starts at a random point within positionRange of this object.
				item.transform.position = transform.position + Random.insideUnitSphere * positionRange;
				Vector3 start = item.transform.position;
				Vector3 end = target.position;

				float distance = (flyManager.GetTarget(targetType, PowerUpItemName).position - item.transform.position).magnitude;

				// Flight time follows distance but is capped; a distance of 500 at moveSpeed 10
				// gives 50, clamped to maxFlyDuration.
				fly.duration = Mathf.Clamp(distance / moveSpeed, 0f, UIItemFlyManager.Instance.maxFlyDuration);
				fly.StartFlyingFromUI2UI(start + offset, end + offset, () => { PlayAnimation(target, targetType); }, true);

                var particle = target.GetComponent<Animator>();
                if (particle) particle.SetTrigger("Enable");

                if (string.IsNullOrEmpty(iconNamePath) == false)
                {
                    fly.SetIcon(IconName);
                }

                // 假數值(防呆): 最後一個飛到目標經過的時間應為 holdSpan * 第幾個 + 第一個飛到目標的總時間
                totalDelay = fly.duration;
			}

            // Waits holdSpan * count plus the last clone's duration, for example 0.1 * 5 + 0.8 =
            // 1.3 seconds; with a count of zero only maxFlyDuration is waited.
            curTween = DOTween.Sequence().AppendInterval((holdSpan * count) + totalDelay).AppendCallback(() => {
                curTween = null;
                if (allFlyCompleteEvent != null)                                    
                    allFlyCompleteEvent.Invoke();                                   
            });
		}

		void PlayAnimation(Transform target, UIItemFlyManager.TargetType type)
		{
            // Runs once for each arriving clone; the audio and the Scale trigger repeat each time.
            FlyDone = true;
			UIItemFlyManager.Instance.PlayFlyDoneAudio(type);

			var anim = target.GetComponentInChildren<Animator>();
			if (anim)
			{
				anim.SetTrigger("Scale");
			}
		}

        [ContextMenu("DoFly")]
        public void DoFly()
        {
            SetTrigger(true);
        }
	}
}
