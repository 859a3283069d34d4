using Galbebex.Verify.Sage.Contracts.Interfaces;
using Galbebex.Verify.Sage.Resources;
using Sage.Accounting;
using System;

namespace Galbebex.Verify.Sage.Sage200.Hosts
{
    public class Sage200TestHost: IDisposable, ISage200Host
    {
        private Application Application { get; }

        /// <summary>
        /// Requires no active company, then connects and makes the first company active; throws if
        /// there are no companies, after disconnecting again.
        /// </summary>
        public Sage200TestHost(Application application)
        {
            Application = application;
            if (application.ActiveCompany is not null)
            {
                throw new Exception(string.Format(Errors.SageHost_Incorrect, nameof(Sage200TestHost)));
            }
            Application.Connect();
            if (Application.ActiveCompany is null)
            {
                try
                {
                    SetFirstCompanyActive();
                }
                catch
                {
                    // No host is returned to dispose, so release the connection here.
                    Dispose();
                    throw;
                }
            }
        }

        /// <summary>
        /// Disconnect comes before disposing the application, since the connection belongs to it.
        /// </summary>
        public void Dispose()
        {
            Application.Disconnect();
            Application?.Dispose();
        }

        private void SetFirstCompanyActive()
        {
            if (Application.Companies.IsEmpty)
            {
                throw new Exception(Errors.Companies_Empty);
            }
            Application.ActiveCompany = Application.Companies.First;
        }

        public long GetActiveCompanyId()
        {
            if (Application.ActiveCompany is null)
            {
                throw new Exception(Errors.Company_Id);
            }
            return Application.ActiveCompany.Number;
        }
    }
}
