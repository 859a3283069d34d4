/*
 * Transaction kinds a search can filter by, including Any.
 */
namespace Galbebex.Verify.Sage.Contracts.Enum
{
    public enum ETransactionType
    {
        Invoice,
        CreditNote,
        Any
    }
}
