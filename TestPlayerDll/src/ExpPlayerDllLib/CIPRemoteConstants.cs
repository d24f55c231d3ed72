extern alias CTorbetorUtil033;

namespace ExpPlayerDllLib
{
    /// <summary>
    /// The player library's constants as TestPlayerDll names them: the global CIPRemoteConstants (033), whose
    /// enums TimeCode takes.
    /// </summary>
    public class CIPRemoteConstants : CTorbetorUtil033::CIPRemoteConstants
    {
    }
}
