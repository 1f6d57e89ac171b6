using Lidgren.Network;

namespace Gravity
{
    /// <summary>
    /// The codec the request proxies pass each finished message through before sending it.
    /// Nothing in the code tells what it encodes (no key, no decoder, no reader that expects an
    /// encoded payload), so this is its plainest working form: the message is sent as written.
    /// </summary>
    public class MessageCodec
    {
        /// <summary>
        /// The client the messages go out on; this form needs nothing from it.
        /// </summary>
        public MessageCodec(NetClient client)
        {
        }

        public void EncodeMessage(NetOutgoingMessage msg)
        {
        }
    }
}
