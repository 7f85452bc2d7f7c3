// Replacement for the maker's Obremex.CommonLib.Model.Dictionary: one name/value pair, as bound
// to combo boxes (DisplayMember "Name", ValueMember "Value").
namespace Obremex.CommonLib.Model
{
    public class Dictionary
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
