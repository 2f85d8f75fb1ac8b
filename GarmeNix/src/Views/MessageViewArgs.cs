/*
 * Event arguments that carry which kind of message view an event concerns.
 */
using System;

namespace GarmeNix.Views
{
    public class MessageViewArgs : EventArgs
    {
        public MessageViewArgs(MessageViewType type) => Type = type;

        public MessageViewType Type { get; }
    }
}
