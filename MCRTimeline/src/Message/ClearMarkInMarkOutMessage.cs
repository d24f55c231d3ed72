/*
 * A payload-free MVVM Light message; receivers act on its type alone.
 */
using GalaSoft.MvvmLight.Messaging;

namespace MCRTimeline.Message
{
    /// <summary>
    /// クリアマークインマークアウトメッセージ
    /// </summary>
    public class ClearMarkInMarkOutMessage : MessageBase
    {
        public ClearMarkInMarkOutMessage()
        {

        }
    }
}
