/*
 * Lists the sources an exception can be reported from, each tagged with an ExpceptionHandlerResult
 * attribute that carries the message text for that source.
 */
using MultiCameraReview.Common;

namespace MultiCameraReview.Core.Core
{
    /// <summary>
    /// Members take 0 through 6 in declared order, so AppDomain is the default value.
    /// </summary>
    public enum ExceptionType
    {
        /// <summary>
        /// Each attribute holds the text reported for that source; only AppDomain is described as
        /// ending the process.
        /// </summary>
        [ExpceptionHandlerResult("App crashed, the process will terminate.")]
        AppDomain,
        [ExpceptionHandlerResult("Caused from Task, can be ignored, but user case may be wrong.")]
        Task,
        [ExpceptionHandlerResult("Caused from Dispatcher, can be ignored, but user case may be wrong.")]
        Dispatcher,
        [ExpceptionHandlerResult("Caused from Normal, can be ignored, but user case may be wrong.")]
        Normal,
        [ExpceptionHandlerResult("Caused from FisrtChange, can be ignored, but user case may be wrong.")]
        FirstChance,
        /// <summary>
        /// Critical's text is the only one that reports the current operation as failed instead of
        /// ignorable.
        /// </summary>
        [ExpceptionHandlerResult("Caused from Critical, the current operation failed.")]
        Critical,
        [ExpceptionHandlerResult("Caused from Handle, can be ignored, but user case may be wrong.")]
        Handle,
    }
}
