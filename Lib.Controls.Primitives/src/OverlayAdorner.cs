/*
 * Covers any FrameworkElement with an Overlay while its attached IsOpenOverlay property is true.
 * The change callback adds an adorner at once if the element has an adorner layer, and otherwise
 * on the element's first Loaded event. It removes every OverlayAdorner from the layer when the
 * property turns false. The overlay is sized to the adorned element, and CloseOverlay lets it fade
 * out before it clears the property itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using Lib.Base;

namespace Lib.Controls.Primitives
{
    public class OverlayAdorner : PromptAdornerBase<Overlay>
    {
        public static readonly DependencyProperty IsOpenOverlayProperty =
            DependencyProperty.RegisterAttached("IsOpenOverlay", typeof(bool), typeof(OverlayAdorner),
                new PropertyMetadata(false, OnOverlayAdornerCallback));

        private static void OnOverlayAdornerCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var frameworkElement = d as FrameworkElement;
            if (frameworkElement == null) return;

            if (e.NewValue.ToBoolean())
            {
                var layer = AdornerLayer.GetAdornerLayer(frameworkElement);
                if (layer != null)
                {
                    var adorner = new OverlayAdorner(frameworkElement);
                    layer.Add(adorner);
                }
                else
                {
                    frameworkElement.Loaded += source_Loaded;
                }
            }
            else
            {
                // Clearing the property also cancels a waiting Loaded handler, so an overlay
                // closed before loading is never created.
                frameworkElement.Loaded -= source_Loaded;
                var layer = AdornerLayer.GetAdornerLayer(frameworkElement);
                if (layer != null)
                {
                    var adorners = layer.GetAdorners(frameworkElement);
                    if (adorners != null)
                    {
                        var list = adorners.Where(p => p is OverlayAdorner).ToList();
                        if (list.Any())
                        {
                            list.ForEach(layer.Remove);
                        }
                    }
                }
            }
        }

        private static void source_Loaded(object sender, RoutedEventArgs e)
        {
            var result = (FrameworkElement) sender;
            result.Loaded -= source_Loaded;

            var progressAdorner = new OverlayAdorner(result);
            AdornerLayer.GetAdornerLayer(result).Add(progressAdorner);
        }

        public static bool GetIsOpenOverlay(DependencyObject obj)
        {
            return (bool) obj.GetValue(IsOpenOverlayProperty);
        }

        public static void SetIsOpenOverlay(DependencyObject obj, bool value)
        {
            obj.SetValue(IsOpenOverlayProperty, value);
        }

        public OverlayAdorner(UIElement adornedElement) : base(adornedElement)
        {
            var control = new Overlay
            {
                DataContext = adornedElement
            };
            AddChild(control);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The base arrangement runs first, so the arrangement below, at origin 0,0 and sized
            // to the adorned element's actual width and height, is the one that takes effect.
            var result = base.ArrangeOverride(finalSize);

            if (LayerUIElement != null)
            {
                var element = (FrameworkElement) AdornedElement;
                LayerUIElement.Arrange(new Rect(0, 0, element.ActualWidth, element.ActualHeight));
            }

            return result;
        }

        public void CloseOverlay()
        {
            // Removal is indirect: the overlay fades out and then sets IsOpenOverlay to false,
            // whose callback removes this adorner.
            LayerUIElement.StartCloseAnimation();
        }
    }
}
