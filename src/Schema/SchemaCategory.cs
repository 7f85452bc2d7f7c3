/*
 * A plain data holder pairing a category's Number with its Name, both settable strings.
 */
using Obremex.CommonLib.IO;
using Obremex.CommonLib.Model;
using Obremex.LuckyDraw.Const;
using Obremex.LuckyDraw.Model;

namespace Obremex.LuckyDraw.Schema
{
    public class SchemaCategory
    {
        public string Number { set; get; }
        public string Name { set; get; }
    }
}
