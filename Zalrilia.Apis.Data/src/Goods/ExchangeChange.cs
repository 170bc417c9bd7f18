using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 交易所变动：一个交易所一种商品类型的最新变动数据。
   /// Key is "交易所代码 类型代码"; two changes with the same key are equal, so a newer change
   /// replaces the older one in ExchangeManager.ChangeList.
   /// </summary>
   public class ExchangeChange
   {
      private readonly string m_ExchangeCode;
      private readonly int m_GoodsType;
      private readonly DateTime m_Time;

      public ExchangeChange( string exchangeCode, int goodsType, DateTime time )
      {
         m_ExchangeCode = exchangeCode;
         m_GoodsType = goodsType;
         m_Time = time;
      }

      /// <summary>
      /// 标识："交易所代码 类型代码"
      /// </summary>
      public string Key
      {
         get { return m_ExchangeCode + " " + m_GoodsType; }
      }

      /// <summary>
      /// 交易所代码
      /// </summary>
      public string ExchangeCode
      {
         get { return m_ExchangeCode; }
      }

      /// <summary>
      /// 商品类型代码
      /// </summary>
      public int GoodsType
      {
         get { return m_GoodsType; }
      }

      /// <summary>
      /// 变动时间
      /// </summary>
      public DateTime Time
      {
         get { return m_Time; }
      }

      /// <summary>
      /// 变动内容，逗号分隔（交易所代码,新标记,商品代码,标记,新类型代码,上次标记）
      /// </summary>
      public string Mark { get; set; }

      public override bool Equals( object obj )
      {
         ExchangeChange other = obj as ExchangeChange;
         return other != null && other.Key == Key;
      }

      public override int GetHashCode()
      {
         return Key.GetHashCode();
      }
   }
}
