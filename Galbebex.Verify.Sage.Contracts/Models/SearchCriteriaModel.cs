/*
 * Carries one search's values to URL building; the reference and transaction type arguments become
 * InvoiceNumber and InvoiceType, and only the supplier reference can change after construction.
 */
namespace Galbebex.Verify.Sage.Contracts.Models
{
    public class SearchCriteriaModel
    {
        public SearchCriteriaModel(long companyExternalRef, string supplierExternalRef, string reference, string transactionType)
        {
            this.CompanyExternalRef = companyExternalRef;
            this.SupplierExternalRef = supplierExternalRef;
            this.InvoiceNumber = reference;
            this.InvoiceType = transactionType;
        }

        public long CompanyExternalRef { get; }
        public string SupplierExternalRef { get; set; }
        public string InvoiceNumber { get; }
        public string InvoiceType { get; }
    }
}
