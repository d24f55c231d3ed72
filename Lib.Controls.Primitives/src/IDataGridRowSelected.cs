namespace Lib.Controls.Primitives
{
    /// <summary>
    /// A DataGrid row item that keeps whether its row is selected.
    /// </summary>
    public interface IDataGridRowSelected
    {
        bool IsDataGridRowSelected { get; set; }
    }
}
