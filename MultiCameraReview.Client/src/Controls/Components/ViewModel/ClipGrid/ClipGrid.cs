using System;
using System.Diagnostics;
using GalaSoft.MvvmLight;
using MultiCameraReview.Common;
using MultiCameraReview.Controls.Monitoring;
using MultiCameraReview.Core.Helper;
using ApplicationBank = TORBETOR.MultiReview.Application.Bank;
using ApplicationClip = TORBETOR.MultiReview.Application.Clip;

namespace MultiCameraReview.Controls.Components.ViewModel.ClipGrid
{
    /// <summary>
    /// The clip grid: the clips of one page and bank of a server, 10 rows of 12 cameras. Page,
    /// bank and server start from the session's defaults.
    /// </summary>
    public class ClipGrid : ObservableObject
    {
        private const byte LastPage = 9;

        private readonly ISessionManager _sessionManager;
        private readonly IServerManager _serverManager;

        private byte _page;
        private byte _bank;
        private uint _serverId;
        private bool _isLoading;
        private ApplicationBank _clips;

        public ClipGrid(ISessionManager sessionManager, IServerManager serverManager)
        {
            _sessionManager = sessionManager;
            _serverManager = serverManager;

            // Pages are 1..9 and 0 (the tenth): a saved page beyond that starts on page 0.
            var page = _sessionManager.GetDefaultClipGridPage();
            _page = page > LastPage ? (byte)0 : page;
            // Banks are numbered from 1.
            var bank = _sessionManager.GetDefaultClipGridBank();
            _bank = bank == 0 ? (byte)1 : bank;
            // Without a saved server the grid shows the attached server.
            var serverId = _sessionManager.GetDefaultClipGridServerId();
            _serverId = serverId == 0 ? _serverManager.GetAttachedServerIDM() : serverId;
            _clips = new ApplicationBank(_page, _bank);
        }

        public byte Page
        {
            get { return _page; }
            set
            {
                if (Set(() => Page, ref _page, value))
                {
                    _sessionManager.SetDefaultClipGridPage(value);
                    RefreshClips(false);
                }
            }
        }

        public byte Bank
        {
            get { return _bank; }
            set
            {
                if (Set(() => Bank, ref _bank, value))
                {
                    _sessionManager.SetDefaultClipGridBank(value);
                    RefreshClips(false);
                }
            }
        }

        public uint ServerId
        {
            get { return _serverId; }
            set
            {
                if (Set(() => ServerId, ref _serverId, value))
                {
                    _sessionManager.SetDefaultClipGridServerId(value);
                    RefreshClips(false);
                }
            }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set { Set(() => IsLoading, ref _isLoading, value); }
        }

        /// <summary>
        /// The clips shown: the current page and bank.
        /// </summary>
        public ApplicationBank Clips
        {
            get { return _clips; }
            private set { Set(() => Clips, ref _clips, value); }
        }

        /// <summary>
        /// Shows the clips of the current page and bank. With force the server's clip database is
        /// fetched again first and the grid fills when the server reports it ready.
        /// </summary>
        public void RefreshClips(bool force)
        {
            var server = _serverManager.GetServerM(ServerId);
            if (server == null)
            {
                Clips = new ApplicationBank(Page, Bank);
                return;
            }

            IsLoading = true;
            server.OnClipDbReady = LoadClips;
            if (force)
            {
                server.RefreshClipDatabase();
            }
            else
            {
                LoadClips();
            }
        }

        /// <summary>
        /// Deletes the clip of the cell on the server (through LinXManager and the LAL object).
        /// </summary>
        public bool DeleteClip(ApplicationClip clip)
        {
            var clipInfo = GetClipInfo(clip);
            if (clipInfo == null)
            {
                return false;
            }
            LinXManager.Instance.LalDeleteClip(clipInfo);
            return true;
        }

        /// <summary>
        /// Renames the clip of the cell on the server (through LinXManager and the LAL object).
        /// </summary>
        public bool RenameClip(ApplicationClip clip, string name)
        {
            var clipInfo = GetClipInfo(clip);
            if (clipInfo == null)
            {
                return false;
            }
            clipInfo.ClipName = name;
            return LinXManager.Instance.LalEditClip(clipInfo);
        }

        /// <summary>
        /// The server's clip at the cell, as the LinX calls take it; null for an empty cell.
        /// </summary>
        private ClipInfo GetClipInfo(ApplicationClip clip)
        {
            var server = _serverManager.GetServerM(ServerId);
            var metaData = server != null ? server.GetClipInfo(clip.GetPos(), (byte)clip.Channel) : null;
            if (metaData == null)
            {
                return null;
            }
            return new ClipInfo(_sessionManager.GetCurrentMode())
            {
                ClipName = metaData._nameField,
                ClipUmid = metaData._umidField,
                SourceServerId = ServerId,
                DesServerId = ServerId,
                ChannelId = metaData._chField,
                Pos = metaData._posField,
                KeywordArray = metaData._keywordArray
            };
        }

        /// <summary>
        /// Fills a new bank from the server's clip cache.
        /// </summary>
        private void LoadClips()
        {
            try
            {
                var server = _serverManager.GetServerM(ServerId);
                var bank = new ApplicationBank(Page, Bank);
                if (server != null)
                {
                    var standard = new ServerStandardInfo();
                    server.GetStandardType(ref standard);
                    var frameRate = standard.TimeCodeStandard_E.ToFrameRate();
                    foreach (var clip in bank.Clips)
                    {
                        var metaData = server.GetClipInfo(clip.GetPos(), (byte)clip.Channel);
                        if (metaData != null)
                        {
                            bank.SetInfo(clip.Index, clip.Channel, metaData._nameField, metaData._outField, frameRate);
                        }
                    }
                }
                Clips = bank;
            }
            catch (Exception ex)
            {
                LogWriter.Write(TraceEventType.Error, "ClipGrid::LoadClips", ex);
            }
            finally
            {
                IsLoading = false;
            }
        }
    }
}
