namespace Zalrilia.Apis.CommonControl.Quote
{
    #region 枚举

    /// <summary>
    /// 指标类型
    /// </summary>
    public enum IndexType
    {
        /// <summary>
        /// Members are numbered in declaration order from None = 0, so KLine is 1 and INDEX_TYPE_MA
        /// is 2. Inserting or reordering a member changes the number of every member after it,
        /// including any value already stored or sent.
        /// </summary>
        None,
        /// <summary>
        /// 主图
        /// </summary>
        KLine,
        /// <summary>
        /// 均线
        /// </summary>
        INDEX_TYPE_MA,
        /// <summary>
        /// 成交量
        /// </summary>
        INDEX_TYPE_VOLUME,
        /// <summary>
        /// 资金流
        /// </summary>
        INDEX_TYPE_CASH,
        /// <summary>
        /// 相对强弱指标 (* 副图 *)
        /// </summary>
        INDEX_TYPE_RSI,
        /// <summary>
        /// 随机指标 (* 副图 *)
        /// </summary>
        INDEX_TYPE_KDJ,
        /// <summary>
        /// 动力指标 (* 副图 *)
        /// </summary>
        INDEX_TYPE_MTM,
        /// <summary>
        /// 指数平滑异同移动平均线 (* 副图 *)
        /// </summary>
        INDEX_TYPE_MACD,
        /// <summary>
        /// 乖离率 (* 副图 *)
        /// </summary>
        INDEX_TYPE_BIAS,
        /// <summary>
        /// 布林通道 (* 主图 *)
        /// </summary>
        INDEX_TYPE_BOLL,
        /// <summary>
        /// 多空线 (* 副图 *)
        /// </summary>
        INDEX_TYPE_OPEN_CLOSE,
        /// <summary>
        /// 威廉指标 (* 副图 *)
        /// </summary>
        INDEX_TYPE_WMS,
        /// <summary>
        /// 趋向指标 (* 副图 *)
        /// </summary>
        INDEX_TYPE_DMI,
        /// <summary>
        /// 量相对强弱 (* 副图 *)
        /// </summary>
        INDEX_TYPE_VRSI,
        /// <summary>
        /// 宝塔线 (* 主图 *)
        /// </summary>
        INDEX_TYPE_BB,
        /// <summary>
        /// 心理线 (* 副图  *)
        /// </summary>
        INDEX_TYPE_PSY,
        /// <summary>
        /// 成交意愿 (* 副图 *)
        /// </summary>
        INDEX_TYPE_AR_BR,
        /// <summary>
        /// 容量比率 (* 副图 *)
        /// </summary>
        INDEX_TYPE_VR,
        /// <summary>
        /// 累计能量 (* 副图 *)
        /// </summary>
        INDEX_TYPE_OBV,
        /// <summary>
        /// 多空指数 (* 主图  *)
        /// </summary>
        INDEX_TYPE_BBI,
        /// <summary>
        /// 停损点转向 (* 主图 *)
        /// </summary>
        INDEX_TYPE_SAR,
        /// <summary>
        /// 量堆 (* 主图 *)
        /// </summary>
        INDEX_TYPE_TOWER,
        /// <summary>
        /// 大单成交 (* 副图 *)
        /// </summary>
        INDEX_TYPE_TAPI,
        /// <summary>
        /// 逆势操作 (* 主图 *)
        /// </summary>
        INDEX_TYPE_CDP,
        /// <summary>
        /// 指数平滑平均移动线 (* 主图 *)
        /// </summary>
        INDEX_TYPE_EXPMA,
        /// <summary>
        /// 筹码分布 (* 主图 *)
        /// </summary>
        INDEX_TYPE_DK,
        /// <summary>
        /// MASS指标 (* 副图 *)
        /// </summary>
        INDEX_TYPE_MASS,
        /// <summary>
        /// MIKE压力支撑 (* 主图 *)
        /// </summary>
        INDEX_TYPE_MIKE,
        /// <summary>
        /// 佳庆震荡 (* 副图 *)
        /// </summary>
        INDEX_TYPE_CHO,
        /// <summary>
        /// 市场情绪 (* 副图 *)
        /// </summary>
        INDEX_TYPE_SM,
        /// <summary>
        /// 动量变异指标 (* 副图 *)
        /// </summary>
        INDEX_TYPE_SMI,
        /// <summary>
        /// 均价 (* 主图 *)
        /// </summary>
        INDEX_TYPE_ZYP,
        /// <summary>
        /// 均量 (* 副图 *)
        /// </summary>
        INDEX_TYPE_ZYV,
        /// <summary>
        /// 变动速率震荡器 (* 副图 *)
        /// </summary>
        INDEX_TYPE_OSC,
        /// <summary>
        /// 大单统计 (* 主图 *)
        /// </summary>
        INDEX_TYPE_HOTPOINT,
        /// <summary>
        /// 价均乖离 (* 主图 *)
        /// </summary>
        INDEX_TYPE_MA_BIAS_PRICE,
        /// <summary>
        /// 量均乖离 (* 副图 *)
        /// </summary>
        INDEX_TYPE_MA_BIAS_VOLUME,
        /// <summary>
        /// 随机指标KD
        /// </summary>
        INDEX_TYPE_KD, 
        /// <summary>
        /// 多空线
        /// </summary>
        INDEX_TYPE_BLJTD
    };

    /// <summary>
    /// 鼠标命中测试
    /// </summary>
    public enum NewsHitTest
    {
        /// <summary>
        /// None is 0, which is also the default value, so an unset result reads as no hit.
        /// </summary>
        None = 0,
        KindTitle = 1,
        NewsLine = 2,
    };
    /// <summary>
    /// 视图画线类型
    /// </summary>
    public enum LineType
    {
        /// <summary>
        /// LineType values travel as the WPARAM of UserDefineWindowsMessage.DrawLine. The numbers
        /// are therefore part of the message contract and must not shift.
        /// </summary>
        NULLTYPE = 0,
        LINE = 1,				// GLOD 黄金分割线
        RECTANGLE = 2,			// 矩形选择
        GANNLINE = 3,			// 江恩线
        PTVALUE = 4,			// 价格标签
        GUMPUP = 5,	            // 上箭头标识
        GUMPDOWN = 6,			// 下箭头标识
        PARALINE = 7,		    // 平行线
        SINLINE = 8,			// 单线
        PIPE = 9,				// 管道线
        PARAPIPE = 10,			// 平行管道线
        GOLDLINE = 11,			// 四分线
        CYCLELINE = 12,			// 循环线 
        PERCENTUM = 13,			// 路线百分比
        WAVEBAND = 14,			// 轨道线
        RESISTANCE = 15,		// 趋势阻力线
        FIBONACCI = 16,			// 菲波那列
        LINEARREGRESSION_SINGLE = 17,	// 单线线性回归线
        LINEARREGRESSION_EXTEND = 18,	// 延长线性回归线
        LINEARREGRESSION_STAND = 19,	// 标准线性回归线
        DELALL = 20,			// 删除全部画线
        /// <summary>
        /// These implicit members take the values 21 to 24.
        /// </summary>
        ARROW_UP,               // 上箭头
        ARROW_DOWN,             // 下箭头
        TEXT,                    //文本标签
        DELETE,                 //删除
        /// <summary>
        /// CIRCLE is pinned to 29, so 25 to 28 are unused. The shapes that follow take 30 to 34,
        /// ending with EQUILATERAL_TRIANGLE at 34.
        /// </summary>
        CIRCLE=29,              //圆
        ELLIPSE,                //椭圆
        ARC,                    //弧线
        TRIANGLE,               //三角形
        LSOSCELES_TRIANGLE,     //等腰三角形
        EQUILATERAL_TRIANGLE    //等边三角形
    }
    /// <summary>
    /// 品种列表字体样式
    /// </summary>
    public enum QuoteGridFontStyle
    {
        /// <summary>
        /// 小字
        /// </summary>
        Small=-1,
        /// <summary>
        /// 普通字体
        /// </summary>
        Normal=0,
        /// <summary>
        /// 大字体
        /// </summary>
        Big=1,
    }

    #endregion
}
