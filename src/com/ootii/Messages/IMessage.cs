using System;
using UnityEngine;

namespace com.ootii.Messages
{
    /// <summary>
    /// Basic interface for all messages
    /// </summary>
    public interface IMessage
    {
        /// <summary>
        /// Message type that acts as a key
        /// </summary>
        string Type { get; set; }

        /// <summary>
        /// Who sent the message
        /// </summary>
        object Sender { get; set; }

        /// <summary>
        /// Who is receiving the message
        /// </summary>
        object Recipient { get; set; }

        /// <summary>
        /// Time to wait before removing a message
        /// </summary>
        float Delay { get; set; }

        /// <summary>
        /// Unique message ID that's sequential
        /// </summary>
        int ID { get; set; }

        /// <summary>
        /// Additional information to be passed with the message
        /// </summary>
        object Data { get; set; }

        /// <summary>
        /// Flags if the message was sent already
        /// </summary>
        bool IsSent { get; set; }

        /// <summary>
        /// Flags if the message was handled by a some object
        /// </summary>
        bool IsHandled { get; set; }

        /// <summary>
        /// Records the frame index the message is received
        /// </summary>
        int FrameIndex { get; set; }

        /// <summary>
        /// Clears the message for reuse
        /// </summary>
        void Clear();

        /// <summary>
        /// Releases the message
        /// </summary>
        void Release();
    }
}
