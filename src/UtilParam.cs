using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Ports;
using VLAN_SET.entity;

namespace VLAN_SET
{
    /// <summary>
    /// 全局参数: the state the main window, the upgrade window and the dialogs share.
    /// </summary>
    public static class UtilParam
    {
        /// <summary>
        /// 版本号,追加在主窗口标题后
        /// </summary>
        public static string VER = " V1.0.0";

        /// <summary>
        /// 本地配置文件(串口号、升级文件路径),位于程序目录
        /// </summary>
        public static string Local_Connection_Information_Folder_URL = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "syscfg.txt");

        /// <summary>
        /// 升级文件路径
        /// </summary>
        public static string upg_file_url = "";

        public static SerialPort serialPort = null;

        /// <summary>
        /// 连接状态 0:未连接 1:已连接
        /// </summary>
        public static int CONSTATUS = 0;

        public static string CUR_UART = "";
        public static int CUR_BAUD = 115200;
        public static string CUR_PARITY = "NONE";
        public static string CUR_DATABITS = "8";
        public static string CUR_STOPBITS = "1";

        /// <summary>
        /// 已接收字节数
        /// </summary>
        public static int REV_LEN = 0;

        /// <summary>
        /// 等待应答的轮数(每轮 Util.delayUs(1),约1ms)
        /// </summary>
        public static int TIME_OUT = 1000;

        /// <summary>
        /// 1:请求进行中
        /// </summary>
        public static int is_working = 0;

        /// <summary>
        /// 1:串口升级中,主窗口暂停接收
        /// </summary>
        public static int upg_status = 0;

        public static int USB_RECV_FRAME_MAX_LEN = 4096;
        public static int USB_RECV_FRAME_MAX_LEN_ONCE = 4096;

        public static ConcurrentQueue<Debug_rec> queue_debug = new ConcurrentQueue<Debug_rec>();

        /// <summary>
        /// 是否支持隔离配置
        /// </summary>
        public static bool IS_ISO = false;

        /// <summary>
        /// 端口数量
        /// </summary>
        public static int T1_QTY = 0;
        public static int NET_QTY = 0;

        /// <summary>
        /// 端口总数大于8的设备
        /// </summary>
        public static bool IS_24_DEV = false;

        /// <summary>
        /// 升级窗口打开中
        /// </summary>
        public static bool IS_WORKING = false;

        public static int is_runing_upg = 0;
        public static int is_upging = 0;

        /// <summary>
        /// 升级每包大小
        /// </summary>
        public static int package_size = 128;
        public static int baud_upg = 115200;

        /// <summary>
        /// 握手等待轮数
        /// </summary>
        public static int hank_dtime = 200;
    }
}
