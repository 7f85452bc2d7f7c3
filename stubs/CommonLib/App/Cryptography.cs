// Stand-in for the maker's licence code Obremex.CommonLib.App.Cryptography.RSA. It always
// refuses: no licence code decrypts and no registration check passes.
using System;
using System.Collections.Generic;

namespace Obremex.CommonLib.App.Cryptography
{
    public class LicenseItem
    {
        public string ModuleCode { get; set; }
        public DateTime ExpireDate { get; set; }
    }

    public static class RSA
    {
        /// <summary>The licence entries in a licence code: always none.</summary>
        public static List<LicenseItem> DecryptV2(string licenseCode) => new List<LicenseItem>();

        /// <summary>Always false: the program runs as a trial.</summary>
        public static bool IsRegisterV3(string productCode, string machineCode, string moduleCode, string licenseCode) => false;
    }
}
