using System;

namespace ZALRELIN.UI.DataCollectUtil
{
        /// <summary>
        /// 通用数据信息集合类
        /// </summary>
        public class BaseDataInfo
        {
                #region 应用属性

                /// <summary>
                /// GA TrackId
                /// </summary>
                public string TrackId { get; set; }

                /// <summary>
                ///AppData 所在文件夹名称，用于区分 不同的产品
                /// </summary>
                public string AppDataDir { get; set; }

                /// <summary>
                /// 产品名称
                /// </summary>
                public string ProductName { get; set; }

                /// <summary>
                /// 产品Id
                /// </summary>
                public string ProductId { get; set; }

                /// <summary>
                /// 应用版本号
                /// </summary>
                public string AppVersion { get; set; }

                /// <summary>
                /// 客户端Id
                /// </summary>
                public string ClientId { get; set; }

                /// <summary>
                /// 系统版本号
                /// </summary>
                public Version OSVersion { get; set; }

                /// <summary>
                /// 是否是64位操作系统
                /// </summary>
                public bool Is64BitOperatingSystem { get; set; }

                /// <summary>
                /// 当前主机Ip
                /// </summary>
                public string IPAddress { get; set; }

                /// <summary>
                /// 当前主机网卡的mac地址
                /// </summary>
                public string MacAddress { get; set; }

                /// <summary>
                /// 当前主机屏幕分辨率
                /// </summary>
                public string ScreenResolution { get; set; }

                /// <summary>
                /// 系统语言
                /// </summary>
                public string SystemLanguage { get; set; }

                /// <summary>
                /// 系统时区
                /// </summary>
                public int SystemTimeZone { get; set; }

                /// <summary>
                /// 机器码的厂商
                /// </summary>
                public string BrandName { get; set; }

                /// <summary>
                /// 客户端语言
                /// </summary>
                public string AppLanguage { get; set; }

                /// <summary>
                /// 产品是否已经注册。
                /// </summary>
                public bool IsRegisted { get; set; }

                /// <summary>
                /// 软件安装时间
                /// </summary>
                public DateTime InstallTime { get; set; }
                /// <summary>
                /// 产品类型
                /// </summary>
                public string ProductType { get; set; }
                #endregion

        }
}
