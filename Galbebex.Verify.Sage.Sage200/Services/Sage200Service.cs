/*
 * Answers supplier lookups and the active company number through a host chosen once at
 * construction; HandleExit disposes that host and should be the last call.
 */
using Galbebex.Verify.Sage.Contracts.Interfaces;
using Sage.Accounting.PurchaseLedger;

namespace Galbebex.Verify.Sage.Sage200.Services
{
    public class Sage200Service : ISage200Service
    {
        private readonly ISage200Host _sage200Host;

        public Sage200Service()
        {
            _sage200Host = Sage200HostFactoryService.GetHost();
        }
        public string GetSupplierCodeFromShortName(string shortName)
        {
            var supplierFactory = SuppliersFactory.Factory.CreateNew();
            foreach (Supplier supplier in supplierFactory)
            {
                // Linear scan with ordinal, case-sensitive equality; the first matching supplier's
                // Reference wins, and null comes back when none matches.
                if (supplier.ShortName == shortName)
                {
                    return supplier.Reference;
                }
            }
            return null;
        }
        public long GetActiveCompanyId()
        {
            return _sage200Host.GetActiveCompanyId();
        }
        public void HandleExit()
        {
            _sage200Host.Dispose();
        }

    }
}
