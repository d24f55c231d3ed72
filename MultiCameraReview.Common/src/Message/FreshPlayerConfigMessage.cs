/*
 * Empty messenger message; receivers respond to its type, since it carries no data.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    public class FreshPlayerConfigMessage : MessageBase
    {
    }
}
