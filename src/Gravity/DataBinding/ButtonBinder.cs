/*
 * Runs a bound ICommand when a Button is clicked, or pressed if pressInput is set, and keeps the
 * button's interactable flag in step with the command. Start registers the binding on path and
 * hooks the handler. Update polls CanExecute each frame, and OnDestroy unhooks the handler from
 * the same event and removes the binding.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Gravity.DataBinding
{
    /// <summary>
    /// Button按钮绑定器
    /// </summary>
    [Binder]
    [RequireComponent(typeof(Button))]
    [AddComponentMenu("Gravity/DataBinding/Binder/UI/Button Binder")]
    public class ButtonBinder : MonoBehaviour
    {
        /// <summary>
        /// 路径
        /// </summary>
        public string path;

        /// <summary>
        /// When true, the Button is cast to CustomButton and its onPress event is used instead of
        /// onClick.
        /// </summary>
        public bool pressInput;

        Button button;
        Binding binding;
        IDataContext dataContext;

        [SerializeField]
        private ButtonInteractableEvent interactableEvent = new ButtonInteractableEvent();

        ICommand command;

        public ICommand Command
        {
            set
            {
                command = value;
            }
        }

        void Start()
        {
            button = this.GetComponent<Button>();

            if (button == null)
            {
                Debug.LogError("Require Button Component", gameObject);
                return;
            }
            CreateBinding();
            if (pressInput)
            {
                (button as CustomButton).onPress.AddListener(OnButtonClick);
            }
            else
            {
                button.onClick.AddListener(OnButtonClick);
            }
        }

        void OnDestroy()
        {
            if (button != null)
            {
                // Matches the event chosen in Start, because removing from the other event would
                // leave the listener attached.
                if (pressInput)
                {
                    (button as CustomButton).onPress.RemoveListener(OnButtonClick);
                }
                else
                {
                    button.onClick.RemoveListener(OnButtonClick);
                }
            }
            BindingUtility.RemoveBinding(binding, dataContext);
        }

        void Update()
        {
            if (binding.IsBound && command != null)
            {
                var oldVal = button.interactable;
                var newVal = command.CanExecute();
                // interactable and interactableEvent change only when CanExecute flips, not on
                // every frame.
                if (oldVal != newVal)
                {
                    button.interactable = newVal;
                    interactableEvent.Invoke();
                }
            }
        }


        void OnButtonClick()
        {
            // CanExecute is checked again here, so a click that comes before Update has disabled
            // the button still runs nothing.
            if (binding.IsBound && command != null && command.CanExecute())
            {
                command.Execute();
            }
        }

        void CreateBinding()
        {
            binding = new Binding(path, this, "Command");
            binding.Flags = Binding.ControlFlags.ResetTargetValue;
            BindingUtility.AddBinding(binding, transform, out dataContext);
        }

        [Serializable]
        public class ButtonInteractableEvent : UnityEvent
        {
        }
    }
}
