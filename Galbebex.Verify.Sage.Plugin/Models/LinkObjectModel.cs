/*
 * Data carried by a clicked link: the name of the control holding the search value, the search
 * type, and, for tabbed links, the container to search within.
 */
using Galbebex.Verify.Sage.Contracts.Enum;

namespace Galbebex.Verify.Sage.Plugin.Models
{
    public class LinkObjectModel
    {
        public LinkObjectModel(string valueName, ESearchType searchType, string containerName)
        {
            ValueName = valueName;
            SearchType = searchType;
            ContainerName = containerName;
        }

        public string ValueName { get; set; }

        public string ContainerName { get; set; }

        public ESearchType SearchType { get; set; }
    }
}
