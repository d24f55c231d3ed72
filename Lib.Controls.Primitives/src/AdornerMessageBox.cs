using System;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using Lib.Base;

namespace Lib.Controls.Primitives
{
    /// <summary>
    /// Adorner that covers the element on which IsShowMsgBox is set with an AdornerMessageBoxControl
    /// (its DataContext is the element); the other attached properties carry the text, buttons and
    /// the handler of the result.
    /// </summary>
    public class AdornerMessageBox : PromptAdornerBase<AdornerMessageBoxControl>
    {
        public static readonly DependencyProperty IsShowMsgBoxProperty =
            DependencyProperty.RegisterAttached("IsShowMsgBox", typeof(bool), typeof(AdornerMessageBox),
                new PropertyMetadata(false, OnIsShowMsgBoxCallback));

        public static readonly DependencyProperty MsgBoxTextProperty =
            DependencyProperty.RegisterAttached("MsgBoxText", typeof(string), typeof(AdornerMessageBox), null);

        public static readonly DependencyProperty MsgBoxButtonProperty =
            DependencyProperty.RegisterAttached("MsgBoxButton", typeof(AdornerMessageBoxButtonEx), typeof(AdornerMessageBox),
                new PropertyMetadata(AdornerMessageBoxButtonEx.OkCancel));

        public static readonly DependencyProperty MsgBoxButtonOkContentProperty =
            DependencyProperty.RegisterAttached("MsgBoxButtonOkContent", typeof(string), typeof(AdornerMessageBox), null);

        public static readonly DependencyProperty MsgBoxButtonCancelContentProperty =
            DependencyProperty.RegisterAttached("MsgBoxButtonCancelContent", typeof(string), typeof(AdornerMessageBox), null);

        public static readonly DependencyProperty CompletedResultProperty =
            DependencyProperty.RegisterAttached("CompletedResult", typeof(EventHandler<CompletedResultEventArgs>), typeof(AdornerMessageBox), null);

        private static void OnIsShowMsgBoxCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as FrameworkElement;
            if (element == null) return;

            var layer = AdornerLayer.GetAdornerLayer(element);
            if (layer == null) return;
            if (e.NewValue.ToBoolean())
            {
                layer.Add(new AdornerMessageBox(element));
            }
            else
            {
                var adorners = layer.GetAdorners(element);
                if (adorners != null)
                {
                    adorners.Where(p => p is AdornerMessageBox).ToList().ForEach(layer.Remove);
                }
            }
        }

        public static bool GetIsShowMsgBox(DependencyObject obj)
        {
            return (bool) obj.GetValue(IsShowMsgBoxProperty);
        }

        public static void SetIsShowMsgBox(DependencyObject obj, bool value)
        {
            obj.SetValue(IsShowMsgBoxProperty, value);
        }

        public static string GetMsgBoxText(DependencyObject obj)
        {
            return (string) obj.GetValue(MsgBoxTextProperty);
        }

        public static void SetMsgBoxText(DependencyObject obj, string value)
        {
            obj.SetValue(MsgBoxTextProperty, value);
        }

        public static AdornerMessageBoxButtonEx GetMsgBoxButton(DependencyObject obj)
        {
            return (AdornerMessageBoxButtonEx) obj.GetValue(MsgBoxButtonProperty);
        }

        public static void SetMsgBoxButton(DependencyObject obj, AdornerMessageBoxButtonEx value)
        {
            obj.SetValue(MsgBoxButtonProperty, value);
        }

        public static string GetMsgBoxButtonOkContent(DependencyObject obj)
        {
            return (string) obj.GetValue(MsgBoxButtonOkContentProperty);
        }

        public static void SetMsgBoxButtonOkContent(DependencyObject obj, string value)
        {
            obj.SetValue(MsgBoxButtonOkContentProperty, value);
        }

        public static string GetMsgBoxButtonCancelContent(DependencyObject obj)
        {
            return (string) obj.GetValue(MsgBoxButtonCancelContentProperty);
        }

        public static void SetMsgBoxButtonCancelContent(DependencyObject obj, string value)
        {
            obj.SetValue(MsgBoxButtonCancelContentProperty, value);
        }

        public static EventHandler<CompletedResultEventArgs> GetCompletedResult(DependencyObject obj)
        {
            return (EventHandler<CompletedResultEventArgs>) obj.GetValue(CompletedResultProperty);
        }

        public static void SetCompletedResult(DependencyObject obj, EventHandler<CompletedResultEventArgs> value)
        {
            obj.SetValue(CompletedResultProperty, value);
        }

        public AdornerMessageBox(UIElement adornedElement) : base(adornedElement)
        {
            var control = new AdornerMessageBoxControl
            {
                DataContext = adornedElement
            };
            var handler = GetCompletedResult(adornedElement);
            if (handler != null)
            {
                control.CompletedResult += handler;
            }
            AddChild(control);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The box covers the whole adorned element.
            LayerUIElement.Arrange(new Rect(finalSize));
            return base.ArrangeOverride(finalSize);
        }
    }
}
