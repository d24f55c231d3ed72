/*
 * Message naming a page and a wrapper type. Both values are fixed at construction and have no
 * defaults.
 */
using MultiCameraReview.Core.MediaToolKit;

namespace MultiCameraReview.Common.Message
{
    public class SelectPageMessage
    {
        public SelectPageMessage(PageType pageIdentifier,WrapperType currentWrapperType)
        {
            PageIdentifier = pageIdentifier;
            CurrentWrapperType = currentWrapperType;
        }

        public PageType PageIdentifier { get; private set; }
        public WrapperType CurrentWrapperType { get; private set; }
    }
}
