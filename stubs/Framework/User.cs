// Stand-in for the maker's member-centre client Obremex.Framework.Cloud.User. It always refuses:
// sign-in, licence update and service calls fail. Its host check asks only the address of the
// OfficalDomain setting (this machine), never the hosts in listHost.
using System;
using System.Collections.Generic;
using System.Net;

namespace Obremex.Framework.Cloud
{
    public class User
    {
        public static User Instance { get; } = new User();

        /// <summary>Hosts of the member centre; never contacted.</summary>
        public List<string> listHost = new List<string>();

        /// <summary>True when the site of the OfficalDomain setting answers (any HTTP reply).</summary>
        public bool Init()
        {
            try
            {
                var req = WebRequest.Create("http://" + CommonLib.App.Global.OfficalDomain + "/");
                req.Timeout = 2000;
                req.GetResponse().Close();
                return true;
            }
            catch (WebException ex)
            {
                ex.Response?.Close();
                return ex.Response != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The sign-in token; "" (refused).</summary>
        public string Login(string loginName, string password, string productCode) => "";

        public bool UpdateLicenseCode(string productCode, string licenseType, string code) => false;

        /// <summary>The service's reply; "" (no reply).</summary>
        public string WSCall(bool isPost, string module, string query, string data) => "";

        /// <summary>False: the member centre refuses.</summary>
        public bool ModifyPassword(string oldPassword, string newPassword) => false;
    }
}
