// Stand-in for the Windows firewall COM library NetFwTypeLib (HNetCfg.FwMgr, HNetCfg.FwPolicy2,
// HNetCfg.FwAuthorizedApplication). Only the members that MultiCameraReview.Core's NetFireWallHelper
// calls. There is no firewall COM server here: Type.GetTypeFromProgID finds none, so the helper cannot
// create these objects and its firewall checks fail as on a machine without the firewall service.
using System.Collections;

namespace NetFwTypeLib
{
    public enum NET_FW_PROFILE_TYPE2_
    {
        NET_FW_PROFILE2_DOMAIN = 1,
        NET_FW_PROFILE2_PRIVATE = 2,
        NET_FW_PROFILE2_PUBLIC = 4,
        NET_FW_PROFILE2_ALL = 0x7fffffff
    }

    public interface INetFwMgr
    {
        INetFwPolicy LocalPolicy { get; }

        void RestoreDefaults();
    }

    public interface INetFwPolicy
    {
        INetFwProfile CurrentProfile { get; }
    }

    public interface INetFwProfile
    {
        bool FirewallEnabled { get; set; }

        INetFwAuthorizedApplications AuthorizedApplications { get; }
    }

    public interface INetFwAuthorizedApplications : IEnumerable
    {
        void Add(INetFwAuthorizedApplication app);

        void Remove(string imageFileName);
    }

    public interface INetFwAuthorizedApplication
    {
        string Name { get; set; }

        string ProcessImageFileName { get; set; }

        bool Enabled { get; set; }
    }

    public interface INetFwPolicy2
    {
        /// <summary>
        /// Firewall state per profile type: FirewallEnabled[profile].
        /// </summary>
        INetFwProfileStates FirewallEnabled { get; }
    }

    public interface INetFwProfileStates
    {
        bool this[NET_FW_PROFILE_TYPE2_ profileType] { get; set; }
    }
}
