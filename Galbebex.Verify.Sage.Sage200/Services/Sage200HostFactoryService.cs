/*
 * Chooses a host from a new Application's state: Sage200Host when a company is already active,
 * otherwise Sage200TestHost, which connects and activates the first company.
 */
using Galbebex.Verify.Sage.Contracts.Interfaces;
using Galbebex.Verify.Sage.Sage200.Hosts;
using Sage.Accounting;

namespace Galbebex.Verify.Sage.Sage200.Services
{
    public static class Sage200HostFactoryService
    {
        public static ISage200Host GetHost()
        {
            Application application = new Application();
            return application.ActiveCompany is not null
                ? new Sage200Host(application)
                : new Sage200TestHost(application);

        }
    }
}
