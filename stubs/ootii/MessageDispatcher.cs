// Stand-in for the ootii Dispatcher's MessageDispatcher, written from the game's use: listeners (the game's
// MessageHandler) by message type, and messages (the game's IMessage) delivered to them at once for a delay of
// 0, at the next update for a negative delay, or after that many seconds of game time, as ootii does.
using System.Collections.Generic;
using UnityEngine;

namespace com.ootii.Messages
{
    public static class MessageDispatcher
    {
        // Handlers by message type, then by filter (a recipient's name; "" for everyone, as the game listens).
        private static readonly Dictionary<string, Dictionary<string, MessageHandler>> Handlers =
            new Dictionary<string, Dictionary<string, MessageHandler>>();
        private static readonly List<(IMessage message, float due)> Queued = new List<(IMessage, float)>();
        private static readonly List<(string type, string filter, MessageHandler handler)> PendingRemoves =
            new List<(string, string, MessageHandler)>();
        private static Stub _stub;

        public static void AddListenerImmediate(string rMessageType, MessageHandler rHandler)
        {
            EnsureStub();
            if (!Handlers.TryGetValue(rMessageType, out Dictionary<string, MessageHandler> byFilter))
            {
                byFilter = new Dictionary<string, MessageHandler>();
                Handlers[rMessageType] = byFilter;
            }
            byFilter.TryGetValue("", out MessageHandler handler);
            byFilter[""] = handler + rHandler;
        }

        public static void RemoveListenerImmediate(string rMessageType, MessageHandler rHandler)
        {
            Remove(rMessageType, "", rHandler);
        }

        /// <summary>Removes a listener now, or (not immediate) at the next update.</summary>
        public static void RemoveListener(string rMessageType, string rFilter, MessageHandler rHandler, bool rImmediate)
        {
            if (rImmediate)
            {
                Remove(rMessageType, rFilter ?? "", rHandler);
            }
            else
            {
                EnsureStub();
                PendingRemoves.Add((rMessageType, rFilter ?? "", rHandler));
            }
        }

        public static void SendMessage(string rType, float rDelay = 0f)
        {
            Send(new Message {Type = rType, Delay = rDelay});
        }

        public static void SendMessage(object rSender, string rType, object rData, float rDelay = 0f)
        {
            Send(new Message {Sender = rSender, Type = rType, Data = rData, Delay = rDelay});
        }

        /// <summary>Forgets every listener.</summary>
        public static void ClearListeners()
        {
            Handlers.Clear();
            PendingRemoves.Clear();
        }

        /// <summary>Drops the messages still waiting for their delay.</summary>
        public static void ClearMessages()
        {
            Queued.Clear();
        }

        private static void Remove(string type, string filter, MessageHandler handler)
        {
            if (type != null && Handlers.TryGetValue(type, out Dictionary<string, MessageHandler> byFilter) &&
                byFilter.TryGetValue(filter, out MessageHandler current))
            {
                current -= handler;
                if (current == null)
                {
                    byFilter.Remove(filter);
                }
                else
                {
                    byFilter[filter] = current;
                }
            }
        }

        private static void Send(IMessage message)
        {
            if (message.Delay == 0f)
            {
                Deliver(message);
                return;
            }
            EnsureStub();
            Queued.Add((message, message.Delay > 0f ? Time.time + message.Delay : float.NegativeInfinity));
        }

        /// <summary>Calls the listeners of the message's type and filter; the listeners are those at the moment
        /// of sending, so a handler that adds or removes one does not change this delivery.</summary>
        private static void Deliver(IMessage message)
        {
            message.IsSent = true;
            message.FrameIndex = Time.frameCount;
            string filter = message.Recipient as string ?? "";
            if (message.Type != null && Handlers.TryGetValue(message.Type, out Dictionary<string, MessageHandler> byFilter) &&
                byFilter.TryGetValue(filter, out MessageHandler handler))
            {
                handler(message);
            }
            message.Release();
        }

        /// <summary>The dispatcher's hidden updater: made on first use, kept across scene loads, made again if it
        /// is destroyed. Its going (the engine's run ended) takes the listeners and waiting messages with it.</summary>
        private static void EnsureStub()
        {
            if (_stub == null)
            {
                var go = new GameObject("MessageDispatcherStub");
                Object.DontDestroyOnLoad(go);
                _stub = go.AddComponent<Stub>();
            }
        }

        private static void Update()
        {
            foreach ((string type, string filter, MessageHandler handler) in PendingRemoves.ToArray())
            {
                Remove(type, filter, handler);
            }
            PendingRemoves.Clear();
            foreach ((IMessage message, float due) entry in Queued.ToArray())
            {
                if (entry.due <= Time.time && Queued.Remove(entry))
                {
                    entry.message.Delay = 0f;
                    Deliver(entry.message);
                }
                else if (Queued.Contains(entry))
                {
                    entry.message.Delay = entry.due - Time.time;
                }
            }
        }

        private sealed class Stub : MonoBehaviour
        {
            private void Update()
            {
                if (_stub == this)
                {
                    MessageDispatcher.Update();
                }
            }

            private void OnDestroy()
            {
                if (_stub == this)
                {
                    _stub = null;
                    Handlers.Clear();
                    Queued.Clear();
                    PendingRemoves.Clear();
                }
            }
        }

        /// <summary>The messages the dispatcher sends.</summary>
        private sealed class Message : IMessage
        {
            private static int _lastId;

            public Message()
            {
                ID = ++_lastId;
                Recipient = "";
            }

            public string Type { get; set; }

            public object Sender { get; set; }

            public object Recipient { get; set; }

            public float Delay { get; set; }

            public int ID { get; set; }

            public object Data { get; set; }

            public bool IsSent { get; set; }

            public bool IsHandled { get; set; }

            public int FrameIndex { get; set; }

            public void Clear()
            {
                Type = "";
                Sender = null;
                Recipient = "";
                Delay = 0f;
                Data = null;
                IsSent = false;
                IsHandled = false;
                FrameIndex = 0;
            }

            public void Release()
            {
                Clear();
            }
        }
    }
}
