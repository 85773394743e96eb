using System.Windows.Forms;

namespace VLAN_SET.tool
{
    /// <summary>
    /// 菜单栏渲染
    /// </summary>
    public class CustomProfessionalRenderer : ToolStripProfessionalRenderer
    {
    }
}
