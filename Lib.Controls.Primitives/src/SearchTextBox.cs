/*
 * Provides a search box control whose template supplies a Button named ClearButton and a TextBox
 * named SearchText, and which reports the search text only after input pauses. A change to the
 * Text property, or a press of Return inside the SearchText part, restarts a single
 * DispatcherTimer. When that timer ticks, it stops itself and raises TextChanged with the current
 * Text. The timer interval is taken from DelayTime at initialization, and the timer is stopped
 * when the control unloads.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;

namespace Lib.Controls.Primitives
{
    [TemplatePart(Name = TP_ClearButton_PART, Type = typeof(Button))]
    [TemplatePart(Name = TP_SearchText_PART, Type = typeof(TextBox))]
    [Localizability(LocalizationCategory.None, Readability = Readability.Unreadable)]
    [DefaultProperty(nameof(ToolBarContent))]
    [ContentProperty(nameof(ToolBarContent))]
    public class SearchTextBox : Control
    {
        #region Const

        /// <summary>
        /// Part names that SetClearButton and SetSearchText look up in the applied template with
        /// FindName.
        /// </summary>
        const string TP_ClearButton_PART = "ClearButton";

        const string TP_SearchText_PART = "SearchText";

        #endregion

        #region Private Properties

        /// <summary>
        /// Filled once by SetClearButton; its null check keeps the Click handler from being
        /// attached again if the template is applied again.
        /// </summary>
        Button ClearButton { get; set; }

        TextBox SearchText { get; set; }

        #endregion

        #region DependencyProperty Setting

        public static readonly DependencyProperty ToolBarContentProperty = DependencyProperty.Register(nameof(ToolBarContent), typeof(object), typeof(SearchTextBox));

        public object ToolBarContent
        {
            get
            {
                return GetValue(ToolBarContentProperty);
            }
            set
            {
                SetValue(ToolBarContentProperty, value);
            }
        }

        #region Text

        /// <summary>
        /// Defaults to the empty string, and every change goes through OnTextCallback, which
        /// decides whether to restart the delay timer.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text), typeof(string), typeof(SearchTextBox), new FrameworkPropertyMetadata(string.Empty, OnTextCallback));

        static void OnTextCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SearchTextBox)d).OnTextCallback(e.OldValue, e.NewValue);
        }

        void OnTextCallback(object objValue, object newValue)
        {
            // A null old or new value counts as empty, so a change from null to the empty string
            // is ignored.
            string value = (objValue != null) ? objValue.ToString() : string.Empty;
            string newValueString = (newValue != null) ? newValue.ToString() : string.Empty;

            // The comparison ignores case: changing "Abc" to "abc" compares "abc" with "abc",
            // returns early and raises no TextChanged. ToLower uses the current culture.
            string lowerValue = value.ToLower();
            newValueString = newValueString.ToLower();

            if (lowerValue == newValueString)
            {
                // 文字列が一致する場合は反応させない
                return;
            }

            StartCheck();
        }

        /// <summary>
        /// 入力文字列を設定・取得
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        #endregion

        #region DelayTime

        /// <summary>
        /// The default is 1000 milliseconds. It is read only in OnInitialized, so a later change
        /// leaves the timer interval as it was.
        /// </summary>
        public static readonly DependencyProperty DelayTimeProperty = DependencyProperty.Register(nameof(DelayTime), typeof(double), typeof(SearchTextBox), new PropertyMetadata(1000.0));

        /// <summary>
        /// 遅延感覚（ミリ秒）を設定・取得
        /// </summary>
        public double DelayTime
        {
            get { return (double)GetValue(DelayTimeProperty); }
            set { SetValue(DelayTimeProperty, value); }
        }

        #endregion

        #region SearchIconVisibility

        public static readonly DependencyProperty SearchIconVisibilityProperty = DependencyProperty.Register(nameof(SearchIconVisibility), typeof(Visibility), typeof(SearchTextBox), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// 虫眼鏡アイコンを表示するか設定・取得
        /// </summary>
        public Visibility SearchIconVisibility
        {
            get { return (Visibility)GetValue(SearchIconVisibilityProperty); }
            set { SetValue(SearchIconVisibilityProperty, value); }
        }

        #endregion

        #endregion

        #region Event

        /// <summary>
        /// 遅延後に入力文字列の変更を通知
        /// </summary>
        public event EventHandler<SearchTextChangedEventArgs> TextChanged;

        protected void OnTextChanged(SearchTextChangedEventArgs e)
        {
            // Copying the delegate to a local means the null check and the call use the same
            // handler list.
            EventHandler<SearchTextChangedEventArgs> handler = TextChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region Static Proc

        static SearchTextBox()
        {
            // Points the default style key at this type so the theme style and template for
            // SearchTextBox are found.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SearchTextBox), new FrameworkPropertyMetadata(typeof(SearchTextBox)));
        }

        #endregion

        #region Private Handle

        #region Delay

        /// <summary>
        /// One timer shared by StartCheck, DelayTimer_Tick and Dispose. A DispatcherTimer ticks on
        /// the dispatcher thread, so TextChanged handlers run there.
        /// </summary>
        readonly DispatcherTimer _delayTimer = new DispatcherTimer();

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// constructor
        /// </summary>
        public SearchTextBox()
        {
            // Applying the template on Loaded wires up the ClearButton and SearchText parts by the
            // time the control is shown.
            Loaded += (d, e) =>
            {
                ApplyTemplate();
            };

            Unloaded += SearchTextBox_Unloaded;
        }

        #endregion

        #region Protected Function Of Control

        /// <summary>
        /// コントロールが組み立てられる際に起動する処理
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The parts are wired before the base call.
            SetClearButton();

            SetSearchText();

            base.OnApplyTemplate();
        }

        /// <summary>
        /// コントロールが初期化される際に起動する処理
        /// </summary>
        /// <param name="e">ObjectのInitilizedに付随する情報</param>
        protected override void OnInitialized(EventArgs e)
        {
            // The interval is fixed here from DelayTime, and the Tick handler is attached only
            // once per instance.
            _delayTimer.Interval = TimeSpan.FromMilliseconds(DelayTime);
            _delayTimer.Tick += DelayTimer_Tick;

            base.OnInitialized(e);
        }

        #endregion

        #region Template Initialize

        void SetClearButton()
        {
            if (ClearButton == null)
            {
                ClearButton = (Button)Template.FindName(TP_ClearButton_PART, this);

                ClearButton.Click += (d, e) =>
                {
                    // This goes through OnTextCallback, so the timer starts unless Text was
                    // already empty.
                    Text = string.Empty;
                };
            }
        }

        void SetSearchText()
        {
            if (SearchText == null)
            {
                SearchText = (TextBox)Template.FindName(TP_SearchText_PART, this);

                SearchText.PreviewMouseLeftButtonDown += (d, e) =>
                {
                    // Clicking inside the inner TextBox gives it keyboard focus.
                    SearchText.Focus();
                };

                SearchText.KeyDown += SearchText_KeyDown;
            }
        }

        #endregion

        #region Protected Method

        protected virtual void Dispose()
        {
            // Only the timer is stopped and the Tick handler stays attached, so a control that is
            // loaded again can still raise TextChanged.
            _delayTimer.Stop();
        }

        #endregion

        #region Private Method Of Timer

        void DelayTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first means one pause produces one event. The event carries Text as it is
            // at tick time.
            _delayTimer.Stop();
            OnTextChanged(new SearchTextChangedEventArgs(Text));
        }

        void StartCheck()
        {
            if (_delayTimer.IsEnabled)
            {
                // Stop followed by Start resets the countdown. With a 1000 ms delay, changes at 0,
                // 400 and 800 ms give one TextChanged at about 1800 ms.
                _delayTimer.Stop();
                _delayTimer.Start();
            }
            else
            {
                _delayTimer.Start();
            }

            return;
        }

        #endregion

        #region Private Method Of SearchText

        void SearchText_KeyDown(object sender, KeyEventArgs e)
        {
            // Return restarts the timer even when Text has not changed, so the current text is
            // reported again after the delay.
            if (e.Key == Key.Return)
            {
                StartCheck();
            }

            return;
        }

        #endregion

        #region Other Private Method

        void SearchTextBox_Unloaded(object sender, RoutedEventArgs e)
        {
            Dispose();
        }

        #endregion
    }
}
