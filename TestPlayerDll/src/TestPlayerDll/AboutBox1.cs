using System;
using System.Reflection;
using System.Windows.Forms;

namespace TestPlayerDll
{
    /// <summary>
    /// The About box of the system menu: the program's name and version.
    /// </summary>
    public class AboutBox1 : Form
    {
        public AboutBox1()
        {
            AssemblyName name = Assembly.GetExecutingAssembly().GetName();
            Text = "About " + name.Name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size( 300, 110 );
            Label label = new Label();
            label.Text = name.Name + Environment.NewLine + "Version " + name.Version;
            label.SetBounds( 12, 12, 276, 50 );
            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.SetBounds( 213, 75, 75, 23 );
            okButton.Click += ( sender, e ) => Close();
            Controls.Add( label );
            Controls.Add( okButton );
            AcceptButton = okButton;
        }
    }
}
