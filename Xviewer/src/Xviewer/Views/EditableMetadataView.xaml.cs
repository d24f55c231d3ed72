/*
 * Code-behind for the editable metadata view; it only loads its XAML content.
 */
using System.Windows.Controls;

namespace Xviewer.Views
{
    public partial class EditableMetadataView : UserControl
    {
        public EditableMetadataView()
        {
            InitializeComponent();
        }
    }
}
