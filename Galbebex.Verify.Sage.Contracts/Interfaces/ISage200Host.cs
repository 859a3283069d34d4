/*
 * Exposes the active company identifier and disposal of the host.
 */
namespace Galbebex.Verify.Sage.Contracts.Interfaces
{
    public interface ISage200Host
    {
        void Dispose();
        long GetActiveCompanyId();
    }
}
