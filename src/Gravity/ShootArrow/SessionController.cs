using System;
using System.Collections.Generic;
using Lidgren.Network;
using UnityEngine;

namespace Gravity.ShootArrow
{
    /// <summary>
    /// Sits on ConnectionController's object and moves the session's traffic once a frame: it runs
    /// the requests ServerServiceWrapper queued since the last frame, in order, then hands each
    /// data message the server sent to ClientService's handlers. Status changes are left to
    /// ConnectionController, which polls the client's status.
    /// </summary>
    public class SessionController : MonoBehaviour
    {
        void Update()
        {
            ServerServiceWrapper wrapper = ClientService.Instance.ServerService as ServerServiceWrapper;
            if (wrapper != null)
            {
                Queue<Action> queue = wrapper.GetQueue();
                while (queue.Count > 0)
                {
                    queue.Dequeue()();
                }
            }

            NetClient client = NetworkCore.Instance.Client;
            if (client == null)
            {
                return;
            }
            NetIncomingMessage msg;
            while ((msg = client.ReadMessage()) != null)
            {
                if (msg.MessageType == NetIncomingMessageType.Data)
                {
                    ClientService.Instance.handlers.Dispatch(msg);
                }
            }
        }
    }
}
