/*
 * Declares a data context holding a settable Source object and a list of bindings. Add and remove
 * overloads take either one binding or a sequence of bindings, and IsBound reports the bound
 * state.
 */
using System.Collections.Generic;

namespace Gravity.DataBinding
{
    public interface IDataContext
    {
        object Source { get; set; }

        bool IsBound { get; }

        List<IBinding> BindingList { get; }

        void AddBinding(IBinding binding);

        void AddBinding(IEnumerable<IBinding> bindings);

        void RemoveBinding(IBinding binding);

        void RemoveBinding(IEnumerable<IBinding> bindings);
    }
}
