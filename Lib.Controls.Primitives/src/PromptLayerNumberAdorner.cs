using System.Linq;
using System.Windows;
using System.Windows.Documents;

namespace Lib.Controls.Primitives
{
    /// <summary>
    /// Adorner that puts a PromptNumberLayer badge (DataContext: the element) on a corner of the
    /// element while IsShowNumber is true; NumberAdornerWidth/Height size the badge.
    /// </summary>
    public class PromptLayerNumberAdorner : PromptAdornerBase<PromptNumberLayer>
    {
        public static readonly DependencyProperty IsShowNumberProperty =
            DependencyProperty.RegisterAttached("IsShowNumber", typeof(bool), typeof(PromptLayerNumberAdorner),
                new PropertyMetadata(false, OnIsShowNumberCallback));

        public static readonly DependencyProperty NumberDirectionProperty =
            DependencyProperty.RegisterAttached("NumberDirection", typeof(PromptLayerNumberDirection), typeof(PromptLayerNumberAdorner),
                new PropertyMetadata(PromptLayerNumberDirection.RightUp));

        public static readonly DependencyProperty NumberAdornerWidthProperty =
            DependencyProperty.RegisterAttached("NumberAdornerWidth", typeof(double), typeof(PromptLayerNumberAdorner), new PropertyMetadata(20d));

        public static readonly DependencyProperty NumberAdornerHeightProperty =
            DependencyProperty.RegisterAttached("NumberAdornerHeight", typeof(double), typeof(PromptLayerNumberAdorner), new PropertyMetadata(20d));

        private static void OnIsShowNumberCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as FrameworkElement;
            if (element == null) return;
            var layer = AdornerLayer.GetAdornerLayer(element);
            if (layer == null) return;
            if ((bool) e.NewValue)
            {
                layer.Add(new PromptLayerNumberAdorner(element));
            }
            else
            {
                var adorners = layer.GetAdorners(element);
                if (adorners != null)
                {
                    adorners.Where(p => p is PromptLayerNumberAdorner).ToList().ForEach(layer.Remove);
                }
            }
        }

        public static bool GetIsShowNumber(DependencyObject obj)
        {
            return (bool) obj.GetValue(IsShowNumberProperty);
        }

        public static void SetIsShowNumber(DependencyObject obj, bool value)
        {
            obj.SetValue(IsShowNumberProperty, value);
        }

        public static PromptLayerNumberDirection GetNumberDirection(DependencyObject obj)
        {
            return (PromptLayerNumberDirection) obj.GetValue(NumberDirectionProperty);
        }

        public static void SetNumberDirection(DependencyObject obj, PromptLayerNumberDirection value)
        {
            obj.SetValue(NumberDirectionProperty, value);
        }

        public static double GetNumberAdornerWidth(DependencyObject obj)
        {
            return (double) obj.GetValue(NumberAdornerWidthProperty);
        }

        public static void SetNumberAdornerWidth(DependencyObject obj, double value)
        {
            obj.SetValue(NumberAdornerWidthProperty, value);
        }

        public static double GetNumberAdornerHeight(DependencyObject obj)
        {
            return (double) obj.GetValue(NumberAdornerHeightProperty);
        }

        public static void SetNumberAdornerHeight(DependencyObject obj, double value)
        {
            obj.SetValue(NumberAdornerHeightProperty, value);
        }

        public PromptLayerNumberAdorner(UIElement adornedElement) : base(adornedElement)
        {
            AddChild(new PromptNumberLayer
            {
                DataContext = adornedElement,
                NumberDirection = GetNumberDirection(adornedElement)
            });
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            LayerUIElement.Arrange(new Rect(finalSize));
            return base.ArrangeOverride(finalSize);
        }
    }
}
