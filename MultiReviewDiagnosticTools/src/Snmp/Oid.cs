/*
 * Pairs an optional display name with an OID value. When no name is set, Name falls back to the
 * value.
 */
namespace MultiReviewDiagnosticTools.Snmp
{
    public class Oid
    {
        private string _name;
        private string _value;

        public Oid()
        {
            _name = string.Empty;
            _value = string.Empty;
        }

        public Oid(string value)
        {
            // _name stays null here, so Name returns the value.
            _value = value;
        }

        public Oid(string name, string value)
        {
            _name = name;
            _value = value;
        }

        public string Name
        {
            // Only null triggers the fallback. After the default constructor, Name is empty, not
            // the value.
            get { return _name ?? _value; }
            set { _name = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override string ToString()
        {
            // With a null name, the result is a space followed by the value.
            return _name + " " + _value;
        }
    }
}
