/*
 * Turns a search criteria model into the URL string for a search.
 */
using Galbebex.Verify.Sage.Contracts.Models;

namespace Galbebex.Verify.Sage.Contracts.Interfaces
{
    public interface IUrlProcessingService
    {
        string BuildUrl(SearchCriteriaModel searchCriteria);
    }
}
