/*
 * Observable view-model state for one cell of the player grid, built on MvvmLight's
 * ObservableObject. Each property with a backing field skips equal values and otherwise raises
 * PropertyChanging before storing the value and PropertyChanged after. PlayerLayerManager reads
 * this object as a child's data context. It keeps the last zoom result in ZoomPostion and uses
 * IsChangeFromCode to mark IsZoomed changes that code makes. The constructor subscribes to
 * SoftwarePlayerEnabledChanged messages so the software player button follows a global switch, and
 * Reset returns the cell to an empty state.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Layout;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Cell;
using GalaSoft.MvvmLight;
using System.ComponentModel;
using MultiCameraReview.Core.MediaToolKit.FrameRender;
using MultiCameraReview.DataModel.Message;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;

namespace MultiCameraReview.Core.MediaToolKit.LayerManager
{
    [DebuggerDisplay("Handle={Handle} RecorderName={RecorderName} Index={Index.Count}")]
    public class RecorderInfo : ObservableObject
    {
        private CellStatues _cellStatuesInfo;
        private string _recorderName;
        private IntPtr _handle;
        private BorderTypes _borderBrushes;
        private bool _isZoomed;
        private ObservableCollection<int> _index;
        private SuperSlowMotions _superSlowMotions;
        private RecorderIdentity _recorderIdentity;
        private int _recorderIndex;
        private LayoutCheckResult _zoomPostion;
        private Visibility _showSoftwarePlayerButton;

        /// <summary>
        /// Handle has a private setter, so this method is how outside code sets the handle.
        /// </summary>
        public void UpdateHandle(IntPtr handle)
        {
            Handle = handle;
        }

        public RecorderInfo(bool softwarePlayerEnabled = false)
        {
            CellStatuesInfo = CellStatues.Empty;
            RecorderIdentity = new RecorderIdentity(0, 0);
            ShowSoftwarePlayerButton = softwarePlayerEnabled ? Visibility.Visible : Visibility.Collapsed;
            // Each later SoftwarePlayerEnabledChanged broadcast on the default messenger sets the
            // button visibility, replacing whatever the constructor argument chose.
            Messenger.Default.Register<SoftwarePlayerEnabledChanged>(this, s => ShowSoftwarePlayerButton = s.State ? Visibility.Visible : Visibility.Collapsed);
        }

        public void Reset(bool resetZoomState)
        {
            // This runs before CellStatuesInfo becomes Empty, because the SuperSlowMotions setter
            // ignores changes on an empty cell. Swapping the two lines would keep the old speed.
            SuperSlowMotions = SuperSlowMotions.Slow_1;
            CellStatuesInfo = CellStatues.Empty;
            if (Index != null)
                Index.Clear();
            RecorderName = string.Empty;
            // RecorderIdentity is left null, so IsValidate returns false until a new identity is
            // assigned.
            RecorderIdentity = null;
            // IsChangeFromCode is true while IsZoomed changes. This is the same marker that
            // PlayerLayerManager checks before it clears ZoomPostion.
            IsChangeFromCode = true;
            if (resetZoomState)
                IsZoomed = false; 
            IsChangeFromCode = false;
            BorderBrushes = BorderTypes.None;
        }
        /// <summary>
        /// 检测标识的合法性
        /// </summary>
        public bool IsValidate()
        {
            return RecorderIdentity != null;
        }

        #region 字段
        /// <summary>
        /// A plain flag with no change notification. It is set true around code-driven IsZoomed
        /// changes in Reset and in PlayerLayerManager.SetCustormSpan.
        /// </summary>
        public bool IsChangeFromCode { get; set; }
        /// <summary>
        /// 布局状态
        /// </summary>
        [Description("CellStatuesInfo")]
        public CellStatues CellStatuesInfo
        {
            get { return _cellStatuesInfo; }
            set
            {
                // An equal value returns early without raising events, and the setters below
                // follow the same pattern.
                if (_cellStatuesInfo == value)
                    return;
                RaisePropertyChanging(() => CellStatuesInfo);
                _cellStatuesInfo = value;
                RaisePropertyChanged(() => CellStatuesInfo);
            }
        }
        /// <summary>
        /// 声道名称
        /// </summary>
        [Description("RecorderName")]
        public string RecorderName
        {
            get { return _recorderName; }
            set
            {
                if (_recorderName == value)
                    return;
                RaisePropertyChanging(() => RecorderName);
                _recorderName = value;
                RaisePropertyChanged(() => RecorderName);
            }
        }
        /// <summary>
        /// 渲染窗体句柄
        /// </summary>
        [Description("Handle")]
        public IntPtr Handle
        {
            get { return _handle; }
            // Writable only inside the class, through UpdateHandle.
            private set
            {
                if (_handle == value)
                    return;
                RaisePropertyChanging(() => Handle);
                _handle = value;
                RaisePropertyChanged(() => Handle);
            }
        }
        /// <summary>
        /// 当前控件的边线状态
        /// </summary>
        [Description("BorderBrushes")]
        public BorderTypes BorderBrushes
        {
            get { return _borderBrushes; }
            set
            {
                if (_borderBrushes == value)
                    return;
                RaisePropertyChanging(() => BorderBrushes);
                _borderBrushes = value;
                RaisePropertyChanged(() => BorderBrushes);
            }
        }

        /// <summary>
        /// 放大标识
        /// </summary>
        [Description("IsZoomed")]
        public bool IsZoomed
        {
            get { return _isZoomed; }
            set
            {
                if (_isZoomed == value)
                    return;
                RaisePropertyChanging(() => IsZoomed);
                _isZoomed = value;
                RaisePropertyChanged(() => IsZoomed);
            }
        }
        /// <summary>
        /// 索引索引集
        /// </summary>
        [Description("Index")]
        public ObservableCollection<int> Index
        {
            get
            {
                return _index;
            }

            set
            {
                if (_index == value)
                    return;
                RaisePropertyChanging(() => Index);
                _index = value;
                RaisePropertyChanged(() => Index);
                //添加列表变化检测
                if (value != null)
                {
                    // Removing the handler before adding it leaves a single subscription when a
                    // collection is assigned again after another one.
                    value.CollectionChanged -= value_CollectionChanged;
                    value.CollectionChanged += value_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanged for Index on each add, remove or clear, so bindings to Index are
        /// evaluated again. PropertyChanging is not raised for these changes.
        /// </summary>
        private void value_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged(() => Index);
        }
        /// <summary>
        /// 慢动作绑定
        /// </summary>
        [Description("SuperSlowMotions")]
        public SuperSlowMotions SuperSlowMotions
        {
            get { return _superSlowMotions; }
            set
            {
                if (_superSlowMotions == value)
                    return;
                // On an Empty cell the new value is dropped without any event, as happens when
                // Reset runs after the status was cleared.
                if (CellStatuesInfo == CellStatues.Empty)
                    return;
                RaisePropertyChanging(() => SuperSlowMotions);
                _superSlowMotions = value;
                RaisePropertyChanged(() => SuperSlowMotions);
            }
        }

        /// <summary>
        /// 声道标识
        /// </summary>
        [Description("RecorderIdentity")]
        public RecorderIdentity RecorderIdentity
        {
            get { return _recorderIdentity; }
            set
            {
                if (_recorderIdentity == value)
                    return;
                RaisePropertyChanging(() => RecorderIdentity);
                _recorderIdentity = value;
                RaisePropertyChanged(() => RecorderIdentity);
            }
        }

        /// <summary>
        /// A plain string with no change notification, separate from RecorderIdentity.
        /// </summary>
        public string Indentity { get; set; }

        /// <summary>
        /// 声道在布局中的序号
        /// </summary>
        [Description("RecorderIndex")]
        public int RecorderIndex
        {
            get { return _recorderIndex; }
            set
            {
                if (_recorderIndex == value)
                    return;
                RaisePropertyChanging(() => RecorderIndex);
                _recorderIndex = value;
                RaisePropertyChanged(() => RecorderIndex);
            }
        }

        /// <summary>
        /// 放大后的校验数据
        /// </summary>
        [Description("ZoomPostion")]
        public LayoutCheckResult ZoomPostion
        {
            get { return _zoomPostion; }
            set
            {
                // Set by PlayerLayerManager.SetCustormSpan when a zoom is applied, and set to null
                // on restore when IsChangeFromCode is false.
                if (_zoomPostion == value)
                    return;
                RaisePropertyChanging(() => ZoomPostion);
                _zoomPostion = value;
                RaisePropertyChanged(() => ZoomPostion);
            }
        }

        /// <summary>
        /// 软解码录像显示标记
        /// </summary>
        [Description("SoftwarePlayerEnabled")]
        public Visibility ShowSoftwarePlayerButton
        {
            get { return _showSoftwarePlayerButton; }
            set
            {
                // Holds Visible or Collapsed. The constructor and each
                // SoftwarePlayerEnabledChanged message set it.
                if (_showSoftwarePlayerButton == value)
                    return;
                RaisePropertyChanging(() => ShowSoftwarePlayerButton);
                _showSoftwarePlayerButton = value;
                RaisePropertyChanged(() => ShowSoftwarePlayerButton);
            }
        } 
        #endregion      
    }
}
