/*
 * Trigger action that opens the Windows Forms folder dialog, starting at the Desktop, and writes
 * the chosen path into the target TextBox. Cancelling leaves the text unchanged, and the trigger
 * parameter is ignored.
 */
using System;
using System.Windows.Forms;
using System.Windows.Interactivity;

namespace Lib.Controls.Primitives
{
    public class SelectedPathTargetedTriggerAction : TargetedTriggerAction<System.Windows.Controls.TextBox>
    {
        protected override void Invoke(object parameter)
        {
            var dialog = new FolderBrowserDialog
            {
                RootFolder = Environment.SpecialFolder.Desktop
            };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Target.Text = dialog.SelectedPath;
            }
        }
    }
}
