// Stand-in for the maker's member-centre client Obremex.Framework.Cloud.User. It contacts no
// host and always refuses: no host is reachable, sign-in, licence update and service calls fail.
using System.Collections.Generic;

namespace Obremex.Framework.Cloud
{
    public class User
    {
        public static User Instance { get; } = new User();

        /// <summary>Hosts of the member centre; never contacted.</summary>
        public List<string> listHost = new List<string>();

        /// <summary>False: no host of listHost is reachable.</summary>
        public bool Init() => false;

        /// <summary>The sign-in token; "" (refused).</summary>
        public string Login(string loginName, string password, string productCode) => "";

        public bool UpdateLicenseCode(string productCode, string licenseType, string code) => false;

        /// <summary>The service's reply; "" (no reply).</summary>
        public string WSCall(bool isPost, string module, string query, string data) => "";

        /// <summary>False: the member centre refuses.</summary>
        public bool ModifyPassword(string oldPassword, string newPassword) => false;
    }
}
