/*
 * Builds the assembly's internal implementations and hands them out only through their interfaces.
 * It also passes media-info requests straight through to Utilities.
 */
namespace NordeNia
{
    public class MainFactory
    {
        public static IPullTranscoder CreatePullTranscoder()
        {
            return new PullTranscoder();
        }
        public static IMediaDesc CreateMediaDesc(string mediaURL)
        {
            MediaDesc md = new MediaDesc();
            // Uses the internal setter, since the interface exposes MediaUri as read-only.
            md.MediaUriInternal = mediaURL;
            return md;
        }
        public static ITranscodingDesc CreateTranscodingDesc(string name, string encodingProfile, string targetDesc)
        {
            TranscodingDesc td = new TranscodingDesc(); ;
            td.Name = name;
            // New descriptions start with Id -1 instead of the default 0.
            td.Id = -1;
            td.EncodingProfile = encodingProfile;
            td.EncodingTarget = targetDesc;
            return td;
        }
        public static IParamConfig CreateParamConfig(string name, string value)
        {
            ParamConfigDesc pcd = new ParamConfigDesc();
            pcd.Name = name;
            pcd.Value = value;
            return pcd;
        }

        public static System.Xml.XmlDocument ReadMediaInfo(string mediaFile)
        { 
            return Utilities.ReadMediaInfo(mediaFile);

        }

    }
}
