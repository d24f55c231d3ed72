using System.Threading;

namespace MultiCameraReview.Common
{
    public class ParserBase : IParser
    {
        protected CancellationTokenSource CancellationToken { get; private set; }

        public ParserBase()
        {
            CancellationToken = new CancellationTokenSource();
        }

        /// <summary>
        /// Overrides must call the base so the token source still gets cancelled.
        /// </summary>
        public virtual void UnLoad()
        {
            CancellationToken.Cancel();
        }
    }
}
