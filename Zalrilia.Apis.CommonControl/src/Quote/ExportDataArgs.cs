using System;
using System.Windows.Forms;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.CommonControl.Quote
{
   /// <summary>
   /// 图表导出数据: the history reply the chart holds for a view (a 10-byte header, then 36-byte
   /// bars), with the goods, the cycle and the format to write it in.
   /// </summary>
   public class ExportDataArgs : EventArgs
   {
      private QuoteGoods m_QuoteGood;
      private ExportType m_ExportType;
      private CycleType m_Cyc;
      private byte[] m_ArryDate;
      private IWin32Window m_Owern;

      /// <summary>
      /// 合约
      /// </summary>
      public QuoteGoods QuoteGood
      {
         get { return m_QuoteGood; }
         set { m_QuoteGood = value; }
      }

      /// <summary>
      /// 导出格式
      /// </summary>
      public ExportType ExportType
      {
         get { return m_ExportType; }
         set { m_ExportType = value; }
      }

      /// <summary>
      /// 周期
      /// </summary>
      public CycleType Cyc
      {
         get { return m_Cyc; }
         set { m_Cyc = value; }
      }

      /// <summary>
      /// 图表的历史数据
      /// </summary>
      public byte[] ArryDate
      {
         get { return m_ArryDate; }
         set { m_ArryDate = value; }
      }

      /// <summary>
      /// 父窗口 (null when the export was started from the chart's export button)
      /// </summary>
      public IWin32Window Owern
      {
         get { return m_Owern; }
         set { m_Owern = value; }
      }
   }
}
