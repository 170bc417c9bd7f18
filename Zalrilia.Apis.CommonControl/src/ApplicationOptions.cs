using System;

namespace Zalrilia.Apis.CommonControl
{
   /// <summary>
   /// 用户选项: the settings the controls read while running (list wheel, quote view layout).
   /// One shared instance, Default, held for the session.
   /// </summary>
   public class ApplicationOptions
   {
      private static readonly ApplicationOptions defaultOptions = new ApplicationOptions();

      private readonly QuoteViewOptions m_QuoteView = new QuoteViewOptions();

      /// <summary>
      /// 当前选项
      /// </summary>
      public static ApplicationOptions Default
      {
         get { return defaultOptions; }
      }

      /// <summary>
      /// 鼠标在品种列表时滚动轮子的情况 (OneRow unless changed).
      /// </summary>
      public MouseListWheelMode MouseListWheelMode
      {
         get;
         set;
      }

      /// <summary>
      /// 行情画面选项
      /// </summary>
      public QuoteViewOptions QuoteView
      {
         get { return m_QuoteView; }
      }
   }

   /// <summary>
   /// 行情画面选项
   /// </summary>
   public class QuoteViewOptions
   {
      /// <summary>
      /// 首页关联显示位置 (Header unless changed).
      /// </summary>
      public HomePageVisiblePosition VisiblePosition
      {
         get;
         set;
      }

      /// <summary>
      /// 关联面板是否收起 (QuoteNewsRelevance.SetState writes it).
      /// </summary>
      public bool RelevancePanelState
      {
         get;
         set;
      }
   }

   /// <summary>
   /// 首页关联显示位置: QuoteNewsRelevance reads "1:左侧，0：顶部 显示".
   /// </summary>
   public enum HomePageVisiblePosition
   {
      /// <summary>
      /// 顶部: the relevance combo and grid are shown above the news.
      /// </summary>
      Header = 0,
      /// <summary>
      /// 左侧: the relevance combo and grid are hidden.
      /// </summary>
      Left = 1
   }
}
