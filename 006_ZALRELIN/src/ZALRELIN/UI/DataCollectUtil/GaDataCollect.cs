using System;

namespace ZALRELIN.UI.DataCollectUtil
{
        /// <summary>
        /// 数据类型
        /// </summary>
        public enum UserDataCategory
        {
                /// <summary>
                /// 产品信息
                /// </summary>
                ProductInfo,

                /// <summary>
                /// 用户状态
                /// </summary>
                User_State,

                /// <summary>
                /// PC
                /// </summary>
                PC,

                /// <summary>
                /// 载入文件
                /// </summary>
                Load_File,

                /// <summary>
                /// 转换
                /// </summary>
                Convert,

                /// <summary>
                /// 刻录
                /// </summary>
                Burn,

                /// <summary>
                /// 传输
                /// </summary>
                Transfer,

                /// <summary>
                /// 工具箱
                /// </summary>
                Toolbox,

                /// <summary>
                /// 视频编辑
                /// </summary>
                Edit,

                /// <summary>
                /// 在线视频
                /// </summary>
                Downloader,

                /// <summary>
                /// 视频录制
                /// </summary>
                Record,

                /// <summary>
                /// 转换数量限制
                /// </summary>
                Limitation,


                /// <summary>
                /// 修复视频
                /// </summary>
                FixVideoMetadata,
                /// <summary>
                /// 视频转VR
                /// </summary>
                VRConverte,
                /// <summary>
                /// 制作Gif
                /// </summary>
                GifMake,
                /// <summary>
                /// 音乐CD刻录
                /// </summary>
                CDBurner,
                /// <summary>
                /// CD提取
                /// </summary>
                CDRipper,
                /// <summary>
                /// 图片转换
                /// </summary>
                ImageConverter
        }

        /// <summary>
        /// 用户数据上的方式
        /// </summary>
        public enum UserDataCollectMethod
        {
                /// <summary>
                /// GA
                /// </summary>
                udctGA,

                /// <summary>
                /// Sparrow
                /// </summary>
                udctSparrow,

                /// <summary>
                /// None
                /// </summary>
                udctNone,

                /// <summary>
                /// All
                /// </summary>
                udctAll

        }
}
