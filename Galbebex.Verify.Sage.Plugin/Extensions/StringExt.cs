using Galbebex.Verify.Sage.Contracts;
using Galbebex.Verify.Sage.Contracts.Enum;

namespace Galbebex.Verify.Sage.Plugin.Extensions
{
    /// <summary>
    /// String extension methods
    /// </summary>
    public static class StringExt
    {
        /// <summary>
        /// To map transaction type to url type.
        /// </summary>
        /// <param name="transactionType">The transaction type name.</param>
        /// <returns>The transaction type enum.</returns>
        public static ETransactionType MapTransactionType(this string transactionType)
        {
            // Matching is exact and case-sensitive. Any other text, including null, maps to Any,
            // so an unknown type widens the search instead of failing.
            switch (transactionType)
            {
                case Constants.TransactionType.Invoice:
                    {
                        return ETransactionType.Invoice;
                    }

                case Constants.TransactionType.CreditNote:
                    {
                        return ETransactionType.CreditNote;
                    }

                default:
                    {
                        return ETransactionType.Any;
                    }
            }
        }
    }
}
