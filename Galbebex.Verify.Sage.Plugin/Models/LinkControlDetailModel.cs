/*
 * Holds what the enquiry form keeps about one added link: the label control's name, the name of
 * the control supplying the value, the search type, and whether that value also feeds button and
 * supplier searches.
 */
using Galbebex.Verify.Sage.Contracts.Enum;

namespace Galbebex.Verify.Sage.Plugin.Models
{
    public class LinkControlDetailModel
    {
        public LinkControlDetailModel(string labelName, string valueName, ESearchType searchType, bool allowGlobalSearch)
        {
            LabelName = labelName;
            ValueName = valueName;
            SearchType = searchType;
            UseGlobalSearch = allowGlobalSearch;
        }

        public string LabelName { get; set; }

        public string ValueName { get; set; }

        public ESearchType SearchType { get; set; }

        public bool UseGlobalSearch { get; set; }
    }
}
