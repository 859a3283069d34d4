/*
 * Two search entry points: one takes a chosen field with its value, the other takes every
 * criterion separately.
 */
using Galbebex.Verify.Sage.Contracts.Enum;

namespace Galbebex.Verify.Sage.Contracts.Interfaces
{
    public interface ISearchProcessingService
    {
        void Search(ESearchType inputType, string textValue, string supplierCode, string supplierShortName);
        void Search(string supplierCode, string supplierShortName, string reference, string transactionType);
    }
}
