/*
 * Code-behind for the metadata view; it only loads its XAML content.
 */
using System.Windows.Controls;

namespace Xviewer.Views
{
    public partial class MetadataView : UserControl
    {
        public MetadataView()
        {
            InitializeComponent();
        }
    }
}
