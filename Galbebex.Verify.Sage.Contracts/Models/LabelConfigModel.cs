/*
 * Flags for which search fields are shown, all on by default.
 */
namespace Galbebex.Verify.Sage.Contracts.Models
{
    public class LabelConfigModel
    {
        public LabelConfigModel()
        {
            this.IsSupplierShortNameEnabled = true;
            this.IsSupplierCodeEnabled = true;
            this.IsReferenceEnabled = true;
            this.IsTransactionTypeEnabled = true;
        }

        public bool IsSupplierShortNameEnabled { get; set; }
        public bool IsSupplierCodeEnabled { get; set; }
        public bool IsReferenceEnabled { get; set; }
        public bool IsTransactionTypeEnabled { get; set; }
        /// <summary>
        /// Needs supplier code or short name on; the reference and transaction type flags are
        /// ignored here.
        /// </summary>
        public bool IsValid()
        {
            return this.IsSupplierCodeEnabled || this.IsSupplierShortNameEnabled;
        }
    }
}
