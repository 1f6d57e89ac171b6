using System.Collections.Generic;
using Lidgren.Network;

namespace Gravity
{
    /// <summary>
    /// The table from message number to the handler that reads that message. Each number is bound
    /// to one handler; registering it again replaces the handler.
    /// </summary>
    public class NetworkMessageHandlers
    {
        private readonly Dictionary<ushort, NetworkMessageDelegate> handlers = new Dictionary<ushort, NetworkMessageDelegate>();

        public void RegisterHandler(ushort msgType, NetworkMessageDelegate handler)
        {
            handlers[msgType] = handler;
        }

        /// <summary>
        /// Reads the leading ushort message number and passes the message, with nothing else read,
        /// to the handler registered for it. Returns false, having read only the number, when none
        /// is.
        /// </summary>
        public bool Dispatch(NetIncomingMessage msg)
        {
            NetworkMessageDelegate handler;
            if (!handlers.TryGetValue(msg.ReadUInt16(), out handler))
            {
                return false;
            }
            handler(msg);
            return true;
        }
    }
}
