/*
 * Pairs the endpoint settings with the label settings; the one-argument constructor supplies a
 * fresh endpoint model whose address is still unset.
 */
namespace Galbebex.Verify.Sage.Contracts.Models
{
    public class ConfigModel
    {
        public ConfigModel(LabelConfigModel labelConfigModel) : this(new VerifyConfigModel(), labelConfigModel)
        {
        }

        public ConfigModel(VerifyConfigModel verifyConfigModel, LabelConfigModel labelConfigModel)
        {
            VerifyConfigModel = verifyConfigModel;
            LabelConfigModel = labelConfigModel;
        }

        public VerifyConfigModel VerifyConfigModel { get; set; }
        public LabelConfigModel LabelConfigModel { get; set; }
    }
}
