/*
 * Defines WPF attached properties that store per-element layout state: a BackRow and BackColumn
 * pair, a zoom flag and a cell status. Each has the standard static Get/Set pair that reads or
 * writes the value on any DependencyObject. Changing IsZoomed also runs a callback that hands the
 * inverse of the new flag to PlayerLayer.SetCustormSpan.
 */
using System.Windows;
using MultiCameraReview.Core.MediaToolKit.LayerManager.Cell;

namespace MultiCameraReview.Core.MediaToolKit.LayerManager.Layout
{
    public class LayOutInfos
    {
        #region Fields

        /// <summary>
        /// Both BackRow and BackColumn default to 0 on elements where they were never set.
        /// </summary>
        public static readonly DependencyProperty BackRowProperty =
            DependencyProperty.RegisterAttached("BackRow", typeof(int), typeof(LayOutInfos), new PropertyMetadata(0));
        public static readonly DependencyProperty BackColumnProperty =
            DependencyProperty.RegisterAttached("BackColumn", typeof(int), typeof(LayOutInfos), new PropertyMetadata(0));
        /// <summary>
        /// The change callback runs only when the effective value actually changes. Setting
        /// IsZoomed to the value it already holds does not call SetCustormSpan again.
        /// </summary>
        public static readonly DependencyProperty IsZoomedProperty =
            DependencyProperty.RegisterAttached("IsZoomed", typeof(bool), typeof(LayOutInfos),
                                                new PropertyMetadata(false, OnIsZoomedPropertyChangedCallBack));
        /// <summary>
        /// Defaults to CellStatues.Mapping for elements never given a status.
        /// </summary>
        public static readonly DependencyProperty CellStatuesProperty =
            DependencyProperty.RegisterAttached("CellStatues", typeof(CellStatues), typeof(LayOutInfos),
                                                new PropertyMetadata(CellStatues.Mapping));

        #endregion Fields

        #region Methods

        public static int GetBackRow(DependencyObject obj)
        {
            return (int)obj.GetValue(BackRowProperty);
        }

        public static void SetBackRow(DependencyObject obj, int value)
        {
            obj.SetValue(BackRowProperty, value);
        }

        public static int GetBackColumn(DependencyObject obj)
        {
            return (int)obj.GetValue(BackColumnProperty);
        }

        public static void SetBackColumn(DependencyObject obj, int value)
        {
            obj.SetValue(BackColumnProperty, value);
        }

        public static bool GetIsZoomed(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsZoomedProperty);
        }

        public static void SetIsZoomed(DependencyObject obj, bool value)
        {
            obj.SetValue(IsZoomedProperty, value);
        }

        private static void OnIsZoomedPropertyChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Passes the negation of the new value: setting IsZoomed true sends false, and false
            // sends true. The element is cast with as, so a DependencyObject that is not a
            // FrameworkElement arrives as null.
            PlayerLayer.SetCustormSpan(d as FrameworkElement, !(bool)e.NewValue);
        }

        public static CellStatues GetCellStatues(DependencyObject obj)
        {
            return (CellStatues)obj.GetValue(CellStatuesProperty);
        }

        public static void SetCellStatues(DependencyObject obj, CellStatues value)
        {
            obj.SetValue(CellStatuesProperty, value);
        }

        #endregion Methods
    }
}
