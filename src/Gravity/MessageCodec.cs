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
        private readonly NetClient client;

        public MessageCodec(NetClient client)
        {
            this.client = client;
        }

        public void EncodeMessage(NetOutgoingMessage msg)
        {
        }
    }
}
