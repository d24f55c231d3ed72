/*
 * Holds one SNMP category as a name, a community string and its OIDs, with a parameterless
 * constructor and public read/write properties that XmlSerializer can round-trip. Only AddOid
 * enforces unique OID values, because the Oids setter and Oids.Add accept duplicates.
 */
using System.Collections.Generic;
using System.Linq;

namespace MultiReviewDiagnosticTools.Snmp
{
    public class SnmpCategory
    {
        
        string _name;
        private string _community;
        private List<Oid> _oids;

        public SnmpCategory()
        {
            _name = string.Empty;
            _community = string.Empty;
            _oids = new List<Oid>();
                
            }

        public List<Oid> Oids
        {
            get { return _oids; }
            set { _oids = value; }
        }

        public void AddOid(Oid oid)
        {
            // The check compares Value only, so an OID with a new name but an existing value is
            // silently skipped.
            if (!_oids.Any(o => o.Value == oid.Value))
            {//Check duplicity
                _oids.Add(oid);
            }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Community
        {
            get { return _community; }
            set { _community = value; }
        }

        public override string ToString()
        {
            return _name;
        }

    }
}
