namespace VLAN_SET.Properties
{
    /// <summary>
    /// 强类型资源类,对应 Properties/Resources.resx
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("VLAN_SET.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap 刷新
        {
            get
            {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("刷新");
            }
        }
    }
}
