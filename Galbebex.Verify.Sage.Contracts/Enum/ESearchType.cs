/*
 * Lists the fields a search can target, plus All.
 */
namespace Galbebex.Verify.Sage.Contracts.Enum
{
    public enum ESearchType
    {
        All,
        SupplierCode,
        SupplierShortName,
        Reference,
        TransactionType
    }
}
