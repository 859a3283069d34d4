/*
 * Wraps tooltip text so it can be stored in a control's Tag.
 */
namespace Galbebex.Verify.Sage.Plugin.Models
{
    public class ToolTipTagModel
    {
        public ToolTipTagModel(string toolTipText)
        {
            ToolTipText = toolTipText;
        }

        public string ToolTipText { get; set; }
    }
}
