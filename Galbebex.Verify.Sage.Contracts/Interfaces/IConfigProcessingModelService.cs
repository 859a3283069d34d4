/*
 * Supplies configuration for processing and for the form, and saves updated label settings.
 */
using Galbebex.Verify.Sage.Contracts.Models;

namespace Galbebex.Verify.Sage.Contracts.Interfaces
{
    public interface IConfigProcessingModelService
    {
        ConfigModel GetConfigForProcess();
        ConfigModel GetConfigForForm();
        void UpdateConfig(LabelConfigModel labelConfigModel);
    }
}
