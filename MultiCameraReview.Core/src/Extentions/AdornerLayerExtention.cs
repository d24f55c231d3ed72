/*
 * Extension methods that look up, add, remove or act on adorners of a chosen Adorner type on an
 * element's AdornerLayer. Only FrameworkElement targets are handled; any other DependencyObject is
 * ignored, so lookups find nothing and adding does nothing. ExistAdorner and ModifyAdorner both go
 * through the private GetAdorner, which returns the matching adorners together with their layer.
 * RemoveAdorner is ModifyAdorner with a callback that removes each match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;

namespace MultiCameraReview.Core.Extentions
{
    public static class AdornerLayerExtention
    {
        public static bool ExistAdorner<T>(this DependencyObject dependencyObject) where T : Adorner
        {
            AdornerLayer layer;
            // Any adorner of type T or of a type derived from it counts; the layer itself is not
            // needed here.
            return dependencyObject.GetAdorner<T>(out layer).Any();
        }

        public static void AddAdorner<T>(this DependencyObject dependencyObject, T adorner) where T : Adorner
        {
            var element = dependencyObject as FrameworkElement;
            if (element != null)
            {
                var layer = AdornerLayer.GetAdornerLayer(element);
                if (layer != null)
                {
                    // There is no duplicate check, so adding a second adorner of type T puts both
                    // on the layer.
                    layer.Add(adorner);
                }
                else
                {
                    // With no adorner layer yet, adding waits for Loaded. The handler removes
                    // itself once it has run.
                    RoutedEventHandler handler = null;
                    // If there is still no layer after Loaded, the recursive call subscribes again
                    // and waits for the next Loaded.
                    handler = (s, e) => { element.Loaded -= handler; element.AddAdorner(adorner); };
                    element.Loaded += handler;
                }
            }
        }

        public static void RemoveAdorner<T>(this DependencyObject dependencyObject) where T : Adorner
        {
            dependencyObject.ModifyAdorner<T>((p, k) => { p.Remove(k); });
        }

        private static List<T> GetAdorner<T>(this DependencyObject dependencyObject, out AdornerLayer layer)
            where T : Adorner
        {
            layer = null;
            var element = dependencyObject as FrameworkElement;
            if (element != null)
            {
                layer = AdornerLayer.GetAdornerLayer(element);
                if (layer != null)
                {
                    var adorners = layer.GetAdorners(element);
                    if (adorners != null && adorners.Any())
                    {
                        var resultTemp = adorners.Where(p => p is T);
                        var result = resultTemp as IList<Adorner> ?? resultTemp.ToList();
                        if (result.Any())
                        {
                            return result.Cast<T>().ToList();
                        }
                    }
                }
            }

            // Callers always get a list, empty when nothing matches, never null.
            return new List<T>();
        }

        public static void ModifyAdorner<T>(this DependencyObject dependencyObject, Action<AdornerLayer, T> callAction)
            where T : Adorner
        {
            AdornerLayer layer;
            List<T> result = dependencyObject.GetAdorner<T>(out layer);
            if (result.Any())
            {
                // The list is built before any callback runs, so removing adorners from the layer
                // inside the callback does not disturb this loop.
                result.ForEach(p => { callAction(layer, p); });
            }
        }
    }
}
