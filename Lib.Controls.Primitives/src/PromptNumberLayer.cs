/*
 * Positions a number badge at one corner of an adorned element. On each arrange pass it takes that
 * element from DataContext and sizes itself from values PromptLayerNumberAdorner keeps for it. It
 * then aligns to the corner chosen by NumberDirection and shifts outward by half its size, so the
 * badge straddles that corner.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Lib.Controls.Primitives
{
    public class PromptNumberLayer : Control
    {
        static PromptNumberLayer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PromptNumberLayer), new FrameworkPropertyMetadata(typeof(PromptNumberLayer)));
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // DataContext must hold a UIElement, or this cast throws.
            var adorned = (UIElement)DataContext;
            Width = PromptLayerNumberAdorner.GetNumberAdornerWidth(adorned);
            Height = PromptLayerNumberAdorner.GetNumberAdornerHeight(adorned);

            // Half sizes give the outward shift. For a 20×16 badge in RightUp, it aligns top-right
            // and moves +10 in X and -8 in Y, so its centre lands on the corner.
            var halfWidth = Width / 2;
            var halfHeight = Height / 2;

            var translateTransform = new TranslateTransform();

            // A value outside these four cases keeps the current alignment and applies a zero
            // shift.
            switch (NumberDirection)
            {
                case PromptLayerNumberDirection.RightUp:
                    HorizontalAlignment = HorizontalAlignment.Right;
                    VerticalAlignment = VerticalAlignment.Top;
                    translateTransform.X = halfWidth;
                    translateTransform.Y = -halfHeight;
                    break;
                case PromptLayerNumberDirection.RightDown:
                    HorizontalAlignment = HorizontalAlignment.Right;
                    VerticalAlignment = VerticalAlignment.Bottom;
                    translateTransform.X = halfWidth;
                    translateTransform.Y = halfHeight;
                    break;
                case PromptLayerNumberDirection.LeftUp:
                    HorizontalAlignment = HorizontalAlignment.Left;
                    VerticalAlignment = VerticalAlignment.Top;
                    translateTransform.X = -halfWidth;
                    translateTransform.Y = -halfHeight;
                    break;
                case PromptLayerNumberDirection.LeftDown:
                    HorizontalAlignment = HorizontalAlignment.Left;
                    VerticalAlignment = VerticalAlignment.Bottom;
                    translateTransform.X = -halfWidth;
                    translateTransform.Y = halfHeight;
                    break;
            }

            // A new transform is built on every pass, so the offset follows any change in size.
            RenderTransform = translateTransform;

            return base.ArrangeOverride(arrangeBounds);
        }

        /// <summary>
        /// This is a plain property, so setting it does not by itself trigger a new arrange.
        /// </summary>
        public PromptLayerNumberDirection NumberDirection { get; set; }

    }
}
