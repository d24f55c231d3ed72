/*
 * Keeps a process-wide list of server ids that currently have a message box open, so a caller can
 * test a server id before showing a box for it. All three methods share one SyncList, keyed only
 * by server id. The ModeTopOfMessageBox kind is never recorded and never reported as open.
 */
using System.Collections.Generic;
using Lib.Base;

namespace MultiCameraReview.Common.Extensions
{
    /// <summary>
    /// Message Box Container
    /// </summary>
    public static class MessageBoxContainer
    {
        private static readonly SyncList<uint> OpendMessageBoxGuid = new SyncList<uint>();

        /// <summary>
        /// Check Message Box Is Opened
        /// </summary> 
        /// <returns></returns>
        public static bool CheckMessageBoxIsOpened(MessageBoxGuids messageGuid,uint serverid)
        {
            if (messageGuid == MessageBoxGuids.ModeTopOfMessageBox)
                return false;

            // Apart from the check above, the box kind is ignored, so every other kind for the
            // same server shares a single entry.
            return OpendMessageBoxGuid.Contains(serverid);
        }

        /// <summary>
        ///Add to opened
        /// </summary> 
        public static void OpenMessageBox(MessageBoxGuids messageGuid, uint serverid)
        {
            if (messageGuid == MessageBoxGuids.ModeTopOfMessageBox)
                return ;

            OpendMessageBoxGuid.Add(serverid);
        }

        /// <summary>
        /// 关闭MessageBox
        /// </summary> 
        /// <returns></returns>
        public static void CloseMessageBox(MessageBoxGuids messageGuid, uint serverid)
        {
            if (messageGuid == MessageBoxGuids.ModeTopOfMessageBox)
                return ;

            if (OpendMessageBoxGuid.Contains(serverid))
                OpendMessageBoxGuid.Remove(serverid);
        }
    }
}
