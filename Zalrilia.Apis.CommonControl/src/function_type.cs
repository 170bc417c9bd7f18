using System;
using System.Data;
using System.Runtime.InteropServices;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.CommonControl
{
/// <summary>
/// 客户端应用程序类型
/// </summary>
public enum ApplictionType
 {
     /// <summary>
     /// QQ类型
     /// </summary>
     QQ = 1,
     /// <summary>
     /// 网页类型
     /// </summary>
     Web = 2
 }
/// <summary>
/// 坐标显示类型
/// </summary>
[Flags]
public enum AxisShow
 {
     /// <summary>
     /// 都不显示
     /// </summary>
     None = 0,
     /// <summary>
     /// 价格轴显示
     /// </summary>
     Price = 1,
     /// <summary>
     /// 比例轴显示
     /// </summary>
     Rate = 2
 }
/// <summary>
/// 设置图形的试试显示类型
/// </summary>
public enum ChartViewType
 {
    /// <summary>
     /// 不显示类型
     /// </summary>
     None,
    /// <summary>
     /// 仅仅实时显示
     /// </summary>
     OnlyView,
    /// <summary>
     /// 实时显示和比价带
     /// </summary>
     ViewAndPricBand
 }
/// <summary>
/// 弹出窗口模式
/// </summary>
public enum FromShowModel
{
    /// <summary>
    /// 可层叠
    /// </summary>
    Cascade,
    /// <summary>
    /// 水平平铺
    /// </summary>
    TileHorizontal,
    /// <summary>
    /// 垂直平铺
    /// </summary>
    TileVertical,
    /// <summary>
    /// 排列图标
    /// </summary>
    ArrangeIcons,
    /// <summary>
    /// 用户自定义
    /// </summary>
    Custom
}
/// <summary>
/// 调用功能名
/// </summary>
public enum FunctionName
{
    /// <summary>
    /// 空
    /// </summary>
    None,
    /// <summary>
    /// 品种列表
    /// </summary>
    QuoteList,
    /// <summary>
    /// 图形界面
    /// </summary>
    QuoteView,
    /// <summary>
    /// 自选看盘
    /// </summary>
    MultinoStockViewForm,
    /// <summary>
    /// 周期联动
    /// </summary>
    MultinoCycViewForm
}
/// <summary>
/// 读取存盘中的数据类型
/// </summary>
public enum MemoryCacheType
{
    /// <summary>
    /// 品种
    /// </summary>
    Goods,
    /// <summary>
    /// 资金
    /// </summary>
    Financial,
    /// <summary>
    /// 窝轮
    /// </summary>
   Warrant,
   /// <summary>
   /// 键盘精灵
   /// </summary>
   KeyGhost,
    /// <summary>
    /// 指数成分股
    /// </summary>
    IndexComponent=99,
    /// <summary>
    /// 汇率
    /// </summary>
    RmbRate=26,
    /// <summary>
    /// 股票附加数据: the financial table (ExchangeCode, GoodsCode, Eps ... EndDate) that
    /// QuoteCategoryManager.FillExtentData reads, so it shares Financial's value.
    /// </summary>
    StockAddition = Financial,
    /// <summary>
    /// 权证附加数据: the warrant table (WarrantsSort, Direction, Nature, Cbbc, Issuer ...)
    /// that QuoteCategoryManager.FillExtentData reads, so it shares Warrant's value.
    /// </summary>
    WarrantsAddition = Warrant,
    /// <summary>
    /// 商品权证: the warrant table again; HKRelevanceGoods reads its char Direction column.
    /// </summary>
    QuoteGoodsWarrants = Warrant,
    /// <summary>
    /// 商品基本信息: the goods table; QuoteChartManager reads its Sort column by exchange and code.
    /// </summary>
    QuoteBaseInfo = Goods

}
public enum ModuleState
{
    Hided,
    Disabled,
    Enabled
}
/// <summary>
/// WebSite is -1, so a zero value means NavigatePage. Custom follows QuoteList and takes the value
/// 2.
/// </summary>
public enum NominalFirstPage
{
    /// <summary>
    /// 网址网址首页
    /// </summary>
    WebSite = -1,
    /// <summary>
    /// 导航页面
    /// </summary>
    NavigatePage = 0,
    /// <summary>
    /// 行情列表
    /// </summary>
    QuoteList=1,
    /// <summary>
    /// 自定义
    /// </summary>
    Custom
}
/// <summary>
/// Http starts at 1 and Sock5 is 2. A zero value is not a named member.
/// </summary>
public enum ProxyProtocol
{
    Http = 1,
    Sock5
}

/// <summary>
/// 代理设置的种类
/// </summary>
public enum ProxyUseMode
{
    /// <summary>
    /// 不使用代理
    /// </summary>
    None,
    /// <summary>
    /// 使用IE代理
    /// </summary>
    UseIE,
    /// <summary>
    /// 用户自定义
    /// </summary>
    UserDefine
}



/// <summary>
/// 鼠标在品种列表时滚动轮子的情况
/// </summary>
public enum MouseListWheelMode
{
    /// <summary>
    /// 一行移动
    /// </summary>
    OneRow,
    /// 一页移动
    OnePage
}
public enum QuoteViewOpenMode
{
    Self,
    OtherInstance
}
public enum TradeDetailType
{
    GoodsChange,
    GoodsPriceVolume
}

/// <summary>
/// 热键修饰键
/// </summary>
[Flags]
public enum KeyModifiers
 {
     /// <summary>
     /// These bit values match the Win32 MOD_ALT, MOD_CONTROL, MOD_SHIFT and MOD_WIN flags. Combine
     /// them with |; for example, Ctrl | Shift is 6.
     /// </summary>
     None = 0x0000,   //  没有热健
     Alt = 0x0001,   //  ALT
     Ctrl = 0x0002,   //  CTRL
     Shift = 0x0004,   // SHIFT
     WindowsKey = 0x0008    // WINDOWS
 } 
/// <summary>
/// 键盘精灵向导过滤集合
/// </summary>
[Serializable]
[ComVisible(true), Flags]
public enum KeysWizardFilters
 {
     /// <summary>
     /// 无过滤
     /// </summary>
     None = 0,
     /// <summary>
     /// 过滤品种名称
     /// </summary>
     Goods = 1,
     /// <summary>
     /// 过滤板块名称
     /// </summary>
     CustomPlate = 2,
     /// <summary>
     /// 过滤指标
     /// </summary>
     QuoteViewIndicator = 4,
     /// <summary>
     /// 过滤周线
     /// </summary>
     Cycle = 5,
     /// <summary>
     /// 行情: the Type of a keys-wizard row naming a security (Value = exchange, Value2 = code,
     /// Value3 = sort); choosing it opens that security's quote.
     /// </summary>
     Quote = 8,
     /// <summary>
     /// 过滤证券: shows the rows of securities, i.e. goods-name rows and quote rows.
     /// </summary>
     SecurityType = Goods | Quote
 }
/// <summary>
/// 导入导出模式
/// </summary>
[Flags]
public enum ImportExportMode
{
    /// <summary>
    /// 无
    /// </summary>
    None    = 0,
    /// <summary>
    /// 环境设置
    /// </summary>
    Environment = 0x0001,
    /// <summary>
    /// 行情图表
    /// </summary>
    QuoteChart  = 0x0002,
    /// <summary>
    /// 客户自定义数据
    /// </summary>
    UserData    = 0x0004
}

/// <summary>
/// Top is -1, so a zero-initialized value means Bottom.
/// </summary>
public enum KeysWizardInputBoxDockStyle
{
    Top = -1,
    Bottom
}
/// <summary>
/// 联动位置
/// </summary>
[Flags]
public enum RelevancePosition
{
    /// <summary>
    /// 无
    /// </summary>
    None = -1,
    /// <summary>
    /// 新建右侧
    /// </summary>
    NewRight,
    /// <summary>
    /// 价格栏的右侧
    /// </summary>
    PricePanelRight
    
}
/// <summary>
/// WebContent has matching CanGoBack, CanGoForward, GoBack, GoForward, Navigated and
/// RefreshNavigate members. However, it does not declare this interface and has no
/// WebSiteKeyPressArg event.
/// </summary>
public interface IWebNavigate
{
    bool CanGoBack
    {
        get;   
    }
    bool CanGoForward
    {
        get;
    }
    bool GoBack();
    bool GoForward();
    event EventHandler Navigated;
    event EventHandler<Data.WebSiteKeyPress> WebSiteKeyPressArg;
    void RefreshNavigate();
}
/// <summary>
/// Same navigation members as IWebNavigate, but with FunctionEnter in place of WebSiteKeyPressArg.
/// </summary>
public interface IWebNavigateFistPage
{
    bool CanGoBack
    {
        get;
    }
    bool CanGoForward
    {
        get;
    }
    bool GoBack();
    bool GoForward();
    event EventHandler Navigated;
    event EventHandler<Data.FunctionExcuteArgs> FunctionEnter;
    void RefreshNavigate();
}
/// <summary>
/// 品种列表操作控制接口
/// </summary>
public interface IQuoteListOperate
{
    event EventHandler OpenRelevanceExpress;
    void MoveFirst();
    void MoveLast();
    void MoveNext();
    /// <summary>
    /// 下一页
    /// </summary>
    void MoveNextPage();
    /// <summary>
    /// 上一个品种
    /// </summary>
    void MovePrev();
    /// <summary>
    /// 上一页
    /// </summary>
    void MovePrevPage();

    Data.QuoteGoods MainGoods
    {
        get;
    }
    Quote.QuoteGridFontStyle FontStyle
    {
        get;
        set;
    }
    Data.GoodsKeyedCollection DataSource
    {
        get ;
    }
    DevExpress.XtraGrid.Columns.GridColumnCollection Columns
    {
        get;
    }
    DataRow[] GoodsRow
    {
        get ;
    }
    int GoodsIndex
    {
        get;
    }
}


/// <summary>
/// 品种图形操作控制接口
/// </summary>
public interface IQuoteViewOperate
{
    event EventHandler OnChangeMenuStatus;
    event EventHandler CycChange;
    event EventHandler OpenGoodsF10;
    event EventHandler OpenDrawTool;
    event EventHandler<TradeDetailEventArgs> TradeDetailOpen;
    event EventHandler<Quote.RelevanceExpress> OpenRelevanceExpress;


    QuoteGoods MainGoods
    {
        get;
    }
    bool IsDisplayDraw
    {
        get;
    }

    void AddgoodsChange();
    void OpenNextGoods();
    void OpenPrevGoods();
    void SetChartDisplayState(bool displayed);
    void MoveChart();

    void ExportDataToExcel();
    void RepeatLoadInvestLog();
    void DeleteInvestLog();
    void ChangeCycView(MenuItemMessage message);
    void ChangeCyc(CycleType cyc);
    CycleType CurrCycleType
    {
        get;
    }

    Rehanotation CurrRehanotation
    {
        get;
    }

    void DrawLine(int lintype);
    
    void ViewRehabilitation(Rehanotation rehanotation);
}


/// <summary>
/// IQuoteCategoryUpdateTik 接口
///</summary>
public interface IQuoteCategoryUpdateTik
{
    /// <summary>
    /// This takes event-argument types, while IQuoteGoodsUpdateTik below takes a LastTikQuote and
    /// also carries the Goods it is bound to.
    /// </summary>
    void UpdateLastTik(Data.UpdateLastTikEventArgs lastTik);
    void UpdateTik(Data.UpdateTikQuoteEventArgs tik);
    void QuoteClear();
}


/// <summary>
/// IQuoteGoodsUpdateTik 接口
///</summary>
public interface IQuoteGoodsUpdateTik
{
    Data.QuoteGoods Goods{get;set;}
    void UpdateLastTik(Data.LastTikQuote lastTik);
    void UpdateTik(Data.UpdateTikQuoteEventArgs tik);
    void QuoteClear();
}

public interface IQuoteDetailOperate
{
    void MoveNextPage();
    void MovePrevPage();
    Data.QuoteGoods MainGoods
    {
        get;
    }
    TradeDetailType DetailType
    {
        get;
    }
    object DataSource
    {
        get;
    }
}

public interface IMulitViewOperate
{
    void MoveNextPage();
    void MovePrevPage();

    DataRow[] GoodsRow
    {
        get;
    }
    int GoodsIndex
    {
        get;
    }
    Data.QuoteGoods MainGoods
    {
        get;
    }
    void UpdateViewCount();
    void ChangeCyc(Data.CycleType cyc);
}
public interface IAHViewOperate
{
     event EventHandler<TradeDetailEventArgs> TradeDetailOpen;
}
}
