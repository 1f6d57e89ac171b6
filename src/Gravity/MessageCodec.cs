using Lidgren.Network;

namespace Gravity
{
    /// <summary>
    /// The codec the request proxies pass each finished message through before sending it. It
    /// leaves the message as written.
    /// </summary>
    public class MessageCodec
    {
        /// <summary>
        /// The client the messages go out on; nothing is read from it.
        /// </summary>
        public MessageCodec(NetClient client)
        {
        }

        public void EncodeMessage(NetOutgoingMessage msg)
        {
        }
    }
}
