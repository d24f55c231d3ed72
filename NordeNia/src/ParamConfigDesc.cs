/*
 * Mutable name and value pair, handed out as IParamConfig by MainFactory.CreateParamConfig.
 */
namespace NordeNia
{
    internal class ParamConfigDesc : IParamConfig
    {
        private string _name;
        private string _value;

        public string Name { get { return _name; } set { _name = value; } }
        public string Value { get { return _value; } set { _value = value; } }
    }
}
