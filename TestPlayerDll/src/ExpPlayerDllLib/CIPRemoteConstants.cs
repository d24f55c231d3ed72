extern alias CTorbetorUtil;

namespace ExpPlayerDllLib
{
    /// <summary>
    /// The player library's constants as TestPlayerDll names them: the global CIPRemoteConstants (CTorbetorUtil), whose
    /// enums TimeCode takes.
    /// </summary>
    public class CIPRemoteConstants : CTorbetorUtil::CIPRemoteConstants
    {
    }
}
