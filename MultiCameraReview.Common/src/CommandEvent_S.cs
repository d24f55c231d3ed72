using ObroRen;

namespace MultiCameraReview.Common
{
    /// <summary>
    /// A command or database event of the library; only the part that matches emEvent is filled.
    /// </summary>
    public struct CommandEvent_S
    {
        public LAL_EVENT emEvent;
        public LAL_DATABASE_EVENT_INFO stdbEventInfo;
        public LAL_COMMAND_EVENT_INFO stcmdEventInfo;
    }//COMMAND_EVENT_S
}
