/*
 * Message pairing a ComOperateType with an optional untyped parameter that defaults to null; both
 * are fixed once the message is constructed.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MultiCameraReview.Common.Message
{
    public class ComwrapperMessage
    {
        public ComwrapperMessage(ComOperateType operateType, object param = null)
        {
            OperateType = operateType;
            Param = param;
        }

        public ComOperateType OperateType { get; private set; }

        public object Param { get; private set; }
    }
}
