using System;
using System.Windows.Forms;
using Zalrilia.Apis.CommBiz;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Information;
using Zalrilia.Apis.QuoteList;
using Zalrilia.Diagnostics;

namespace Zalrilia.Apis
{
   /// <summary>
   /// 主窗口的新闻、资讯与键盘精灵: the news panel along the bottom (QuoteNewsRelevance, and
   /// HKRelevance for a Hong Kong goods) fed by NewsFeed; the information windows of the 资讯
   /// menu and of a clicked news line (InfoManager); and the keys wizard, opened by a letter or
   /// digit typed in the main window or the quote list, which opens the goods chosen.
   /// </summary>
   public partial class MainForm
   {
      private const string ActionTodayRead = "TodayRead";
      private const string ActionNagetive = "Nagetive";
      private const string ActionMultilateraIndex = "MultilateraIndex";
      private const string ActionSingleIndex = "SingleIndex";
      private const string ActionHelp = "Help";
      private const string ActionWebSite = "WebSite";

      /// <summary>
      /// 资讯栏目: the action "SubSite:WebSiteType:relative path" opens the path under the
      /// information root in the section's window, e.g. "SubSite:FinanceNew:News/Finance.aspx".
      /// </summary>
      private const string ActionSubSite = "SubSite:";

      /// <summary>
      /// 滚动新闻的刷新间隔 (ms)
      /// </summary>
      private const int RollingNewsInterval = 60000;

      private QuoteNewsRelevance newsRelevance;
      private HKRelevance hkRelevance;
      private NewsFeed newsFeed;
      private System.Windows.Forms.Timer newsTimer;

      partial void InitInformation()
      {
         actions[ActionTodayRead] = delegate { ShowInformation( InfoManager.OpenTodayRead() ); };
         actions[ActionNagetive] = delegate { ShowInformation( InfoManager.OpenNagetive() ); };
         actions[ActionMultilateraIndex] = delegate { ShowInformation( InfoManager.OpenEconomyIndex( WebSiteType.MultilateraIndex ) ); };
         actions[ActionSingleIndex] = delegate { ShowInformation( InfoManager.OpenEconomyIndex( WebSiteType.Single ) ); };
         actions[ActionHelp] = delegate { ShowInformation( InfoManager.OpenHelp() ); };
         actions[ActionWebSite] = delegate { ShowInformation( InfoManager.OpenWebSite( ApplicationParamater.NominalInfo.WebSite ) ); };
         AddSubSiteActions( menuStrip.Items );

         newsRelevance = new QuoteNewsRelevance();
         newsRelevance.Dock = DockStyle.Bottom;
         newsRelevance.Height = 230;
         hkRelevance = new HKRelevance();
         hkRelevance.Dock = DockStyle.Right;
         newsRelevance.UrlClick += new EventHandler<UriEventArgs>( News_UrlClick );
         hkRelevance.UrlClick += new EventHandler<UriEventArgs>( News_UrlClick );
         // the strip along the bottom and the HK panel at the right, inside the menu and status
         // strips and outside a view filling the rest
         Controls.Add( newsRelevance );
         newsRelevance.BringToFront();
         Controls.Add( hkRelevance );
         hkRelevance.BringToFront();
         foreach ( Control control in Controls )
         {
            if ( control.Dock == DockStyle.Fill )
            {
               control.BringToFront();
               break;
            }
         }
         newsFeed = new NewsFeed( newsRelevance, hkRelevance );
         newsTimer = new System.Windows.Forms.Timer();
         newsTimer.Interval = RollingNewsInterval;
         newsTimer.Tick += delegate { newsFeed.RequestRollingNews(); };

         AttachKeysWizard( this );

         this.Shown += delegate
         {
            SetNewsGoods( FirstPageGoods() );
            newsTimer.Start();
         };
         LinkerManager.Response += new EventHandler<ResponseEventArgs>( Information_Response );
         this.Disposed += delegate
         {
            LinkerManager.Response -= new EventHandler<ResponseEventArgs>( Information_Response );
            newsTimer.Dispose();
            newsFeed.Dispose();
         };
      }

      /// <summary>
      /// The goods list or the HK warrant list has arrived (network thread): once both are in Caches
      /// (MainForm.Quote applies them on this window's thread, queued before), the first page's
      /// goods, if it was missing when the window was shown, becomes the news goods (and the HK
      /// panel's related goods are found in them).
      /// </summary>
      private void Information_Response( object sender, ResponseEventArgs e )
      {
         if ( ( e.FunCode != (int)AppFunction.GoodsList && e.FunCode != (int)AppFunction.HKWarrantList ) || !IsHandleCreated || IsDisposed )
         {
            return;
         }
         BeginInvoke( new MethodInvoker( delegate
         {
            if ( newsFeed.Goods == null && cacheLists.ContainsKey( AppFunction.GoodsList ) && cacheLists.ContainsKey( AppFunction.HKWarrantList ) )
            {
               SetNewsGoods( FirstPageGoods() );
            }
         } ) );
      }

      /// <summary>
      /// 新闻面板的商品: the panel shows its news; the HK panel only for a Hong Kong goods.
      /// </summary>
      private void SetNewsGoods( QuoteGoods goods )
      {
         if ( goods == null )
         {
            return;
         }
         hkRelevance.Visible = goods.ExchangeCode == GoodsDetailForm.HKExchange;
         newsFeed.SetGoods( goods );
      }

      /// <summary>
      /// 首页的商品: the first window of the first page (Config\FirstPage.config) that names one;
      /// null while the goods list has not arrived.
      /// </summary>
      private QuoteGoods FirstPageGoods()
      {
         foreach ( FirstPageFrom page in SystemFirstPageExtendConfig.FunctionList )
         {
            if ( !string.IsNullOrEmpty( page.Exchange ) && !string.IsNullOrEmpty( page.GoodsCode ) )
            {
               return QuoteCategoryManager.FindGoods( page.Exchange, page.GoodsCode );
            }
         }
         return null;
      }

      /// <summary>
      /// The goods of the goods list or, while the list has not arrived, one of that exchange and
      /// code alone (its text fields empty, as from a list row without them).
      /// </summary>
      private QuoteGoods FindGoods( string exchange, string code )
      {
         QuoteGoods goods = QuoteCategoryManager.FindGoods( exchange, code );
         if ( goods == null )
         {
            goods = new QuoteGoods( exchange, code, QuoteCategory.Basic );
            goods.Name = goods.SectorCode = goods.RelevanceCode = string.Empty;
         }
         return goods;
      }

      private void AddSubSiteActions( ToolStripItemCollection items )
      {
         foreach ( ToolStripItem item in items )
         {
            string action = item.Tag as string;
            if ( action != null && action.StartsWith( ActionSubSite ) )
            {
               string[] parts = action.Split( new char[] { ':' }, 3 );
               WebSiteType type = (WebSiteType)Enum.Parse( typeof( WebSiteType ), parts[1] );
               string path = parts[2];
               actions[action] = delegate { ShowInformation( InfoManager.OpenSubSite( type, path ) ); };
            }
            ToolStripMenuItem menu = item as ToolStripMenuItem;
            if ( menu != null )
            {
               AddSubSiteActions( menu.DropDownItems );
            }
         }
      }

      /// <summary>
      /// 新闻标题或分类的链接: a new information window at the news page.
      /// </summary>
      internal void News_UrlClick( object sender, UriEventArgs e )
      {
         ShowInformation( InfoManager.OpenWebSite( e.Url ) );
      }

      /// <summary>
      /// Shows an information window (null: no information server in the logon reply) and logs
      /// the page it was handed.
      /// </summary>
      private void ShowInformation( Form form )
      {
         if ( form == null )
         {
            MessageDialog.Show( this, "没有可用的资讯服务。", Text, MessageBoxButtons.OK, MessageBoxIcon.Information );
            return;
         }
         InformationForm information = form as InformationForm;
         if ( information != null )
         {
            information.WebSiteKeyPressArg -= new EventHandler<WebSiteKeyPress>( Information_WebSiteKeyPress );
            information.WebSiteKeyPressArg += new EventHandler<WebSiteKeyPress>( Information_WebSiteKeyPress );
            AddinConsole.FileLog.Write( "资讯窗口 " + form.Text + ": " + information.Url );
         }
         else if ( form is SystemFristPageFrom )
         {
            AddinConsole.FileLog.Write( "资讯窗口 " + form.Text + ": " + ( (SystemFristPageFrom)form ).Url );
         }
         form.Show();
         form.Activate();
      }

      /// <summary>
      /// F10/F11 页上键盘精灵选中的商品
      /// </summary>
      private void Information_WebSiteKeyPress( object sender, WebSiteKeyPress e )
      {
         OpenGoods( e.Goods );
      }

      /// <summary>
      /// Letters and digits typed in the form (KeyPreview) open the keys wizard.
      /// </summary>
      internal void AttachKeysWizard( Form form )
      {
         form.KeyPreview = true;
         form.KeyPress -= new KeyPressEventHandler( KeysWizard_KeyPress );
         form.KeyPress += new KeyPressEventHandler( KeysWizard_KeyPress );
      }

      /// <summary>
      /// 键盘精灵: over the securities of the keys-wizard table; the goods chosen is opened and
      /// becomes the news panel's goods.
      /// </summary>
      private void KeysWizard_KeyPress( object sender, KeyPressEventArgs e )
      {
         Form form = (Form)sender;
         if ( !char.IsLetterOrDigit( e.KeyChar ) || form.ActiveControl is TextBoxBase )
         {
            return;
         }
         e.Handled = true;
         KeysWizardResult result = KeysWizard.ShowDialog( form, e, KeysWizardFilters.SecurityType, null );
         if ( result.HasResult && result.Type == KeysWizardFilters.Quote )
         {
            QuoteGoods goods = FindGoods( result.Value, result.Value2 );
            SetNewsGoods( goods );
            OpenGoods( goods );
         }
      }

      /// <summary>
      /// 打开商品: its goods detail window.
      /// </summary>
      internal void OpenGoods( QuoteGoods goods )
      {
         GoodsDetailForm.Open( this, goods );
      }
   }
}
