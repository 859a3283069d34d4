/*
 * Wraps a Sage Application that already has an active company and reports that company's number.
 * Construction fails when no company is active, and disposing releases nothing.
 */
using Galbebex.Verify.Sage.Contracts.Interfaces;
using Galbebex.Verify.Sage.Resources;
using Sage.Accounting;
using System;

namespace Galbebex.Verify.Sage.Sage200.Hosts
{
    public class Sage200Host: IDisposable, ISage200Host
    {
        private Application Application { get; }

        public Sage200Host(Application application)
        {
            Application = application;
            if (Application.ActiveCompany is null)
            {
                throw new Exception(string.Format(Errors.SageHost_Incorrect, nameof(Sage200Host)));
            }
        }

        public void Dispose()
        {

        }

        public long GetActiveCompanyId()
        {
            // Checked again on each call because the active company is read live from Application
            // rather than captured when the host was built.
            if (Application.ActiveCompany is null)
            {
                throw new Exception(Errors.Company_Id);
            }
            return Application.ActiveCompany.Number;
        }
    }
}
