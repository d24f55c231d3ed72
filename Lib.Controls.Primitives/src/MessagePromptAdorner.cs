/*
 * Shows a MessagePrompt over any FrameworkElement whose attached IsOpenMessagePrompt property
 * turns true, and removes it when the property turns false. The change callback adds a
 * MessagePromptAdorner to the element's adorner layer at once. If the element has no layer yet, it
 * waits for the element's Loaded event and adds the adorner then. Each adorner hosts one
 * MessagePrompt whose DataContext is the adorned element. The prompt is centred unless a placement
 * callback is attached to the adorner.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using Lib.Base;

namespace Lib.Controls.Primitives
{
    public class MessagePromptAdorner : PromptAdornerBase<MessagePrompt>
    {
        /// <summary>
        /// The callback runs only when the value actually changes, so each false-to-true change
        /// adds one adorner and each true-to-false change removes them.
        /// </summary>
        public static readonly DependencyProperty IsOpenMessagePromptProperty =
            DependencyProperty.RegisterAttached("IsOpenMessagePrompt", typeof(bool), typeof(MessagePromptAdorner),
                new PropertyMetadata(false, OnIsOpenMessagePromptCallback));

        public static readonly DependencyProperty PromptTextProperty =
            DependencyProperty.RegisterAttached("PromptText", typeof(string), typeof(MessagePromptAdorner),
                null);

        public static readonly DependencyProperty IsManualRemoveProperty =
            DependencyProperty.RegisterAttached("IsManualRemove", typeof(bool), typeof(MessagePromptAdorner),
                new PropertyMetadata(false));

        private static void OnIsOpenMessagePromptCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var frameworkElement = d as FrameworkElement;
            if (frameworkElement == null) return;

            if (e.NewValue.ToBoolean())
            {
                var layer = AdornerLayer.GetAdornerLayer(frameworkElement);
                if (layer != null)
                {
                    var adorner = new MessagePromptAdorner(frameworkElement);
                    layer.Add(adorner);
                }
                else
                {
                    // No adorner layer is found until the element sits under one in the visual
                    // tree, so creating the adorner waits for Loaded.
                    frameworkElement.Loaded += source_Loaded;
                }
            }
            else
            {
                // Unhooking first cancels a waiting creation, so closing before the element loads
                // leaves no adorner behind.
                frameworkElement.Loaded -= source_Loaded;
                var layer = AdornerLayer.GetAdornerLayer(frameworkElement);
                if (layer != null)
                {
                    var adorners = layer.GetAdorners(frameworkElement);
                    if (adorners != null)
                    {
                        // Only MessagePromptAdorner instances are removed; other adorners on the
                        // same element, such as overlays, stay in place.
                        var list = adorners.Where(p => p is MessagePromptAdorner).ToList();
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
            // The handler detaches itself so the adorner is created once, on the first load only.
            result.Loaded -= source_Loaded;

            var progressAdorner = new MessagePromptAdorner(result);
            AdornerLayer.GetAdornerLayer(result).Add(progressAdorner);
        }

        public static bool GetIsOpenMessagePrompt(DependencyObject obj)
        {
            return (bool) obj.GetValue(IsOpenMessagePromptProperty);
        }

        public static void SetIsOpenMessagePrompt(DependencyObject obj, bool value)
        {
            obj.SetValue(IsOpenMessagePromptProperty, value);
        }

        public static string GetPromptText(DependencyObject obj)
        {
            return (string) obj.GetValue(PromptTextProperty);
        }

        public static void SetPromptText(DependencyObject obj, string value)
        {
            obj.SetValue(PromptTextProperty, value);
        }

        public static bool GetIsManualRemove(DependencyObject obj)
        {
            return (bool) obj.GetValue(IsManualRemoveProperty);
        }

        public static void SetIsManualRemove(DependencyObject obj, bool value)
        {
            obj.SetValue(IsManualRemoveProperty, value);
        }

        public MessagePromptAdorner(UIElement adornedElement) : base(adornedElement)
        {
            // The adorned element becomes the prompt's DataContext, so bindings inside the prompt
            // resolve against that element and its attached properties.
            var control = new MessagePrompt
            {
                DataContext = adornedElement
            };
            AddChild(control);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // A placement callback attached to this adorner takes priority over centring and
            // receives the available size and the prompt's desired size.
            var callback = GetCustomPromptPlacementCallback(this);
            if (callback != null)
            {
                var rect = callback(finalSize, LayerUIElement.DesiredSize);
                LayerUIElement.Arrange(rect);
            }
            else
            {
                // Centres the prompt: with a final size of 200 by 100 and a desired size of 80 by
                // 20, it is arranged at x 60, y 40.
                double x = (finalSize.Width - LayerUIElement.DesiredSize.Width) / 2;
                double y = (finalSize.Height - LayerUIElement.DesiredSize.Height) / 2;
                LayerUIElement.Arrange(new Rect(x, y, LayerUIElement.DesiredSize.Width, LayerUIElement.DesiredSize.Height));
            }

            return base.ArrangeOverride(finalSize);
        }
    }
}
