using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace MultiCameraReview.Common
{
    /// <summary>
    /// Trigger action that runs Command with the arguments of the event that fired, typed as
    /// TEventArgsType.
    /// </summary>
    public abstract class MapEventToCommandBase<TEventArgsType> : TriggerAction<FrameworkElement>
        where TEventArgsType : EventArgs
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(MapEventToCommandBase<TEventArgsType>), new PropertyMetadata(null));

        protected MapEventToCommandBase()
        {
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            var command = Command;
            var args = parameter as TEventArgsType;
            if (command != null && command.CanExecute(args))
            {
                command.Execute(args);
            }
        }
    }
}
