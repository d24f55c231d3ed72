/*
 * Extension helpers on ClipInfo clear an out point, decide on and record a local copy, and move
 * keywords between the clip's string array and LAL_KEYWORD_ARRAY through ArrayHelper.
 * CacheSourceClipInfo fills the Old fields that ClipInfo's Ui names read once MakeLocal is true.
 */
using Lib.Common.Time;
using Lib.LinXApi;
using MultiCameraReview.Common.Extensions;
using ObroRen;
using System.Linq;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Helper;

namespace MultiCameraReview.Common
{
    public static class ClipInfoExt
    {
        public static void ClearOut(this ClipInfo clipInfo)
        {
            clipInfo.Edit = false;
            clipInfo.EditPlItem = false;
            // Assigning null runs the TcOutTimeCode setter, which zeroes Durtion, empties the
            // separator and refreshes the storyboard.
            clipInfo.TcOutTimeCode = default(TimeCode?);
        }

        public static bool CheckMakeLocal(this ClipInfo clipInfo, string clipUmid)
        {
            // Returns true only when the UMID matches neither TempUmid nor the current ClipUmid.
            if (clipUmid != clipInfo.TempUmid && clipUmid != clipInfo.ClipUmid)
            {
                return true;
            }

            return false;
        }

        public static void CacheSourceClipInfo(this ClipInfo clipInfo)
        {
            Server tagServer = ServerManager.GetServer(clipInfo .SourceServerId);
            // If the server is not found, the id is used as text; for example, id 3 gives "3".
            string srname = tagServer == null ? ($@"{clipInfo.SourceServerId}") : tagServer.BuildServerName();
            clipInfo.OldChannelId = clipInfo.ChannelId;
            clipInfo.OldSourceServerId = clipInfo.SourceServerId;
            clipInfo.OldSourceServerName = srname;
            clipInfo.OldDesServerId = clipInfo.DesServerId;
            clipInfo.OldChannelName = clipInfo.ChannelName;
            // MakeLocal is set last, because its setter announces the Ui names, which must already
            // see the Old values.
            clipInfo.MakeLocal = true;
        }

        public static string GetKeywordString(this ClipInfo clipInfo)
        {
            // Performs the same join as ClipInfo.KeyWords but without its null check, so
            // KeywordArray must not be null.
            var nonNullItems = clipInfo.KeywordArray.Where(x => !string.IsNullOrEmpty(x));
            return  string.Join(" - ", nonNullItems);
        }

        public static void GetKeywords(this ClipInfo clipInfo, ref LAL_KEYWORD_ARRAY keywords)
        {
            ArrayHelper.GetKeywords(clipInfo.KeywordArray, ref keywords);
        }

        public static void SetKeywords(this ClipInfo clipInfo, LAL_KEYWORD_ARRAY keywords)
        {
            clipInfo.KeywordArray = ArrayHelper.SetKeywords(keywords);
        }

        public static void SetKeywords(this ClipInfo clipInfo, string[] keywords)
        {
            clipInfo.KeywordArray = ArrayHelper.SetKeywords(keywords);
        }
    }
}
