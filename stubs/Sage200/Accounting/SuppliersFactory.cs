// Stand-in for Sage 200: the purchase ledger's suppliers of the active company, as the data file
// lists them.
using System;
using System.Collections.Generic;

namespace Sage.Accounting.PurchaseLedger
{
    public class SuppliersFactory
    {
        public static SuppliersFactory Factory { get; } = new SuppliersFactory();

        public IEnumerable<Supplier> CreateNew()
        {
            var company = new Application().ActiveCompany ?? throw new InvalidOperationException("No company is active.");
            return company.Suppliers;
        }
    }

    public class Supplier
    {
        internal Supplier(string reference, string shortName)
        {
            Reference = reference;
            ShortName = shortName;
        }

        public string Reference { get; }

        public string ShortName { get; }
    }
}
