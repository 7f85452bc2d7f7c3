// Stand-in for the maker's OEM licence manager Obremex.Framework.Cloud.OEMManager. It always
// refuses: no OEM licence is ever found, so the program is never an OEM build.
using System.Windows.Forms;

namespace Obremex.Framework.Cloud
{
    public class OEMManager
    {
        public static OEMManager Instance { get; } = new OEMManager();

        public bool isOEM { get; private set; }

        /// <summary>The product name shown in titles: the program's own without an OEM licence.</summary>
        public string ProductName { get; private set; }

        public void init()
        {
            isOEM = false;
            ProductName = Application.ProductName;
        }
    }
}
