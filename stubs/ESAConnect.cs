// Stand-in for ESAConnect, the client of the licence service (activation, network dongle check,
// access log). There is no licence service here: the client never connects, refuses every check
// and activation, and its product query answers that the product can't be activated. So the
// program runs in its demo mode. SystemInfo reads the machine's own network address.
using System;
using System.Data;
using System.Net.NetworkInformation;

namespace ESAConnect
{
    public class ESAClient
    {
        public bool ConnectToServer(int port)
        {
            return false;
        }

        public bool ConnectToServer(string server, int port)
        {
            return false;
        }

        public bool IsDogOK(string userid)
        {
            return false;
        }

        public bool ActiveClient(string user, string product)
        {
            return false;
        }

        /// <summary>
        /// Table LicData, one row: CanActive, Desc, CanUseTime.
        /// </summary>
        public DataSet GetProductActiveInfo(string user, string product)
        {
            DataSet ds = new DataSet();
            DataTable lic = ds.Tables.Add("LicData");
            lic.Columns.Add("CanActive", typeof(bool));
            lic.Columns.Add("Desc", typeof(string));
            lic.Columns.Add("CanUseTime", typeof(int));
            lic.Rows.Add(new object[] { false, "无法连接授权服务，不能激活。", 0 });
            return ds;
        }

        public void ResisterProduct(string product, string user, string path)
        {
        }

        public void CheckLicenseQuick()
        {
        }

        public void AccessInfo_AddAccessInfo(string hostname, string ip, string macid, string productid, string userid)
        {
        }

        public void Release()
        {
        }
    }

    public class SystemInfo
    {
        /// <summary>
        /// The physical address of the first network adapter that has one, as hex digits.
        /// </summary>
        public string GetMacID()
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                string mac = nic.GetPhysicalAddress().ToString();
                if (mac != "")
                {
                    return mac;
                }
            }
            return "";
        }
    }
}
