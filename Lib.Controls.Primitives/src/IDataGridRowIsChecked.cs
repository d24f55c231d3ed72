namespace Lib.Controls.Primitives
{
    /// <summary>
    /// A DataGrid row item with a check box.
    /// </summary>
    public interface IDataGridRowIsChecked
    {
        bool IsChecked { get; set; }
    }
}
