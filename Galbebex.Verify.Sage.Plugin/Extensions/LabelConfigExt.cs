using Galbebex.Verify.Sage.Contracts.Enum;
using Galbebex.Verify.Sage.Contracts.Models;

namespace Galbebex.Verify.Sage.Plugin.Extensions
{
    /// <summary>
    /// Label configuration extension methods
    /// </summary>
    public static class LabelConfigExt
    {
        /// <summary>
        /// Checks label configuration against search type for label.
        /// </summary>
        /// <param name="labelConfigModel">The label config model.</param>
        /// <param name="searchType">The search type being processed.</param>
        /// <returns>True for valid label, false otherwise.</returns>
        public static bool IsEnabled(this LabelConfigModel labelConfigModel, ESearchType searchType)
        {
            // Maps each search type to its config flag. Any unlisted type returns false, so it is
            // treated as disabled everywhere.
            switch (searchType)
            {
                case ESearchType.SupplierCode:
                    return labelConfigModel.IsSupplierCodeEnabled;
                case ESearchType.SupplierShortName:
                    return labelConfigModel.IsSupplierShortNameEnabled;
                case ESearchType.Reference:
                    return labelConfigModel.IsReferenceEnabled;
                case ESearchType.TransactionType:
                    return labelConfigModel.IsTransactionTypeEnabled;
                default:
                    return false;
            }
        }
    }
}
