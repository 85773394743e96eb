using System.Drawing;

namespace VLAN_SET.entity
{
    /// <summary>
    /// 调式类
    /// </summary>
    public class Debug_rec
    {
        /// <summary>
        /// 时间
        /// </summary>
        public string RTime;

        /// <summary>
        /// 内容
        /// </summary>
        public string Content;

        /// <summary>
        ///  字体颜色
        /// </summary>
        public Color color_by = Color.Black;
    }
}
