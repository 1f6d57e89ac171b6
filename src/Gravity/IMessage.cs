/*
 * Declares a message that reads itself from a Lidgren NetBuffer and writes itself to one.
 */
using Lidgren.Network;

namespace Gravity
{
    public interface IMessage
    {
        void Deserialize(NetBuffer buffer);

        void Serialize(NetBuffer buffer);
    }
}
