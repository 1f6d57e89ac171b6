/*
 * Registers and unregisters named data sources with the shared BindingManager singleton, ignoring
 * null sources and doing nothing when no manager instance exists.
 */
using Gravity.DataBinding;

public class BindUtility
{
    public static void AddSource(object source, string name)
    {
        if (source == null)
        {
            return;
        }  
        // find exists
        var manager = BindingManager.Instance;
        if (manager != null)
        {
            // A name that is already registered keeps its first source, and the new source is
            // dropped.
            if (manager.GetSource(name) != null)
            {
                return;
            }
            manager.AddSource(source, name);
        }           
	}

    public static void RemoveSource(object source)
    {
        if (source == null)
        {
            return;
        }
        var manager = BindingManager.Instance;
        if (manager != null)
        {
            manager.RemoveSource(source);
        }           
	}
}
