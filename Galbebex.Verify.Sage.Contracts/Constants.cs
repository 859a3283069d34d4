/*
 * Transaction type text values; the credit note value contains a space.
 */
namespace Galbebex.Verify.Sage.Contracts
{
    public class Constants
    {
        public class TransactionType
        {
            public const string Invoice = "Invoice";
            public const string CreditNote = "Credit Note";
        }
    }
}
