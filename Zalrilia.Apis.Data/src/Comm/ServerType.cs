using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 服务器类型。登录回应的服务器列表（Server 键）以数值给出类型；行情链路以它作为链路号
   /// （NetLinker.Id），行情权限（Hq 键）的第三段也是这个数值。
   /// </summary>
   /// <remarks>
   /// 数值顺序有含义：
   /// - AppServer 为 0（NetLinker 的应用链路号 Application 是常量 0）；
   /// - 大于 AppServer 且小于 Information 的是行情服务器（1..8），每种类型一条行情链路
   ///   （LinkerManager.SetQuoteServerList 与 ResponseRepeat 的 1..8 分组一致）；
   /// - 大于 0 且小于 News 的类型要经行情权限核对（PremissionHelper.ValidateServerType），
   ///   News 及以上的服务类型（升级、资讯、密码、我的资讯、综合新闻、异常报告）总是保留；
   /// - Undefined 为 999，即名义行情（交易行情）链路号。
   /// 同一中文名称的两个名字（App/AppServer、UPGrade/AppUpgrades、PasswordMobidy/PasswordService、
   /// InformationMine/GridDataAccess、SynthesisNews/NewsAddress、BugCollection/ExceptionReport）
   /// 取同一个值：唯一的 switch（LinkerManager.SetLinkerStatus）每对只用其中一个名字，
   /// 登录回应按新名字登记的服务因此得到同一个显示名称。Information 与 DataAccess 不同值：
   /// Information 是行情类型的上界 9，而资讯服务器（DataAccess）须在 News 之上才不受行情权限限制。
   /// </remarks>
   public enum ServerType
   {
      /// <summary>
      /// 应用服务
      /// </summary>
      AppServer = 0,
      /// <summary>
      /// 应用服务（同 AppServer）
      /// </summary>
      App = AppServer,
      /// <summary>
      /// 港股行情
      /// </summary>
      HKQuote = 1,
      /// <summary>
      /// 国内股票黄金外汇
      /// </summary>
      DomesticQuote = 2,
      /// <summary>
      /// 国内股票
      /// </summary>
      DomesticStock = 3,
      /// <summary>
      /// 港股延迟行情服务
      /// </summary>
      DelayHKQuote = 4,
      /// <summary>
      /// 资讯服务；行情服务器类型的上界（不含）
      /// </summary>
      Information = 9,
      /// <summary>
      /// 新闻服务；仅在行情权限含 "81081" 时保留
      /// </summary>
      News = 10,
      /// <summary>
      /// 升级服务
      /// </summary>
      UPGrade = 11,
      /// <summary>
      /// 升级服务（同 UPGrade）
      /// </summary>
      AppUpgrades = UPGrade,
      /// <summary>
      /// 资讯数据服务（资讯网页根地址）
      /// </summary>
      DataAccess = 12,
      /// <summary>
      /// 密码修改服务
      /// </summary>
      PasswordMobidy = 13,
      /// <summary>
      /// 密码修改服务（同 PasswordMobidy）
      /// </summary>
      PasswordService = PasswordMobidy,
      /// <summary>
      /// 我的资讯服务
      /// </summary>
      InformationMine = 14,
      /// <summary>
      /// 我的资讯服务（同 InformationMine）
      /// </summary>
      GridDataAccess = InformationMine,
      /// <summary>
      /// 综合新闻服务
      /// </summary>
      SynthesisNews = 15,
      /// <summary>
      /// 综合新闻服务（同 SynthesisNews）
      /// </summary>
      NewsAddress = SynthesisNews,
      /// <summary>
      /// Bug报告服务
      /// </summary>
      BugCollection = 16,
      /// <summary>
      /// 异常报告服务（同 BugCollection）
      /// </summary>
      ExceptionReport = BugCollection,
      /// <summary>
      /// 主数据：缓存列表回应的来源
      /// </summary>
      Main = 100,
      /// <summary>
      /// 应用数据回应（公告、权证、新闻、指标等）的来源
      /// </summary>
      Broker = 101,
      /// <summary>
      /// 全行情服务器：链路断开只报告，不由 TcpLink 重连
      /// </summary>
      ALL_QUOTE = 102,
      /// <summary>
      /// 交易行情服务（名义行情链路）
      /// </summary>
      Undefined = 999
   }
}
