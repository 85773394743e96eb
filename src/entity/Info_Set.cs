namespace VLAN_SET.entity
{
    /// <summary>
    /// 更新设置类
    /// </summary>
    public class Info_Set
    {
        /// <summary>
        /// 当前通道
        /// </summary>
        public int update_index = 0;

        /// <summary>
        /// 速率
        /// </summary>
        public byte speed = 0x00;

        /// <summary>
        /// 主从状态 0x00自动 0x01 主机 0x02 从机
        /// </summary>
#pragma warning disable CS0169 // 从不使用字段“Info_Set.ms_status”
#pragma warning disable CS0414 // 字段“Info_Set.ms_status”已被赋值，但从未使用过它的值
        public byte ms_status = 0x00;
#pragma warning restore CS0414 // 字段“Info_Set.ms_status”已被赋值，但从未使用过它的值
#pragma warning restore CS0169 // 从不使用字段“Info_Set.ms_status”

        /// <summary>
        /// 连接状态 0x00:无 0x01:有
        /// </summary>
#pragma warning disable CS0169 // 从不使用字段“Info_Set.con_status”
#pragma warning disable CS0414 // 字段“Info_Set.con_status”已被赋值，但从未使用过它的值
        public byte con_status = 0x00;
#pragma warning restore CS0414 // 字段“Info_Set.con_status”已被赋值，但从未使用过它的值
#pragma warning restore CS0169 // 从不使用字段“Info_Set.con_status”

        /// <summary>
        /// Access=0;Trunk=1;Hybrid=3;
        /// </summary>
        public byte port_type = 0;
        
        /// <summary>
        /// 默认Vlan Id 
        /// </summary>
        public byte[] vlan_id = new byte[2];
        
        
        /// <summary>
        /// UnTag Vlan Id 
        /// </summary>
        public byte[] vlan_untag = new byte[2];

        /// <summary>
        /// Tag Vlan Id 
        /// </summary>
        public byte[] vlan_tag = new byte[64];
    }
}
