/*
 * Logs a notification text and then broadcasts it as an immutable NotifyMessage through
 * MessageSender, so listeners get text, message type and flags together. The log level comes from
 * the flags, and MessageSender must already hold a messenger instance, as SendToNotify calls it
 * without a check.
 */
using System;
using System.Diagnostics;
using GalaSoft.MvvmLight.Messaging;
using MultiCameraReview.Core.Core.Messenger;
using MultiCameraReview.Core.Helper;

namespace MultiCameraReview.Core.Core
{
    public  class NotifyMessage
    {
        public string NotifyText { get; private set; }
        public NotifyFlags Flags { get; private set; }
        public MessageTypes MessageType { get; private set; }
        public NotifyMessage(string notifyText, MessageTypes messageType, NotifyFlags flags =NotifyFlags.Normal)
        {
            NotifyText = notifyText;
            Flags = flags;
            MessageType = messageType;
        }
    }

    public static class StringToNotifyExtension
    {
        public static void SendToNotify(this string notifyText, MessageTypes messageType, NotifyFlags flags = NotifyFlags.Normal)
        {
            LogWriter.Write(NotifyFlagsToTraceEventType(flags),string.Format("NotificationArea-{0}::{1}",messageType,notifyText));
            // With T given, this binds to the SendMessage<T>(T) overload; its Task is not awaited,
            // so this returns before delivery.
            MultiCameraReview.Core.Core.Messenger.MessageSender.SendMessage<NotifyMessage>(new NotifyMessage(notifyText,messageType,flags));
        }

        private static TraceEventType NotifyFlagsToTraceEventType(NotifyFlags flag)
        {
            
            // Exception maps to Error and Bsod to Critical; any other unlisted flag falls back to
            // Information.
            switch (flag)
            {
                case NotifyFlags.Normal:
                    return TraceEventType.Information;
                case NotifyFlags.Error:
                    return TraceEventType.Error;
                case NotifyFlags.Critical:
                    return TraceEventType.Critical;
                case NotifyFlags.Exception:
                    return TraceEventType.Error;
                case NotifyFlags.Bsod:
                    return TraceEventType.Critical;

                default:
                    return TraceEventType.Information;
            }
        }
    }
}
