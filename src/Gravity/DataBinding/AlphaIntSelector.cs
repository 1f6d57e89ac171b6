/*
 * Shows or hides a set of UI Graphics according to an int delivered through a data binding on
 * path. Each Config pairs a threshold value with Graphics, and testFunction decides which configs
 * pass for the current value. Start indexes the distinct Graphics and registers the binding. Each
 * new value rebuilds one bit per Graphic and passes it to BindingUtility.SetGraphicAlpha, and
 * OnDestroy removes the binding.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Gravity.DataBinding
{
	/// <summary>
	/// UI透明度选择器
	/// </summary>
	[Binder]
	[AddComponentMenu("Gravity/DataBinding/Binder/Selector/Alpha Int Selector")]
	public class AlphaIntSelector : MonoBehaviour 
	{
		/// <summary>
		/// 路径
		/// </summary>
		public string path;
		/// <summary>
		/// 测试方法
		/// </summary>
		public TestFunction testFunction;
		/// <summary>
		/// 配置
		/// </summary>
		public Config[] configs;

		/// <summary>
		/// Maps each distinct Graphic to its bit index in state; a Graphic listed in several
		/// configs gets only one entry, so it is shown if any of its configs passes.
		/// </summary>
		Dictionary<Graphic, int> targetDictionary;
		BitArraySlim state;
		IBinding binding;
		IDataContext dataContext;

		[System.Serializable]
		public class Config
		{
			public int value;
			public Graphic[] targets;
		}

		public enum TestFunction
		{
			Never,
			Less,
			LessEqual,
			Greater,
			GreaterEqual,
			Equal,
			NotEqual,
			Always,
		}

		public int IntValue
		{
			set
			{
				state.SetAll(false);
				foreach (var config in configs)
				{
					// The config's value is the left operand. With Less, configs {1:[A]} and
					// {3:[A,B]} and a bound value of 2 turn A on and B off, since 1<2 holds and
					// 3<2 does not.
					if (TestValue(config.value, value))
					{
						foreach (var target in config.targets)
						{
							state[targetDictionary[target]] = true;
						}
					}
				}
				foreach (var pair in targetDictionary)
				{
					BindingUtility.SetGraphicAlpha(pair.Key, state[pair.Value]);
				}
			}
		}

		void Start()
		{
			var k = 0;
			targetDictionary = new Dictionary<Graphic, int>();
			foreach (var config in configs)
			{
				foreach (var target in config.targets)
				{
					if (!targetDictionary.ContainsKey(target))
					{
						targetDictionary.Add(target, k++);
					}
				}
			}
			state = new BitArraySlim(k);
			CreateBinding();
		}

		void OnDestroy()
		{
			BindingUtility.RemoveBinding(binding, dataContext);
		}

		void CreateBinding()
		{
			binding = new Binding(path, this, "IntValue");
			BindingUtility.AddBinding(binding, transform, out dataContext);
		}

		bool TestValue(int lhs, int rhs)
		{
			switch (testFunction)
			{
				case TestFunction.Never:
					return false;
				case TestFunction.Less:
					return lhs < rhs;
				case TestFunction.LessEqual:
					return lhs <= rhs;
				case TestFunction.Greater:
					return lhs > rhs;
				case TestFunction.GreaterEqual:
					return lhs >= rhs;
				case TestFunction.Equal:
					return lhs == rhs;
				case TestFunction.NotEqual:
					return lhs != rhs;
				case TestFunction.Always:
					return true;
				default:
					Debug.LogErrorFormat("Unsupported function {0}", testFunction);
					return false;
			}
		}
	}
}
