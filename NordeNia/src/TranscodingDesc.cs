/*
 * Mutable description of one transcoding output (an id, a name, an encoding profile and a target),
 * created by MainFactory.CreateTranscodingDesc.
 */
namespace NordeNia
{
    internal class TranscodingDesc: ITranscodingDesc
    {
        private int _id;
        private string _name;
        private string _encodingProfile;
        private string _encodingTarget;

        public int Id { get { return _id; } set { _id = value; } }
        public string Name { get { return _name; } set { _name = value; } }
        public string EncodingProfile { get { return _encodingProfile; } set { _encodingProfile= value; } }
        public string EncodingTarget { get { return _encodingTarget; } set { _encodingTarget = value; } }
    }
}
