/*
 * Supplies the About view with its caption, a version line and button text, and a command that
 * opens a support address passed in from the view. The command is enabled only when its parameter
 * is a well-formed absolute URI. Running it prefers a mail client found at one of two fixed
 * install paths and sends the application log along; otherwise it hands the URI to the system to
 * open.
 */
using System;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Xviewer.Log;
using System.Diagnostics;
using Xviewer.Metadata;

namespace Xviewer.ViewModels
{
    public class AboutViewModel : ViewModelBase
    {
        public ICommand RequestNavigatecommand { get; set; }

        string m_Caption = SerializedMessages.Messages.Instance.AboutCaption;
        public string Caption { get { return m_Caption; } }


        string m_Version = "";
        public string Version { get { return m_Version; } }

        string m_UserManualButtonMessage = SerializedMessages.Messages.Instance.AboutUserManualButton;
        public string UserManualButtonMessage
        {
            get
            {
                return m_UserManualButtonMessage;
            }
        }

        public ICommand UserManualCommand { get; set; }

        public AboutViewModel()
        {
            // The localized AboutVersion text is used as a format string, with the application
            // version filling its {0} placeholder.
            this.m_Version = string.Format(SerializedMessages.Messages.Instance.AboutVersion, MetadataReadWriter._appVersion);

            // The view supplies the command parameter, and the second delegate decides whether the
            // bound control is enabled.
            this.RequestNavigatecommand = new RelayCommand<object>(
                                                param => this.ExecuteRequestNavigatecommand(param),
                                                param => this.CanExecuteRequestNavigatecommand(param));
        }

        private void ExecuteRequestNavigatecommand(object param)
        {
            if (param != null)
            {
                // The cast throws if the view binds a parameter that is not a string.
                string support = (string)param;
                // Launch it only if the mail client exists
                if (System.IO.File.Exists(@"C:\Program Files (x86)\Microsoft Office\Office12\outlook.exe"))
                {
                    // The 32-bit install path is checked before the 64-bit one. The first client
                    // found is started with arguments that attach a fixed log file path and pass
                    // the parameter on to it.
                    Process email = new Process();
                    email.StartInfo.FileName = @"C:\Program Files (x86)\Microsoft Office\Office12\outlook.exe";
                    email.StartInfo.Arguments = String.Format("/a C:\\FabrikamLogs\\Xviewer\\Log\\Xviewer.log /c ipm.note /m {0}", support);
                    email.Start();
                }
                else if (System.IO.File.Exists(@"C:\Program Files\Microsoft Office\Office12\outlook.exe"))
                {
                    Process email = new Process();
                    email.StartInfo.FileName = @"C:\Program Files\Microsoft Office\Office12\outlook.exe";
                    email.StartInfo.Arguments = String.Format("/a C:\\FabrikamLogs\\Xviewer\\Log\\Xviewer.log /c ipm.note /m {0}", support);
                    email.Start();
                }
                else
                {
                    // With no client at either path, the URI itself is started; with shell
                    // execution, this opens the handler registered for its scheme.
                    Process.Start(new ProcessStartInfo(support));
                }
            }
        }

        private bool CanExecuteRequestNavigatecommand(object param)
        {
            // A null parameter yields false, so the command stays disabled until the view supplies
            // a string that parses as an absolute URI; a parameter that is not a string makes the
            // cast throw.
            return Uri.IsWellFormedUriString((string)param, UriKind.Absolute);
        }

    }
}
