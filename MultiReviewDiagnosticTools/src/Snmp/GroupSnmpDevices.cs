/*
 * Groups SNMP devices under a category name. The collection starts empty and raises change
 * notifications when devices are added or removed.
 */
using System.Collections.ObjectModel;

namespace MultiReviewDiagnosticTools.Snmp
{
    class GroupSnmpDevices
    {
        public ObservableCollection<SnmpDevice> SnmpDevices { get; set; }
        public string Category { get; set; }

        public GroupSnmpDevices(string category)
        {
            Category = category;
            SnmpDevices = new ObservableCollection<SnmpDevice>();
        }
    }
}
