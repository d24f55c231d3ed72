namespace LorviVel
{
    /// <summary>
    /// Creates the ITorbetorXmlUpdater of a TORBETOR XML file.
    /// </summary>
    public static class TorbetorXmlUpdaterFactory
    {
        public static ITorbetorXmlUpdater CreateFromPath(string path)
        {
            return new TorbetorXmlUpdater(path);
        }
    }
}
