/*
 * Backs a message dialog: the constructor stores the text to show, Caption comes from the shared
 * Messages instance, and OK runs a command that closes the main window.
 */
using GalaSoft.MvvmLight;
using SerializedMessages;
using System.Windows.Input;

using GalaSoft.MvvmLight.Command;

namespace Xviewer.ViewModels
{
    class MoreThanFourInstancesViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// The constructor always overwrites this default, even with null.
        /// </summary>
        private string m_Message = "Error";
        public ICommand OKCommand { get; set; }
        
        public string Message
        {
            get { return m_Message; }
        }

        private string m_Caption = Messages.Instance.Caption;

        public string Caption
        {
            get { return m_Caption; }
        }

        #endregion

        public MoreThanFourInstancesViewModel(string message) 
        {
            m_Message = message;
            
            OKCommand = new RelayCommand(ExecuteOKCommand, () => true);
        }

        #region Methods
        public void ExecuteOKCommand()
        {
            // Closes the application's main window, which need not be the window bound to this
            // view model.
            System.Windows.Application.Current.MainWindow.Close();
            
        }
        #endregion
    }
}
