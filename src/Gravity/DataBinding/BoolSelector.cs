/*
 * Activates one of two GameObject groups according to a bool delivered through a data binding on
 * path. Start gives each distinct object a bit index and registers the binding. Each new value
 * rebuilds the bits and uses BindingUtility to set every indexed object active or inactive.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Gravity.DataBinding
{
	/// <summary>
	/// bool选择器
	/// </summary>
	[Binder]
	[AddComponentMenu("Gravity/DataBinding/Binder/Selector/Bool Selector")]
	public class BoolSelector : MonoBehaviour 
	{
		/// <summary>
		/// 路径
		/// </summary>
		public string path;
		/// <summary>
		/// 反转选择
		/// </summary>
		public bool inverse;
		/// <summary>
		/// 激活物体
		/// </summary>
		public GameObject[] targets;
		/// <summary>
		/// 反转选择的物体
		/// </summary>
		public GameObject[] inverseTargets;

		Dictionary<GameObject, int> targetDictionary;
		BitArraySlim state;
		IBinding binding;
		IDataContext dataContext;

        public bool IsEnabled
        {
            set
            {
                // With inverse set, true shows inverseTargets and false shows targets.
                bool val = inverse ? !value : value;
                state.SetAll(false);
                if (val)
                {
                    foreach (var target in targets)
                    {
                        state[targetDictionary[target]] = true;
                    }
                }
                else
                {
                    foreach (var target in inverseTargets)
                    {
                        state[targetDictionary[target]] = true;
                    }
                }

                // Every indexed object is written each time, so the group that is not chosen is
                // switched off. An object in both lists stays active either way.
                foreach (var pair in targetDictionary)
                {
                    BindingUtility.SetGameObjectActive(pair.Key, state[pair.Value]);
                }
            }
        }

        void Start()
		{
			var k = 0;
			targetDictionary = new Dictionary<GameObject, int>();
			foreach (var target in targets)
			{
				if (!targetDictionary.ContainsKey(target))
				{
					targetDictionary.Add(target, k++);
				}
			}
			foreach (var target in inverseTargets)
			{
				if (!targetDictionary.ContainsKey(target))
				{
					targetDictionary.Add(target, k++);
				}
			}
			// Built before CreateBinding so the map and the bits exist whenever IsEnabled is set.
			state = new BitArraySlim(k);
			CreateBinding();
		}

		void OnDestroy()
		{
			BindingUtility.RemoveBinding(binding, dataContext);
		}

		void CreateBinding()
		{
			binding = new Binding(path, this, "IsEnabled");
			BindingUtility.AddBinding(binding, transform, out dataContext);
		}
	}
}
