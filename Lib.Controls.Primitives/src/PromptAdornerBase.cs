using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Lib.Controls.Primitives
{
    /// <summary>
    /// Adorner that shows one control of type T (its LayerUIElement) over the adorned element.
    /// The CustomPromptPlacementCallback attached property lets the caller place it.
    /// </summary>
    public abstract class PromptAdornerBase<T> : Adorner where T : FrameworkElement
    {
        public static readonly DependencyProperty CustomPromptPlacementCallbackProperty =
            DependencyProperty.RegisterAttached("CustomPromptPlacementCallback", typeof(CustomPromptPlacementCallback),
                typeof(PromptAdornerBase<T>), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static CustomPromptPlacementCallback GetCustomPromptPlacementCallback(DependencyObject obj)
        {
            return (CustomPromptPlacementCallback) obj.GetValue(CustomPromptPlacementCallbackProperty);
        }

        public static void SetCustomPromptPlacementCallback(DependencyObject obj, CustomPromptPlacementCallback value)
        {
            obj.SetValue(CustomPromptPlacementCallbackProperty, value);
        }

        protected PromptAdornerBase(UIElement adornedElement) : base(adornedElement)
        {
        }

        protected T LayerUIElement { get; private set; }

        protected void AddChild(T control)
        {
            LayerUIElement = control;
            // The placement callback set on the adorned element reaches the adorner through it.
            SetCustomPromptPlacementCallback(this, GetCustomPromptPlacementCallback(AdornedElement));
            AddVisualChild(control);
            AddLogicalChild(control);
        }

        protected override int VisualChildrenCount
        {
            get { return LayerUIElement == null ? 0 : 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return LayerUIElement;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            LayerUIElement?.Measure(constraint);
            return AdornedElement.RenderSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            return finalSize;
        }
    }
}
