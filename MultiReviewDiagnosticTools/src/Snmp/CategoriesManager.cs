/*
 * Keeps one lazily built list of SNMP categories, each holding a name, a community string and a
 * list of OIDs, and looks them up by name. On first access, Instance builds the fallback "Unknown"
 * category and then fills the list from Categories.xml through XmlSerializer, falling back to the
 * hard-coded defaults if that read throws. GetCategory returns the first category whose name
 * matches, and the Unknown category when none does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;

namespace MultiReviewDiagnosticTools.Snmp
{
    class CategoriesManager
    {
        private static CategoriesManager _instance;
        private List<SnmpCategory> _categories;
        private SnmpCategory _unknownCategory;

        public static CategoriesManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CategoriesManager();
                    // The fallback is built before any load attempt, so GetCategory has it whether
                    // the file read succeeds or not.
                    _instance.loadUnknownCategory();
                    try
                    {
                        // Any failure to read or parse the file, including a missing file,
                        // replaces the whole list with the built-in defaults; they are written out
                        // only when no file exists yet.
                        _instance.LoadValuesFromFile();
                    }
                    catch (Exception)
                    {
                        _instance.LoadDefaultValues();
                        if (!File.Exists("Categories.xml"))
                            _instance.SaveDefaultValues();
                    }
                }

                return _instance;
            }
        }

        private CategoriesManager()
        {
            
        }

        /// <summary>
        /// Matching uses string ==, which is exact and case-sensitive: "server" does not find
        /// "Server" and gets Unknown. When names repeat, the earliest one in the list wins.
        /// </summary>
        public SnmpCategory GetCategory(string name)
        {
            var r = _categories.Where(o => o.Name == name);

            if (r.Any())
            {
                return r.FirstOrDefault();
            }
            else
            {
                return _unknownCategory;
            }
        }

        /// <summary>
        /// Called directly, a missing file throws instead of falling back. The relative path
        /// resolves against the process's current directory.
        /// </summary>
        public void LoadValuesFromFile()
        {
            deserialize("Categories.xml");

        }

        /// <summary>
        /// Replaces any loaded list outright; AddOid drops an OID whose value already appears in
        /// the same category.
        /// </summary>
        public void LoadDefaultValues()
        {
            _categories = new List<SnmpCategory>();

            SnmpCategory category = new SnmpCategory() { Name = "Server", Community = "public" };
            category.AddOid(new Oid("Description", "1.3.6.1.2.1.1.1.0"));
            category.AddOid(new Oid("Version", "1.3.6.1.4.1.5353.2.2.1.1.1.5.1"));
            category.AddOid(new Oid("Net name", "1.3.6.1.4.1.5353.3.2.2.3.2.0"));
            category.AddOid(new Oid("Board", "1.3.6.1.4.1.5353.3.2.1.1.1.1.3.2"));
            category.AddOid(new Oid("GBE", "1.3.6.1.4.1.5353.3.2.1.1.1.1.3.14"));
            category.AddOid(new Oid("Nb In Channel", "1.3.6.1.4.1.5353.3.2.1.3.1.0"));
            category.AddOid(new Oid("Nb Out Channel", "1.3.6.1.4.1.5353.3.2.1.3.2.0"));
            _categories.Add(category);

            category = new SnmpCategory() { Name = "Switch", Community = "EVScommunityRO" };
            category.AddOid(new Oid("Description", "1.3.6.1.2.1.1.1.0"));
            category.AddOid(new Oid("Querier enabled", "1.3.6.1.4.1.9.9.263.1.4.2.1.2"));
            _categories.Add(category);
        }

        /// <summary>
        /// Writes whatever _categories holds at call time, not necessarily the defaults.
        /// </summary>
        public void SaveDefaultValues()
        {
            serialize("Categories.xml");
        }

        /// <summary>
        /// Kept outside _categories, so it is never written to or read from the XML file.
        /// </summary>
        private void loadUnknownCategory()
        {
            _unknownCategory = new SnmpCategory();
            _unknownCategory.Name = "Unknown";
            _unknownCategory.Community = "public";
            _unknownCategory.Oids.Add(new Oid("Description", "1.3.6.1.2.1.1.1.0"));
        }

        private void serialize(string FilePath)
        {
            XmlSerializer serializer = new XmlSerializer(_categories.GetType());
            // StreamWriter creates or truncates the file, and disposing it flushes the XML to
            // disk.
            using (StreamWriter writer = new StreamWriter(FilePath))
            {
                serializer.Serialize(writer, _categories);
            }
        }

        private void deserialize(string path)
        {
            System.Xml.Serialization.XmlSerializer reader =
    new System.Xml.Serialization.XmlSerializer(typeof(List<SnmpCategory>));
            using (System.IO.StreamReader file = new System.IO.StreamReader(path))
            {
                // The field is assigned only after Deserialize returns, so a parse failure leaves
                // the previous list untouched.
                _categories = (List<SnmpCategory>)reader.Deserialize(file);
            }
        }
    }
}
