/*
 * Polls one device over SNMP v1 for a fixed set of OIDs taken from a named category. The
 * constructor loads the community string and the OID keys from CategoriesManager, with every value
 * starting as null. Update refreshes each key in turn through Get.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Lextm.SharpSnmpLib;
using Lextm.SharpSnmpLib.Messaging;

namespace MultiReviewDiagnosticTools.Snmp
{
    class SnmpDevice
    {
        private IPAddress _ip;
        private string _community;

        private Dictionary<Oid, string> _data;

        public void Update()
        {
            for (var i = 0; i < _data.Count; i++)
            {
                // ElementAt walks the dictionary from the start on every call, so a full update
                // does work quadratic in the number of OIDs.
                UpdateOid(_data.ElementAt(i).Key);
            }
        }

        public void UpdateOid(Oid oid)
        {
            _data[oid] = Get(oid);
        }

        public string Get(Oid oid)
        {
            try{
                // Sends a GET to port 161 with a 60000 ms timeout and returns the first variable's
                // data as text with NUL characters removed.
                return Messenger.Get(VersionCode.V1,
                    new IPEndPoint(_ip, 161),
                    new OctetString(_community),
                    new List<Variable> { new Variable(new ObjectIdentifier(oid.Value)) },
                    60000).First().Data.ToString().Replace("\0", String.Empty);
            }catch (Exception)
            {
                // Any failure, such as a timeout or an unreachable host, yields an empty string,
                // which cannot be told apart from an empty value.
                return string.Empty;
            }
            
        }

        public SnmpDevice(IPAddress ip, string category)
        {
            _ip = ip;
            _data = new Dictionary<Oid, string>();
            inheritValues(category);
        }

        void inheritValues(string category)
        {
            var category_ = CategoriesManager.Instance.GetCategory(category);
            _community = category_.Community;
            foreach (var oid in category_.Oids)
            {
                // A category that lists the same OID twice makes Add throw.
                _data.Add(oid, null);
            }
        }

        public string Community { get => _community; set => _community = value; }
        public IPAddress Ip { get => _ip; set => _ip = value; }
        public Dictionary<Oid, string> Data { get => _data; set => _data = value; }
        public override string ToString() => _ip.ToString() + " " + _community;

    }
}
