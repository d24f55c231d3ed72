/*
 * Serves as the single entry point for the native server, channel and command callbacks, handing
 * each to its own parser. Each callback wraps its parser in a try/catch that logs the exception,
 * so no exception leaves the callback method. The instance is created lazily with double-checked
 * locking, and it owns all three parsers for its lifetime. Managed listeners attach through the
 * Register methods, and UnLoad forwards to all three parsers.
 */
using System;
using LogWriter = MultiCameraReview.Core.Helper.LogWriter;
using System.Diagnostics;
using ObroRen;

namespace MultiCameraReview.Common
{
    public class LinXEventParser
    {
        /// <summary>
        /// Created only through GetInstance, since the constructor is private.
        /// </summary>
        private static LinXEventParser _instance;

        private readonly LinXServerEventParser _linXServerEventParser;
        private readonly LinXChannelEventParser _linXChannelEventParser;
        private readonly LinXCommandEventParser _linXCommandEventParser;
        private LinXEventParser()
        {
            _linXServerEventParser = new LinXServerEventParser();
            _linXChannelEventParser = new LinXChannelEventParser();
            _linXCommandEventParser = new LinXCommandEventParser();
        }

        /// <summary>
        /// Guards only the creation of the instance in GetInstance.
        /// </summary>
        private static readonly object SyncLock = new object();
        
        public static LinXEventParser GetInstance()
        {

            // The outer check skips the lock once the instance exists, and the inner check stops
            // two threads that both passed the outer check from creating two instances.
            if (_instance == null)
            {
                lock (SyncLock)
                {
                    if (_instance == null)
                    {
                        _instance = new LinXEventParser();
                    }
                }
            }
            return _instance;
        }


        #region 数据通道回调

        public void LinX_ChanneEventCB(LAL_EVENT dwEvent, int pChInfo)
        {
            try
            {
                _linXChannelEventParser.ParseEvent(dwEvent, pChInfo);
            }
            catch (Exception ex)
            {
                LogWriter.Write(TraceEventType.Error, "LinxEventParser::LinX_ChanneEventCB", ex);
            }
        }
        #endregion

        #region ServerEvent回调

        public void LinX_ServerEventCB(LAL_SERVER_EVENT dwEvent, int pServerInfo)
        {
            try
            {
                _linXServerEventParser.ParseEvent(dwEvent, pServerInfo);
            }
            catch (Exception ex)
            {
                LogWriter.Write(TraceEventType.Error, "LinxEventParser::LinX_ServerEventCB", ex);
            }
        }

        #endregion

        #region cmd event
        // 控制命令回调
        public void LinX_CommandEventCB(LAL_EVENT dwEvent, int pDbInfo, int pCmdInfo)
        {
            try
            {
                _linXCommandEventParser.ParseEvent(dwEvent, pDbInfo, pCmdInfo);
            }
            catch (Exception ex)
            {
                LogWriter.Write(TraceEventType.Error, "LinxEventParser::LinX_CommandEventCB", ex);
            }
        
        }
        #endregion

        /// <summary>
        /// Handlers are only ever added with +=, and this class offers no matching way to remove
        /// them.
        /// </summary>
        public void RegisterServerEvent(Action<ServerEvent_S> serverEventCallback)
        {
            _linXServerEventParser.Event += serverEventCallback;
        }

        public void RegisterCmdEvent(Action<CommandEvent_S> onCmdEvent)
        {
            _linXCommandEventParser.CmdEvent += onCmdEvent;
        }

        public void UnLoad()
        {
            _linXServerEventParser.UnLoad();
            _linXChannelEventParser.UnLoad();
            _linXCommandEventParser.UnLoad();
        }
    }
}
