/*
 * Closes growing (still-recording) clips on Replay-mode storyboards. For each clip it sets an out
 * point, calls LinXManager's LalStopClipCreation, then blocks the thread while polling a static
 * cache for the outcome. CloseClips clears the cache, which is keyed by clip GUID, then
 * InvokeCloseClips runs InvokeClopStoryBoardClip and CloseClip on each storyboard. CloseClip adds
 * a Start entry and waits for it to leave that state, which in this code happens through
 * UpdateStopClipState, and otherwise marks it Failed on timeout. Failed entries caused by
 * ClipInfoError are reported and their clips deleted. When a deletion fails, the whole pass is
 * repeated with the TcIn reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Lib.Common.Time;
using Lib.LinXApi;
using MultiCameraReview.Common.Extensions;
using MultiCameraReview.Common.Message;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Core.Messenger;
using MultiCameraReview.Core.Extentions;
using MultiCameraReview.Core.Helper;

// ReSharper disable once CheckNamespace
namespace MultiCameraReview.Common
{
    /// <summary>
    /// 在Storyboard下关闭分编的_要不要用来处理SmartReplay的问题
    /// </summary>
    public static class StoryBoadCloseGrowingClipProxy
    {
        #region 字段

        /// <summary>
        /// LAL回调时间单元;
        /// </summary>
        private const int WaiteLalCallBackTimeCount = 10;

        /// <summary>
        /// 等待LAL回调次数
        /// </summary>
        private const int WaiteLalCallBackTimePer = 300;

        /// <summary>
        /// 缓存分编关闭信息
        /// </summary>
        private static readonly Dictionary<string, StopStateEntity> StopGrowingClipCache;

        #endregion

        #region 构造函数

        static StoryBoadCloseGrowingClipProxy()
        {
            // The dictionary is created once per process, and every static method below shares it.
            StopGrowingClipCache = new Dictionary<string, StopStateEntity>();
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 释放关闭的分编信息
        /// </summary>
        /// <param name="guid"></param>
        private static void RemoveStopEntityfromCache(string guid)
        {
            // Missing keys are ignored, so removal with an unknown key does nothing.
            if (StopGrowingClipCache.ContainsKey(guid))
            {
                StopGrowingClipCache.Remove(guid);
            }
        }

        /// <summary>
        /// Only one clip per storyboard is closed per call: the first successfully created clip
        /// that is neither Edit nor IsExternal. When closeClipInfo is given, candidates are further
        /// limited to clips with the same GUID.
        /// </summary>
        private static void InvokeClopStoryBoardClip(StoryBoard cureentStoryBorad, TimeCode stopTime, TimeCodeRefrenceTypes useTcIn, ClipInfo closeClipInfo = null, TimeCode? liveTime = null)
        {
            List<ClipInfo> clipinfos;
            if (closeClipInfo == null)
            {
                clipinfos = cureentStoryBorad.GetClipList().FindAll(o => o.CreatedSuccess);
            }
            else
            {
                clipinfos = cureentStoryBorad.GetClipList().FindAll(o => o.CreatedSuccess && o.ClipGuid == closeClipInfo.ClipGuid);
            }
            // A storyboard whose clips all failed creation is only logged and skipped.
            if (!clipinfos.Any())
            {
                LogWriter.Write(System.Diagnostics.TraceEventType.Information, "StoryBoadCloseGrowingClipProxy::Playlist {0} has no CreatedSuccessed clip", cureentStoryBorad.PlstName);
                return;
            }
            var clipInfo = clipinfos.FirstOrDefault(o => o.Edit == false && o.IsExternal == false);

            if (clipInfo != null)
            {
                if (clipInfo.CreatedSuccess && clipInfo.Edit)
                {
                    LogWriter.Write(System.Diagnostics.TraceEventType.Information,
                        "StoryBoadCloseGrowingClipProxy::ClipInfo:{1}, CreatedSuccess and Edit true.", clipInfo.LSMID);
                    return;
                }
                var tcIn = clipInfo.TcInTimeCode;
                // An out point at or before TcIn cannot be used. It defaults to TcIn + 2 frames,
                // the smallest value that CheckMarkOutValid accepts.
                if (stopTime <= tcIn)
                {
                    stopTime = tcIn.AddFrames(2);
                    if (liveTime != null)
                    {
                        var liveTc = (TimeCode)liveTime;
                        // A known live time after TcIn replaces the default, capped at TcIn plus
                        // the buffer span. If the live time is further from TcIn than the buffer,
                        // the out point becomes TcIn + buffer fields; otherwise it is the live
                        // time itself.
                        if (liveTc > tcIn)
                        {
                            var delta = liveTc.SubtractTimeCode(tcIn);
                            var bufferTime = new TimeCodeSpan(1, 0, 0, 0, tcIn.Parity, tcIn.FrameRate);
                            stopTime = delta > bufferTime ? tcIn.AddFields(bufferTime.TotalFields) : liveTc;
                        }
                    }
                }
                else
                    if (useTcIn == TimeCodeRefrenceTypes.TcIn)
                    {
                        // When the caller asked for the TcIn reference (the retry path in
                        // InvokeCloseClips), even a stop time after TcIn is replaced by TcIn + 2
                        // frames.
                        LogWriter.Write(System.Diagnostics.TraceEventType.Information,
                        "StoryBoadCloseGrowingClipProxy::Close Clip Error, Try Delete it faild , use tcout=tcIn +2 frs. clipLSMID:{0} clipGuid:{1}",
                        clipInfo.LSMID, clipInfo.ClipGuid);
                        stopTime = clipInfo.TcInTimeCode.AddFrames(2);
                    }
                // CloseClip reads this out point back from clipInfo, so it must be set before the
                // call.
                clipInfo.TcOutTimeCode = stopTime;
                CloseClip(clipInfo, cureentStoryBorad.StoryBoardGuid);
            }
            else
            {
                LogWriter.Write(System.Diagnostics.TraceEventType.Information,
                    "StoryBoadCloseGrowingClipProxy::StoryBoard:{0} all clips is Edit", cureentStoryBorad.PlstName);
            }
        }

        /// <summary>
        /// 检测分编的TCOUT是否有效
        /// </summary>
        /// <param name="timeCodeIn"></param>
        /// <param name="timeCodeOut"></param>
        /// <returns></returns>
        private static bool CheckMarkOutValid(TimeCode timeCodeIn, TimeCode timeCodeOut)
        {
            // Valid only when the out point is strictly later than TcIn + 1 frame: TcIn + 2 frames
            // passes, while TcIn + 1 frame fails.
            if (timeCodeOut > timeCodeIn.AddFrames(1))
            {
                return true;
            }
            return false;
        }

        #endregion

        #region 方法

        /// <summary>
        /// 关闭当前storyboard处于invokeing状态的录制中分编
        /// </summary>
        /// <param name="clipInfo"></param>
        private static void CloseClip(ClipInfo clipInfo, string storyBoardGuid)
        {
            LogWriter.Write(System.Diagnostics.TraceEventType.Information, "StoryBoadCloseGrowingClipProxy::Close Growing Clip:{0}, CreatedSuccess:{1} Edit:{2}"
                , clipInfo.LSMID, clipInfo.CreatedSuccess, clipInfo.Edit);
            #region 端点端分编状态缓存操作

            // A GUID that is already cached keeps its existing entry and state. If that entry is
            // already Failed, the wait loop below exits at once.
            if (!StopGrowingClipCache.ContainsKey(clipInfo.ClipGuid))
            {
                // The entry records UMID, LSMID, storyboard GUID and server name; InvokeCloseClips
                // later uses these for notices and for DeleteClip.
                StopGrowingClipCache.Add(clipInfo.ClipGuid, new StopStateEntity(clipInfo.ClipUmid, clipInfo.LSMID, StopStates.Start, storyBoardGuid, ServerManager.GetServerName(clipInfo.SourceServerId)));
            }
            #endregion

            var tcOut = clipInfo.TcOutTimeCode;

            if (tcOut != null)
            {
                if (CheckMarkOutValid(clipInfo.TcInTimeCode, tcOut.Value))
                {
                    clipInfo.TcOutTimeCode = tcOut.Value;
                    // clipInfo is passed by ref, so the lookups below use whatever ClipGuid it
                    // holds after the call.
                    LinXManager.Instance.LalStopClipCreation(ref clipInfo);
                    int count = 0;
                    // WaiteLalCallBackTimePer (300) is the iteration limit and
                    // WaiteLalCallBackTimeCount (10) the sleep in milliseconds. The loop therefore
                    // blocks the calling thread for up to about 3 seconds, until another caller
                    // moves the entry out of Start.
                    while (StopGrowingClipCache[clipInfo.ClipGuid].State == StopStates.Start && count++ < WaiteLalCallBackTimePer)
                    {
                        LogWriter.Write(System.Diagnostics.TraceEventType.Information, "StoryBoadCloseGrowingClipProxy::Close Growing Clip:{0}, Wait LAL CallBack ({1} ms)...", clipInfo.LSMID, count * WaiteLalCallBackTimeCount);
                        System.Threading.Thread.Sleep(WaiteLalCallBackTimeCount);
                    }
                    LogWriter.Write(System.Diagnostics.TraceEventType.Information, "StoryBoadCloseGrowingClipProxy::Close Growing Clip:{0}, LAL CallBack received.", clipInfo.LSMID);
                    // An entry still in Start after polling is treated as a timeout. Marking it
                    // Failed with ClipInfoError makes InvokeCloseClips report it and try to delete
                    // the clip.
                    if (StopGrowingClipCache[clipInfo.ClipGuid].State == StopStates.Start)
                    {
                        LogWriter.Write(System.Diagnostics.TraceEventType.Information, "StoryBoadCloseGrowingClipProxy::Close Growing Clip:{0} failed or LAL CallBack time out", clipInfo.LSMID);
                        UpdateStopClipState(clipInfo.ClipGuid, StopStates.Failed, StopFailedSources.ClipInfoError, "Wait server time out");
                    }
                }
                else
                {
                    #region 端点端分编状态缓存操作

                    var localization = LanguageResourceManager.Instance.DurationError;
                    UpdateStopClipState(clipInfo.ClipGuid, StopStates.Failed, StopFailedSources.ClipInfoError, localization);
                    // An out point rejected by CheckMarkOutValid is cleared back to null on the
                    // clip after the entry is marked Failed.
                    clipInfo.TcOutTimeCode = null;                   
                    LogWriter.Write(System.Diagnostics.TraceEventType.Error,
                        "StoryBoadCloseGrowingClipProxy::Close Growing Clip:The growing Clip can't be closed: TcIn > TcOut");
                    #endregion
                }
            }
            else
            {
                #region 缓存状态

                // A clip reaching here with no out point is marked Failed with a localized
                // message, falling back to the English text if the resource is missing.
                var localization = LanguageResourceManager.Instance.LocalizationResource("Resource.StoryBoard.Exception.GrowingClip.ParamError",
                    "Clip not stop: OUT point is wrong");
                UpdateStopClipState(clipInfo.ClipGuid, StopStates.Failed, StopFailedSources.ClipInfoError, localization);
                LogWriter.Write(System.Diagnostics.TraceEventType.Error, "StoryBoadCloseGrowingClipProxy::Close Growing Clip:The growing Clip can't be closed: No out point");
                #endregion
            }
        }

        /// <summary>
        /// 发送关闭失败消息，给整个App
        /// </summary>
        /// <param name="clipGuid"></param>
        public static void SendStopClipErrorMessage(string clipGuid)
        {
            // Only GUIDs closed since the last CloseClips call are known. Unknown GUIDs send
            // nothing; known ones send an Information status-bar message built from the clip's
            // LSMID.
            if (StopGrowingClipCache.ContainsKey(clipGuid))
            {
                string toastMsg = string.Format(LanguageResourceManager.Instance.StopGrowingClipTemplate , StopGrowingClipCache[clipGuid].ClipLSMID);
                toastMsg.SendToNotify(MessageTypes.Information, NotifyFlags.ShowStatusBarMsg);
            }
        }

        /// <summary>
        /// 重置LSMID在工程中的记录
        /// </summary>
        /// <param name="clipGuid"></param>
        public static void ResetClipInfo(string clipGuid)
        {
            // Acts only on GUIDs in the cache, then clears the out point of the stored clip if the
            // clip still exists.
            if (StopGrowingClipCache.ContainsKey(clipGuid))
            {
                var clip = StoryBoardDataBase.GetClipByGuid(clipGuid);
                if (clip != null)
                {
                    clip.ClearOut();
                }
            }
        }

        /// <summary>
        /// Close all GrowingClips on Current StoryBoad
        /// </summary>
        public static void CloseClips(TimeCode stopTime, StopSource stopSource, TimeCode? liveTime = null, TimeCodeRefrenceTypes useTcInTime = TimeCodeRefrenceTypes.StopTc)
        {
            LogWriter.Write(System.Diagnostics.TraceEventType.Information, "StoryBoadCloseGrowingClipProxy::Close Clips.TimeCode:{0}, StopSource:{1}, TimeCodeRefrenceTypes:{2}",
                     stopTime, stopSource, useTcInTime.ToString());
            // The cache is cleared at the start of each pass, so results from an earlier pass
            // cannot affect this one. Entries from this pass stay available to
            // SendStopClipErrorMessage, ResetClipInfo and UpdateStopClipState until the next call.
            StopGrowingClipCache.Clear();//每次关闭清空缓存
            // Only storyboards in Replay mode are considered.
            var storyBoardList = StoryBoardDataBase.GetStoryBoardByMode(ModeType.Replay);
            InvokeCloseClips(stopTime, stopSource, useTcInTime, storyBoardList, liveTime);

            //清除当前播放器的Mark
            if (SessionManager.Instance.GetCurrentMode().HasFlag(ModeType.Replay))
            {
                // When the current mode includes the Replay flag, a MarkMessage with a default
                // timecode and PositionType.None is sent after all closes.
                MessageSender.SendMessage<MarkMessage>(default(TimeCode), PositionType.None);
            }
        }

        private static void InvokeCloseClips(TimeCode stopTime, StopSource stopSource, TimeCodeRefrenceTypes useTcInTime, List<StoryBoard> storyBoadrs, TimeCode? liveTime = null, ClipInfo clipInfo = null)
        {
            //关闭所有StoryBorad中录制中的GrowingClip;
            if (storyBoadrs.Any())
            {
                storyBoadrs.ForEach(p =>
                {
                    // Each storyboard gets one close attempt; CloseClip waits synchronously, so
                    // storyboards are processed one after another.
                    InvokeClopStoryBoardClip(p, stopTime, useTcInTime, clipInfo, liveTime);
                },
                p => true);

                // Where is lazy, so each query below reads the cache as it is at that moment,
                // including changes made by the loop.
                var closeErrors = StopGrowingClipCache.Where(p => p.Value.State == StopStates.Failed);
                if (closeErrors.Any())
                {
                    closeErrors = StopGrowingClipCache.Where(p => p.Value.State == StopStates.Failed && p.Value.FireSource == StopFailedSources.ClipInfoError);
                    // ToArray takes a snapshot so that the removals and the recursive call below
                    // can modify the dictionary without breaking this enumeration.
                    var keyValueList = closeErrors as KeyValuePair<string, StopStateEntity>[] ?? closeErrors.ToArray();
                    if (keyValueList.Any())
                    {
                        foreach (var item in keyValueList)
                        {
                            var notice = string.Format(LanguageResourceManager.Instance.StopGrowingClipErrorTemplate+"\r\n",item.Value.ClipLSMID
                                , item.Value.ServerName);
                            // Outside the LALGrowClipTime source, the entry is removed from the
                            // cache before the notice is sent. The removal key is ClipUMID, and
                            // RemoveStopEntityfromCache does nothing for a key it doesn't hold.
                            if (stopSource != StopSource.LALGrowClipTime)
                            {
                                RemoveStopEntityfromCache(item.Value.ClipUMID);
                            }
                            notice.SendToNotify(MessageTypes.Error, NotifyFlags.ShowStatusBarMsg);
                            // DeleteClip receives the storyboard GUID and the cache key, which is
                            // the clip GUID.
                            if (StoryBoardDataBase.DeleteClip(item.Value.StoryBoardGuid, item.Key))
                            {
                                LogWriter.Write(System.Diagnostics.TraceEventType.Information, "StoryBoadCloseGrowingClipProxy::Close Clips {0}.{1} has been deleted.", item.Value.StoryBoardGuid, item.Value.ClipLSMID);
                            }
                            else
                            {
                                // The retry runs once, with the TcIn reference, on the shared cache
                                // while the outer loop holds its array copy taken before the call.
                                if (useTcInTime != TimeCodeRefrenceTypes.TcIn)
                                {
                                    RemoveStopEntityfromCache(item.Key);
                                    // The entry is removed first, so the retried CloseClip adds a
                                    // fresh Start entry, and the clip's out point is forced to
                                    // TcIn + 2 frames. Each item whose delete fails triggers its
                                    // own retry, as long as this pass did not already use TcIn.
                                    InvokeCloseClips(stopTime, stopSource, TimeCodeRefrenceTypes.TcIn, storyBoadrs, liveTime, clipInfo);
                                }
                                LogWriter.Write(System.Diagnostics.TraceEventType.Information, "StoryBoadCloseGrowingClipProxy::Close Clips {0}.{1} aborted: On air or errors", item.Value.StoryBoardGuid, item.Value.ClipLSMID);
                            }
                        }
                    }
                    // For the LALGrowClipTime source, every Failed entry left in the cache,
                    // whatever its FireSource, goes into one combined warning message and is
                    // removed from the cache.
                    if (stopSource == StopSource.LALGrowClipTime)
                    {
                        closeErrors = StopGrowingClipCache.Where(p => p.Value.State == StopStates.Failed);
                        var errLsits = closeErrors as IList<KeyValuePair<string, StopStateEntity>> ?? closeErrors.ToList();
                        if (errLsits.Any())
                        {
                            //发送警告消息
                            StringBuilder sendMsg = new StringBuilder();
                            foreach (var item in errLsits)
                            {
                                sendMsg.AppendFormat(LanguageResourceManager.Instance.StopGrowingClipTemplate + "\r\n",item.Value.ClipLSMID
                                    , item.Value.ServerName);
                                RemoveStopEntityfromCache(item.Value.ClipUMID);
                            }
                            // One SendToWarningMessage carries all lines, each ending in "\r\n".
                            MessageSender.SendMessage<SendToWarningMessage>(sendMsg);
                        }
                    }
                }
                else
                {
                    // No entry reached Failed, so every closed clip was confirmed or is still
                    // pending.
                    LogWriter.Write(System.Diagnostics.TraceEventType.Information, "StoryBoadCloseGrowingClipProxy::Close Clips : All storyboard in Smart Replay have been closed.");
                }
            }
            else
            {
                LogWriter.Write(System.Diagnostics.TraceEventType.Information, "StoryBoadCloseGrowingClipProxy::No storyboard to close.");
            }
        }

        /// <summary>
        /// 更新关闭操作记录
        /// </summary>
        /// <param name="clipguid"></param>
        /// <param name="state"></param>
        /// <param name="stopFailedSource"></param>
        public static void UpdateStopClipState(string clipguid, StopStates state, StopFailedSources stopFailedSource , string reson)
        {
            // Updates for GUIDs not closed in the current pass are silently dropped.
            if (StopGrowingClipCache.ContainsKey(clipguid))
            {
                StopGrowingClipCache[clipguid].UpDateState(state, stopFailedSource, reson);
            }
        }

        #endregion

        #region 枚举

        /// <summary>
        /// Selects how InvokeClopStoryBoardClip picks the out point. StopTc uses the given stop
        /// time when it is after TcIn; TcIn always uses TcIn + 2 frames.
        /// </summary>
        public enum TimeCodeRefrenceTypes
        {
            /// <summary>
            /// 使用TCIN做参考;
            ///</summary>
            TcIn = 0,

            /// <summary>
            /// 使用STOPTC做参考;
            /// </summary>
            StopTc = 1
        }

        #endregion
    }
}
