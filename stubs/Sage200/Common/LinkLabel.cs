// Stand-in for Sage 200: its link label control, a plain Windows Forms LinkLabel here.
namespace Sage.Common.Controls
{
    public class LinkLabel : System.Windows.Forms.LinkLabel
    {
    }
}
