/*
 * Holds the storyboard session as a singleton that is saved to and restored from an XML
 * configuration file. Refresh turns the live storyboards into StoryBoardNode records and writes
 * them out. LoadStoryBoardSession reads those records back and rebuilds each storyboard and its
 * clips, taking clip details from the server when the server still knows the clip. Both methods
 * are synchronized on the instance, so a save and a restore never run at the same time. The node
 * has to exist before Refresh is called, either from StartStoryBoardSession or from a load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using MultiCameraReview.Core.Helper;
using Lib.Base;
using Lib.Base.Extensions;
using Lib.Common.Time;
using System.Diagnostics;
using MultiCameraReview.Core;
using MultiCameraReview.Core.Core;
using System.Xml.Serialization;
using MultiCameraReview.Core.Attributes;

namespace MultiCameraReview.Common
{
    [FileRefrenceAttribute("Config\\MCR.StoryBoradSession.rcfg")]
    public class StoryBoardSession
    {
        private static readonly StoryBoardSession _instance = new StoryBoardSession();

        private StoryBoardSession()
        { }

        public static StoryBoardSession Instance { get { return _instance; } }

        public StoryBoardNode StoryBoard { get; set; }

        /// <summary>
        /// Storyboards saved without clips are skipped and never restored.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void LoadStoryBoardSession(ObservableCollection<StoryBoard> storyBoardList)
        {
            ReadSession();
            if (this.StoryBoard == null)
                return;
            foreach (var sb in this.StoryBoard.StoryBoardInfo)
            {
                if (sb.ClipInfo.Count <= 0)
                    continue;
                uint serverId = (uint)sb.ServerId;
                Server server = ServerManager.GetServer(serverId);
                string umid = sb.Umid;
                uint pos = (uint)sb.Pos;
                PlayListInfo plstInfo = null;
                if (server != null)
                {
                    plstInfo = server.FindPlayList(pos);
                }

                // An existing board with the same guid is reused. A new board is flagged
                // IsNeedSyncDataBase, so its provider syncs the playlist the first time the board
                // is opened.
                StoryBoard storyBoard = StoryBoardDataBase.GetStoryBoardByGuid(umid);
                if (storyBoard == null)
                {
                    storyBoard = new StoryBoard(sb.TC, sb.Index, sb.Mode, sb.KeyFrameFolder)
                    {
                        Umid = umid
                        ,
                        IsNeedSyncDataBase = true
                        ,
                        DesPos = sb.Pos
                        ,
                        PlstName = sb.Name
                        ,
                        Serverid = serverId
                    };

                    if (plstInfo != null)
                    {
                        storyBoard.ArchiveStatus = plstInfo._archiveStatus;
                    }
                }
                // These values are overwritten on reused boards as well, and Created is set from
                // the saved CreatedSuccess.
                storyBoard.Mode = sb.Mode;
                storyBoard.CreatedSuccess = sb.CreatedSuccess;
                storyBoard.Created = sb.CreatedSuccess;
                // Clip numbering starts at 1 and rises by one per restored clip, in saved order.
                int index = 1;

                foreach (var clipInfo in sb.ClipInfo)
                {
                    string clipUmid = clipInfo.Umid;
                    var timeCode = TimeCode.ParseWithoutException(clipInfo.TcIn, clipInfo.FrameRate);
                    ClipInfo clip = new ClipInfo(storyBoard.Mode, clipInfo.Name, clipInfo.PageID, clipInfo.PageIndex,
                        timeCode, index, clipInfo.ImagePath, storyBoard.StoryBoardGuid, clipInfo.ServerIP,
                        clipInfo.TrainId);
                    if (!clipInfo.TcOut.IsNullOrEmpty())
                    {
                        clip.TcOutTimeCode = TimeCode.ParseWithoutException(clipInfo.TcOut, clipInfo.FrameRate);
                    }
                    clip.ClipUmid = clipUmid;

                    ClipMetaData clipMetaData = null;
                    // Server metadata takes precedence over the saved values when the clip is
                    // still found on the server; ArchiveStatus is set only from that metadata.
                    if (server != null)
                    {
                        clipMetaData = server.GetClip(clipUmid);
                    }
                    float superLsmChl = 0;
                    if (clipMetaData != null)
                    {
                        clip.Pos = clipMetaData._posField;
                        clip.ChannelId = clipMetaData._chField;
                        clip.ArchiveStatus = clipMetaData.ArchiveStatus;
                        clip.KeywordArray = clipMetaData._keywordArray;
                        superLsmChl = clipMetaData._superlsmChannelField;
                    }
                    else
                    {
                        clip.Pos = clipInfo.Pos;
                        clip.ChannelId = clipInfo.ChId;
                        clip.KeywordArray = clipInfo.KeywordArray;
                        superLsmChl = clipInfo.SuperlsmChannel;
                    }
                    // ReplayLive boards always get super-LSM channel 1, whatever the metadata or
                    // the saved value says.
                    if (sb.Mode == ModeType.ReplayLive)
                    {
                        superLsmChl = 1;
                    }
                    clip.SuperlsmChannel = superLsmChl;
                    clip.ChannelName = clipInfo.ChannelName;
                    clip.IsExternal = clipInfo.IsExternal;
                    clip.DesServerId = clipInfo.DesServerid;
                    clip.SourceServerId = clipInfo.SourceServerid;
                    clip.SourceServerName = clipInfo.SourceServerName;
                    clip.OldChannelId = clipInfo.OldChannelId;
                    clip.OldChannelName = clipInfo.OldChannelName;
                    clip.OldSourceServerId = clipInfo.OldSourceServerId;
                    clip.OldDesServerId = clipInfo.OldDesServerId;
                    clip.MakeLocal = clipInfo.MakeLocal;
                    // All four progress flags come from the saved AddToPLSuccess, so a restored
                    // clip is either fully on the playlist or starts again from the beginning.
                    clip.AddToPLSuccess = clipInfo.AddToPLSuccess;
                    clip.AddToPL = clipInfo.AddToPLSuccess;
                    clip.Created = clipInfo.AddToPLSuccess;
                    clip.CreatedSuccess = clipInfo.AddToPLSuccess;
                    clip.VideoFxType = clipInfo.VideoFxType;
                    clip.VideoFxDur = clipInfo.VideoFxDur;
                    clip.GBInTimeCode = TimeCode.ParseWithoutException(clipInfo.GbTcIn, clipInfo.FrameRate);
                    clip.GBOutTimeCode = TimeCode.ParseWithoutException(clipInfo.GbTcOut, clipInfo.FrameRate);
                    // Drag handling goes to the board's provider, so the mode's Move override
                    // decides what a drag does.
                    clip.ClipDragHandler = storyBoard.Provider.Move;
                    storyBoard.AddItem(clip
                        , false);
                    // These properties are set after AddItem, so whatever AddItem applies to them
                    // is then replaced by the restored values.
                    clip.KeyFrameOpacity = 1;
                    clip.Edit = true;
                    clip.EditPlItem = true;
                    clip.IsVisibility = clipInfo.IsVisibility;
                    clip.UpdateTimeSpliter(storyBoard.Mode);
                    clip.Page = clipInfo.PageID;
                    clip.PageIndex = clipInfo.PageIndex;
                    index++;
                }
                storyBoardList.Add(storyBoard);
            }
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Refresh(IEnumerable<StoryBoard> sbList)
        {
            // The saved list is cleared and rebuilt from sbList, then written out. Any exception,
            // including one raised when no node has been started yet, is logged, and the file is
            // left unwritten.
            try
            {
                this.StoryBoard.StoryBoardInfo.Clear();
                foreach (var sb in sbList)
                {
                    StoryBoardNodeStoryBoardInfo storyBoardInfo = new StoryBoardNodeStoryBoardInfo()
                    {
                        Mode = sb.Mode,
                        Index = sb.Index,
                        Name = sb.PlstName,
                        Umid = sb.Umid,
                        Pos = sb.DesPos,
                        TC = sb.TimeCode,
                        ServerId = (int)sb.Serverid,
                        CreatedSuccess = sb.CreatedSuccess,
                        KeyFrameFolder = sb.KeyFrameFolder,
                        ClipInfo = new List<StoryBoardNodeStoryBoardInfoClipInfo>()
                    };
                    // Clips are copied into the record by ref, after the storyboard fields have
                    // been filled.
                    sb.CopyClipsTo(ref storyBoardInfo);
                    this.StoryBoard.StoryBoardInfo.Add(storyBoardInfo);
                }
                Save();
            }
            catch (Exception e)
            {
                LogWriter.Write(TraceEventType.Critical, "StoryboardSession::Save Session Fired Exception:", e);
            }
        }

        public void StartStoryBoardSession()
        {
            this.StoryBoard = new StoryBoardNode
            {
                StoryBoardInfo = new List<StoryBoardNodeStoryBoardInfo>()
            };
        }

        public void Save()
        {
            var xml = this.StoryBoard.ToXml();
            IOHelper.WriteToFile(Instance, xml);
        }

        /// <summary>
        /// Empty or missing file content gives a fresh StoryBoardNode instead of a parse.
        /// </summary>
        private void ReadSession()
        {
            var xml = IOHelper.ReadFile(Instance);
            this.StoryBoard = string.IsNullOrEmpty(xml)?new StoryBoardNode() : XmlExtensions.ToObjectFromXml<StoryBoardNode>(xml);
        }
    }
}
