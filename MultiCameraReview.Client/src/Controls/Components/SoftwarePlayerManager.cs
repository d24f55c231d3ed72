using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using Lib.Common.Time;
using MultiCameraReview.Common;
using MultiCameraReview.Common.Message;
using MultiCameraReview.Controls.Commands;
using MultiCameraReview.Controls.Components.PreviewPlayer;
using MultiCameraReview.Controls.Components.View.PreviewPlayer;
using MultiCameraReview.Controls.Components.ViewModel;
using MultiCameraReview.Controls.Components.ViewModel.Player;
using MultiCameraReview.Controls.Monitoring;
using MultiCameraReview.Core.Core.Messenger;
using MultiCameraReview.Core.Helper;
using MultiCameraReview.Core.MediaToolKit.LayerManager;

namespace MultiCameraReview.Controls.Components
{
    /// <summary>
    /// The software (preview) player: opens a clip or a recorder train in the player window and,
    /// while the window shows, takes the transport commands of the panel. Near live it leaves
    /// them to the other handlers; Return and E2E hand the commands back.
    /// </summary>
    public class SoftwarePlayerManager : ISoftwarePlayerManager
    {
        private readonly IPlayerFeedBackInvoker _playerFeedBackInvoker;
        private readonly IMCRCommands _mcrCommands;
        private readonly IPlayerApp _playerApp;
        private readonly IComponentsPresenter _componentsPresenter;
        private readonly ITimeCodeComponentsViewModel _timeCodeComponentsViewModel;
        private readonly IServerManager _serverManager;
        private readonly IMultireviewMessenger _messenger;
        private readonly IResourceManager _resourceManager;
        private readonly IMultireviewMediaPlayerFactory _mediaPlayerFactory;
        private readonly ISessionManager _sessionManager;
        private readonly IPlayerHostViewModel _playerHostViewModel;
        private readonly IDataAccessMonitoring _dataAccessMonitoring;

        private IMultireviewMediaPlayerWindow _window;
        private IMultireviewMediaPlayer _player;
        private bool _isActive;
        private RecorderIdentity _loadedRecorder;

        public SoftwarePlayerManager(
            IPlayerFeedBackInvoker playerFeedBackInvoker,
            IMCRCommands mcrCommands,
            IPlayerApp playerApp,
            IComponentsPresenter componentsPresenter,
            ITimeCodeComponentsViewModel timeCodeComponentsViewModel,
            IServerManager serverManager,
            IMultireviewMessenger messenger,
            IResourceManager resourceManager,
            IMultireviewMediaPlayerFactory mediaPlayerFactory,
            ISessionManager sessionManager,
            IPlayerHostViewModel playerHostViewModel,
            IDataAccessMonitoring dataAccessMonitoring)
        {
            _playerFeedBackInvoker = playerFeedBackInvoker;
            _mcrCommands = mcrCommands;
            _playerApp = playerApp;
            _componentsPresenter = componentsPresenter;
            _timeCodeComponentsViewModel = timeCodeComponentsViewModel;
            _serverManager = serverManager;
            _messenger = messenger;
            _resourceManager = resourceManager;
            _mediaPlayerFactory = mediaPlayerFactory;
            _sessionManager = sessionManager;
            _playerHostViewModel = playerHostViewModel;
            _dataAccessMonitoring = dataAccessMonitoring;
        }

        public static ISoftwarePlayerManager Instance { get; set; }

        /// <summary>
        /// True while the software player takes the panel's commands.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            private set
            {
                _isActive = value;
                _playerHostViewModel.IsSoftwarePlayerActive = value;
            }
        }

        public bool IsRecorderOrClipAlreadyLoaded { get; set; }

        /// <summary>
        /// Opens the clip in the player: a clip stored on the server (with an LSM id) as a clip,
        /// otherwise the recorder train of its channel. The marks replace the clip's in and out.
        /// </summary>
        public async Task View(ClipInfo clipInfo, string markIn = null, string markOut = null)
        {
            var server = _serverManager.GetServerByIpM(clipInfo.ServerIp);
            if (server == null)
            {
                LogWriter.Write(TraceEventType.Warning, "SoftwarePlayerManager::View no server {0} for clip {1}", clipInfo.ServerIp, clipInfo.ClipName);
                return;
            }

            await ShowAsync(true);

            _player.MarkerManager.HasMarkersBar = false;
            var lsmId = clipInfo.LSMID;
            var tcIn = markIn ?? clipInfo.TcIn;
            if (clipInfo.CreatedSuccess && !string.IsNullOrEmpty(lsmId))
            {
                var tcOut = markOut ?? clipInfo.TcOut;
                _player.QueueOpenClip(server.ServerIp, lsmId, tcIn, tcOut);
                SetDuration(tcIn, tcOut);
            }
            else
            {
                _player.QueueOpenTrain(server.ServerIp, (char)clipInfo.ChannelId, tcIn, null);
                SetDuration(tcIn, null);
            }

            _loadedRecorder = new RecorderIdentity((int)server.ServerId, clipInfo.ChannelId);
            IsRecorderOrClipAlreadyLoaded = true;
            IsActive = true;
        }

        /// <summary>
        /// Shows the player window, creating it and its player the first time. Runs on the UI
        /// thread; called there it completes at once.
        /// </summary>
        public Task ShowAsync(bool activate)
        {
            var dispatcher = Application.Current != null ? Application.Current.Dispatcher : null;
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                return dispatcher.InvokeAsync(() => Show(activate)).Task;
            }
            Show(activate);
            return Task.FromResult(true);
        }

        /// <summary>
        /// Runs a panel command on the player. False when the player does not take it: hidden,
        /// near live, Return/E2E (which also hand the commands back) or a command it has no use for.
        /// </summary>
        public bool Execute(ComwrapperMessage message)
        {
            if (!IsVisible())
            {
                return false;
            }

            switch (message.OperateType)
            {
                case ComOperateType.Return:
                case ComOperateType.E2E:
                    IsActive = false;
                    return false;
            }

            if (_player.IsNearLive)
            {
                return false;
            }

            switch (message.OperateType)
            {
                case ComOperateType.Play:
                case ComOperateType.PlayPause:
                    if (_componentsPresenter.GetCurrentState() == PlayerState.Data)
                    {
                        Pause();
                    }
                    else
                    {
                        _player.Play();
                        _componentsPresenter.SetCurrentState(PlayerState.Data);
                    }
                    return true;
                case ComOperateType.Pause:
                    Pause();
                    return true;
                case ComOperateType.FastForward:
                    _player.FastForward();
                    return true;
                case ComOperateType.FastRewind:
                    _player.FastRewind();
                    return true;
                case ComOperateType.NextFrame:
                    _player.GoToNextFrame(1);
                    return true;
                case ComOperateType.PreviousFrame:
                    _player.GoToPreviousFrame(1);
                    return true;
                case ComOperateType.MarkIn:
                    _player.MarkerManager.MarkIn();
                    return true;
                case ComOperateType.MarkOut:
                    _player.MarkerManager.MarkOut();
                    return true;
                case ComOperateType.GoToIn:
                    _player.GoToStart();
                    return true;
                case ComOperateType.GoToOut:
                    _player.GoToEnd();
                    return true;
                default:
                    return false;
            }
        }

        public bool IsVisible()
        {
            return _window != null && _window.IsVisible;
        }

        /// <summary>
        /// Selects in the mosaic the recorder whose clip or train the player has open.
        /// </summary>
        public void SelectInMosaicLoadedRecorder()
        {
            var recorderInfo = new RecorderInfo { RecorderIdentity = _loadedRecorder ?? new RecorderIdentity(0, 0) };
            _playerFeedBackInvoker.SelectInMosaicLoadedRecorder(recorderInfo, PageType.PageOne);
        }

        public void GoToTc(TimeCode timeCode)
        {
            if (!IsVisible())
            {
                return;
            }
            _player.GoToTC(timeCode.ToStringWithoutDateMax24Hour(), true);
        }

        private void Show(bool activate)
        {
            if (_window == null)
            {
                _window = _mediaPlayerFactory.CreateWindow();
                _player = _mediaPlayerFactory.CreatePlayer(_playerApp.PlayerName);
            }
            _window.Show(new PreviewPlayerView(_player));
            if (activate)
            {
                IsActive = true;
            }
        }

        private void Pause()
        {
            _player.Pause();
            _componentsPresenter.SetCurrentState(PlayerState.Pause);
        }

        private void SetDuration(string tcIn, string tcOut)
        {
            _timeCodeComponentsViewModel.DurationUiEntity.TcIn = tcIn;
            _timeCodeComponentsViewModel.DurationUiEntity.TcOut = tcOut;
        }
    }
}
