/*
 * A plain message class whose only content is the error text, fixed once the constructor sets it.
 */
namespace MCRTimeline.Message
{
    /// <summary>
    /// エラー内容
    /// Main側に渡してメッセージを表示する
    /// </summary>
    public class TimeLineErrorMessage
    {

        public string ErrorMessage { get; private set; }

        public TimeLineErrorMessage(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }

    }
}
