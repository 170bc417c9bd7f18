/*
 * Event argument carrying one GoodsGroupConfig in a public field; the constructor sets it and it
 * can be reassigned later.
 */
using System;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.CommBiz.DataModel
{
    /// <summary>
    /// 提供给界面调用的报价组织方式的接口 
    /// </summary>
    public class GoodsGroupConfigEventArgs:EventArgs
    {
        public GoodsGroupConfig Config;

        public GoodsGroupConfigEventArgs(GoodsGroupConfig config)
        {
            Config = config;
        }
    }
}
