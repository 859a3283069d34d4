/*
 * Tests how the Sage 200 service and host treat the session depending on whether a company is
 * already active. With none active, they connect, take the first company and clear it on exit;
 * with one active, they reuse it and leave it unchanged; with no companies, host creation throws.
 */
using System;
using Galbebex.Verify.Sage.Resources;
using Galbebex.Verify.Sage.Sage200.Hosts;
using Galbebex.Verify.Sage.Sage200.Services;
using Xunit;
using Application = Sage.Accounting.Application;

namespace Galbebex.Verify.Sage.Tests
{
    public class SageSessionTests
    {
        [Fact]
        public void With_no_company_active_the_service_connects_takes_the_first_company_and_disconnects_on_exit()
        {
            var service = new Sage200Service();
            Assert.Equal(1001, service.GetActiveCompanyId());
            Assert.Equal("BRIT02", service.GetSupplierCodeFromShortName("BRITPAPER"));
            // The lookup is case-sensitive, so the lowercase short name finds no supplier code.
            Assert.Null(service.GetSupplierCodeFromShortName("britpaper"));

            service.HandleExit();
            // A new Application sees no active company, which shows that HandleExit ended the
            // session.
            Assert.Null(new Application().ActiveCompany);
        }

        [Fact]
        public void With_a_company_active_the_host_uses_it_and_leaves_the_session_open()
        {
            var application = new Application();
            application.Connect();
            try
            {
                application.ActiveCompany = application.Companies.First;
                var host = Sage200HostFactoryService.GetHost();
                Assert.IsType<Sage200Host>(host);
                Assert.Equal(1001, host.GetActiveCompanyId());
                host.Dispose();
                // Disposing the host must leave the caller's active company in place.
                Assert.Same(application.Companies.First, application.ActiveCompany);
            }
            finally
            {
                // Disconnecting in finally keeps a failed assertion from leaving the connection
                // open for later tests.
                application.Disconnect();
            }
        }

        [Fact]
        public void With_no_companies_the_session_is_refused()
        {
            using (new SageDataFile(""))
            {
                // Assert.Throws needs the exact Exception type, and the message must equal the
                // Companies_Empty resource text.
                Assert.Equal(Errors.Companies_Empty, Assert.Throws<Exception>(() => Sage200HostFactoryService.GetHost()).Message);
            }
        }
    }
}
