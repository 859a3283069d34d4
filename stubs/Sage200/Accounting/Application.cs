// Stand-in for Sage 200: the desktop's session with its companies, read from Sage200Data.xml
// (or the file that SAGE200_DATA names) in place of a Sage 200 database.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Sage.Accounting.PurchaseLedger;

namespace Sage.Accounting
{
    public class Application : IDisposable
    {
        // Static, as the desktop holds one session for the whole process.
        private static Company _activeCompany;
        private static Companies _companies = new Companies(new List<Company>());

        public Company ActiveCompany
        {
            get => _activeCompany;
            set => _activeCompany = value;
        }

        public Companies Companies => _companies;

        public void Connect()
        {
            var path = Environment.GetEnvironmentVariable("SAGE200_DATA");
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(Path.GetDirectoryName(typeof(Application).Assembly.Location), "Sage200Data.xml");
            }

            _companies = new Companies(XDocument.Load(path).Root.Elements("Company")
                .Select(company => new Company(
                    (long)company.Attribute("Number"),
                    company.Elements("Supplier")
                        .Select(supplier => new Supplier((string)supplier.Attribute("Reference"), (string)supplier.Attribute("ShortName")))
                        .ToList()))
                .ToList());
        }

        public void Disconnect()
        {
            _companies = new Companies(new List<Company>());
            _activeCompany = null;
        }

        public void Dispose()
        {
        }
    }

    public class Companies
    {
        private readonly List<Company> _companies;

        internal Companies(List<Company> companies)
        {
            _companies = companies;
        }

        public bool IsEmpty => _companies.Count == 0;

        public Company First => _companies.FirstOrDefault();
    }

    public class Company
    {
        internal Company(long number, List<Supplier> suppliers)
        {
            Number = number;
            Suppliers = suppliers;
        }

        public long Number { get; }

        internal List<Supplier> Suppliers { get; }
    }
}
