/*
 * Declares a network object that exposes a settable integer InstanceID.
 */
namespace Gravity
{
    public interface INetworkObject
    {
        int InstanceID { get; set; }
    }
}
