using System;

namespace Lib.Dictionary
{
    /// <summary>
    /// 语言扩展类异常
    /// </summary>
    [Serializable]
    public class LanguageException : Exception
    {
        /// <summary>
        /// 实例化
        /// </summary>
        /// <param name="message">消息</param>
        /// <param name="ex">异常</param>
        public LanguageException(string message, Exception ex) : base(message, ex)
        {
            // The message and inner exception go to the base Exception and are also kept
            // in these properties.
            ExMessage = message;
            Ex = ex;
        }

        /// <summary>
        /// ex
        /// </summary>
        public Exception Ex { get; private set; }

        /// <summary>
        /// ex
        /// </summary>
        public string ExMessage { get; private set; }
    }
}
