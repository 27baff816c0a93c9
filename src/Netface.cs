/*
 * Holds one network adapter's name and its IP, mask, gateway and DNS, all as plain strings.
 */
namespace Singal_Form_Search_Tool
{
    class Netface
    {
        public Netface()
        {
        }
        public string adapterName { get; set; }
        public string ip { get; set; }
        public string subnetmask { get; set; }
        public string gateway { get; set; }
        public string dns { get; set; }
    }
}
