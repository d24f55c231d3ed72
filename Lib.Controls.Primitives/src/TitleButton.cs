/*
 * Makes a button that flips a selected state on each click and raises SelectedChanged whenever
 * that state changes, from a click or from code.
 */
using Lib.Base;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Lib.Controls.Primitives
{
    public class TitleButton : Button
    {
        private void OnIsSelecetedCallback(object newValue)
        {
            OnSelectedChanged(new SelectedChangedEventArgs(newValue.ToBoolean()));
        }

        /// <summary>
        /// Static hook required by the property metadata; forwards to the instance overload.
        /// </summary>
        private static void OnIsSelecetedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TitleButton)d).OnIsSelecetedCallback(e.NewValue);
        }

        /// <summary>
        /// Defaults to false; the callback runs only when the value actually changes, so setting
        /// the same value raises nothing.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(TitleButton), new PropertyMetadata(false, OnIsSelecetedCallback));

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        static TitleButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TitleButton), new FrameworkPropertyMetadata(typeof(TitleButton)));
        }

        protected override void OnClick()
        {
            // Flipped before base.OnClick, so SelectedChanged handlers run before Click handlers.
            IsSelected = !IsSelected;

            base.OnClick();
        }



        public event EventHandler<SelectedChangedEventArgs> SelectedChanged;

        private void OnSelectedChanged(SelectedChangedEventArgs e)
        {
            var handler = SelectedChanged;
            handler?.Invoke(this, e);
        }
    }
}
