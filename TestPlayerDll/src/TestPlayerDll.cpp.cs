/*
 * Exposes one shared registry accessor bound to a fixed key path.
 */
using System.Windows.Forms;

using System.Xml.Serialization;




using PlayerCommonLibs;




public class GlobalVariables
{
    public GlobalVariables()
    {
    }
    /// <summary>
    /// Static, so it is built once at type initialization and shared process-wide.
    /// </summary>
    public static RegistryAccess registryAccess = new RegistryAccess(@"Software\TORBETOR Broadcast Equipment\TestPlayerExe");
}
