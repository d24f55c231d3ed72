/*
 * A message-box overlay control that looks up its OK and Cancel buttons, an emphasis rectangle and
 * a closing storyboard from its template, then reports which button was pressed. A click starts
 * the close animation on the rectangle and a 300 ms dispatcher timer that carries the result in
 * its Tag. When the timer ticks, it stops, raises CompletedResult, and clears the IsShowMsgBox
 * value on the element held as DataContext.
 */
using Lib.AppLog;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;
namespace Lib.Controls.Primitives
{
    [TemplatePart(Name = TP_ButtonOk_PART, Type = typeof(Button))]
    [TemplatePart(Name = TP_ButtonCancel_PART, Type = typeof(Button))]
    [TemplatePart(Name = TP_Rect_PART, Type = typeof(Button))]
    public class AdornerMessageBoxControl : Overlay
    {
        //按钮的模板定义名字常量
        private const string TP_ButtonOk_PART = "btnOk"; //定义模板中控件的默认名字
        private const string TP_ButtonCancel_PART = "btnCancel"; //定义模板中控件的默认名字
        private const string TP_Rect_PART = "RectForAdornerMsgBox"; //定义模板中强调区域Rect的默认名字
        private const string TP_UnLoadAnimation_PART_Key = "UnLoadAnimation"; //定义模板中关闭动画Storyboard的默认键名字

        private Button ButtonOk { get; set; }
        private Button ButtonCancel { get; set; }
        private Rectangle Rect { get; set; }
        private Storyboard CloseAnimation { get; set; }

        static AdornerMessageBoxControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(AdornerMessageBoxControl), new FrameworkPropertyMetadata(typeof(AdornerMessageBoxControl)));
        }

        public AdornerMessageBoxControl()
        {
            // Applies the template on load so that OnApplyTemplate runs and the parts are looked
            // up before the user can click.
            this.Loaded += (d, e) =>
            {
                this.ApplyTemplate();
            };
        }

        /// <summary>
        /// 模板中控件加载函数
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The rectangle and storyboard are fetched before the buttons are wired, so both are
            // already looked up when a click tries to start the close animation.
            SetRect();
            SetCloseAnimation();
            SetButton();
            base.OnApplyTemplate();
        }

        private void SetRect()
        {
            if (this.Rect == null)
            {
                // A template without this part leaves Rect null, and BeginCloseAnimation then
                // skips the animation.
                this.Rect = (Rectangle)this.Template.FindName(TP_Rect_PART, this);
            }
        }

        private void SetCloseAnimation()
        {
            if (this.CloseAnimation==null)
            {
                // The storyboard is read from the template's own resources by key, and a missing
                // key leaves it null.
                this.CloseAnimation = (Storyboard)this.Template.Resources[TP_UnLoadAnimation_PART_Key];
            }
        }

        private void BeginCloseAnimation()
        {
            try
            {
                // If either the storyboard or the rectangle is missing, the box still closes when
                // the timer ticks, just without animating.
                if (this.CloseAnimation!=null&&this.Rect!=null)
                {
                    this.CloseAnimation.Begin(this.Rect);
                }
            }
            catch (Exception ex)
            {
                Logger.Info("UI", "CloseStory error-AdornerMessageBoxControl", ex);
            }
        }

        private void SetButton()
        {
            // Each button is looked up and wired only while its field is still null, so applying
            // the template again adds no second Click handler.
            if (this.ButtonOk == null)
            {
                this.ButtonOk = (Button)this.Template.FindName(TP_ButtonOk_PART, this);
                this.ButtonOk.Click += ButtonOk_Click;
            }

            if (this.ButtonCancel == null)
            {
                this.ButtonCancel = (Button)this.Template.FindName(TP_ButtonCancel_PART, this);

                this.ButtonCancel.Click += ButtonCancel_Click;
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            CloseTimer(AdornerMessageBoxResult.Cancel);
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            CloseTimer(AdornerMessageBoxResult.Ok);
        }

        /// <summary>
        /// 创建时钟
        /// </summary>
        /// <param name="result"></param>
        private void CloseTimer(AdornerMessageBoxResult result)
        {
            // The Tag lets the single shared Tick handler know which result this timer belongs to,
            // since each click creates its own timer.
            DispatcherTimer dispatcherTimer = new DispatcherTimer()
            {
                Interval=TimeSpan.FromMilliseconds(300),
                Tag= result
            };
            dispatcherTimer.Tick += DispatcherTimer_Tick;
            BeginCloseAnimation();
            dispatcherTimer.Start();
        }

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            var disTimer = (DispatcherTimer)sender;
            // Stopping and unsubscribing makes each timer fire only once.
            disTimer.Stop();
            disTimer.Tick -= DispatcherTimer_Tick;
            OnCompletedResult(new CompletedResultEventArgs((AdornerMessageBoxResult)disTimer.Tag));
            var element = this.DataContext as UIElement;
            if (element!=null)
            {
                AdornerMessageBox.SetIsShowMsgBox(element, false);
            }
        }

        public event EventHandler<CompletedResultEventArgs> CompletedResult;

        /// <summary>
        /// 激发完成事件携带数据
        /// </summary>
        /// <param name="e"></param>
        public void OnCompletedResult(CompletedResultEventArgs e)
        {
            // With no subscribers, raising the event does nothing.
            CompletedResult?.Invoke(this,e);
        }
    }
}
