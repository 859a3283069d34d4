/*
 * Looks up supplier codes by short name, reports the active company, handles exit.
 */
namespace Galbebex.Verify.Sage.Contracts.Interfaces
{
    public interface ISage200Service
    {
        string GetSupplierCodeFromShortName(string shortName);
        long GetActiveCompanyId();
        void HandleExit();
    }
}
