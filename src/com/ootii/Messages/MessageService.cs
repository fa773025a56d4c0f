using System;
using UnityEngine;

namespace com.ootii.Messages
{
    /// <summary>
    /// Delegate to be called when a message is sent
    /// </summary>
    /// <param name="rMessage"></param>
    public delegate void MessageHandler(IMessage rMessage);
}
