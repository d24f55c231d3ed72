namespace MCR.Plugins.Truck.Core.Logger
{
    /// <summary>
    /// Which plug-in writes the log; names its folder and category.
    /// </summary>
    public enum LogFileType
    {
        TruckManager
    }
}
