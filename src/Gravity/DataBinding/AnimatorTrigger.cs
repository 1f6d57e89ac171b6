using System;

namespace Gravity.DataBinding
{
    /// <summary>
    /// A bindable stand-in for an Animator trigger: the view model calls SetTrigger or ResetTrigger
    /// and the binders listening on the view side play or stop their effect.
    /// </summary>
    public class AnimatorTrigger
    {
        public event Action SetEvent;

        public event Action ResetEvent;

        public void SetTrigger()
        {
            var handler = SetEvent;
            if (handler != null)
            {
                handler();
            }
        }

        public void ResetTrigger()
        {
            var handler = ResetEvent;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
