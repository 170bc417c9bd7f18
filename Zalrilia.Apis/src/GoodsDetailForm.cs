using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Zalrilia.Apis.CommBiz;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.CommonControl.Quote;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Data.Analyze;
using Zalrilia.Apis.Data.CommResponse;
using Zalrilia.Apis.Data.DataManager;
using Zalrilia.Apis.QuoteList;
using Zalrilia.Quote.Messages;

namespace Zalrilia.Apis
{
   /// <summary>
   /// 商品明细窗口: one window per goods, opened from the quote list (a row's double click or Enter)
   /// or the keys wizard (MainForm.OpenGoods).
   /// <list type="bullet">
   /// <item>a mainland goods: PricePanel (PriceCard over PriceDetailTabControl: time and sales,
   /// price volume, financial values, related goods);</item>
   /// <item>a Hong Kong goods (exchange 81): HKPriceCard, HKPriceBoard (bid/ask and the five
   /// levels), PriceBrokerOrder (the broker queue, LinkerManager.RequestHKBroker), PriceChangeView
   /// (time and sales), HKFinancePanel and HKRelevance (related goods: a click shows that goods in
   /// this window; the goods' news through a NewsFeed of its own, a title opening the information
   /// window as the main window's news do).</item>
   /// </list>
   /// The goods (and a warrant's underlying, QuoteGoods.Tar) are kept up to date by QuoteFeed; each
   /// tick goes to the controls' UpdateTik, each trade is added to the time and sales (and asks for
   /// the broker queue again) and makes the price volume table (分价) again; the warrant and goods
   /// value data come from MainForm.RequestGoodsData.
   /// A double click on the time and sales opens the trade detail window, a related goods group the
   /// quote list of its goods.
   /// </summary>
   public class GoodsDetailForm : Form
   {
      /// <summary>
      /// 港股的交易所代码
      /// </summary>
      internal const string HKExchange = "81";

      /// <summary>
      /// 经纪队列应答的类型 (the "t" of LinkerManager.RequestHKBroker)
      /// </summary>
      internal const int BrokerReplyType = 't';

      private static readonly List<GoodsDetailForm> openForms = new List<GoodsDetailForm>();

      private readonly MainForm m_Main;
      private readonly bool m_HK;
      private QuoteGoods m_Goods;
      // whether a tick of the goods has come since it was shown
      private bool m_Quoted;

      internal PricePanel pricePanel;

      internal HKPriceCard hkPriceCard;
      internal HKPriceBoard hkPriceBoard;
      internal PriceBrokerOrder brokerOrder;
      internal PriceChangeView changeView;
      internal HKFinancePanel financePanel;
      internal HKRelevance relevance;
      private NewsFeed newsFeed;

      private GoodsDetailForm( MainForm main, QuoteGoods goods )
      {
         m_Main = main;
         m_HK = goods.ExchangeCode == HKExchange;
         this.BackColor = Color.Black;
         this.ForeColor = Color.WhiteSmoke;
         this.StartPosition = FormStartPosition.WindowsDefaultLocation;
         if ( m_HK )
         {
            InitHK();
         }
         else
         {
            InitMainland();
         }
         QuoteFeed.GoodsUpdated += new EventHandler<GoodsUpdatedEventArgs>( QuoteFeed_GoodsUpdated );
         LinkerManager.HisResponse += new EventHandler<ResponseEventArgs>( LinkerManager_HisResponse );
         m_Main.GoodsDataReceived += new EventHandler<QuoteGoodsEventArgs>( Main_GoodsDataReceived );
         m_Goods = goods;
         AddChartButton();
      }

      /// <summary>
      /// The goods is shown once the window has its handle (the replies to its requests are shown
      /// on the window's thread).
      /// </summary>
      protected override void OnLoad( EventArgs e )
      {
         base.OnLoad( e );
         ShowGoods( m_Goods );
      }

      /// <summary>
      /// Opens the goods in its window (the window already showing it, or a new one).
      /// </summary>
      internal static GoodsDetailForm Open( MainForm main, QuoteGoods goods )
      {
         GoodsDetailForm form = null;
         foreach ( GoodsDetailForm open in openForms )
         {
            if ( open.Goods.Equals( goods ) )
            {
               form = open;
            }
         }
         if ( form == null )
         {
            form = new GoodsDetailForm( main, goods );
            openForms.Add( form );
         }
         form.Show();
         form.Activate();
         return form;
      }

      /// <summary>
      /// 显示的商品
      /// </summary>
      public QuoteGoods Goods
      {
         get { return m_Goods; }
      }

      private void InitMainland()
      {
         this.ClientSize = new Size( 300, 640 );
         pricePanel = new PricePanel();
         pricePanel.Dock = DockStyle.Fill;
         pricePanel.TradeDetailOpen += delegate( object sender, TradeDetailEventArgs e ) { OpenTradeDetail( e.Goods ); };
         pricePanel.RelevanceDetailOpen += delegate( object sender, RelevanceExpress e )
         {
            m_Main.ShowQuoteList( QuoteListManager.OpenQuoteList( e.Name, e.Expression ) );
         };
         Controls.Add( pricePanel );
      }

      /// <summary>
      /// The card at the left; the board over the broker queue in the middle; the time and sales at
      /// the right; the financial panel and the related goods along the bottom.
      /// </summary>
      private void InitHK()
      {
         this.ClientSize = new Size( 900, 700 );
         hkPriceCard = new HKPriceCard();
         hkPriceCard.Dock = DockStyle.Left;
         hkPriceBoard = new HKPriceBoard();
         hkPriceBoard.Dock = DockStyle.Top;
         // the broker queue sets its own height (the longer side), in a scrolling panel
         brokerOrder = new PriceBrokerOrder();
         brokerOrder.Dock = DockStyle.Top;
         Panel brokerPanel = new Panel();
         brokerPanel.AutoScroll = true;
         brokerPanel.Dock = DockStyle.Fill;
         brokerPanel.Controls.Add( brokerOrder );
         Panel middle = new Panel();
         middle.Dock = DockStyle.Left;
         middle.Width = 300;
         middle.Controls.Add( brokerPanel );
         middle.Controls.Add( hkPriceBoard );
         changeView = new PriceChangeView();
         changeView.Dock = DockStyle.Fill;
         changeView.BackColor = Color.Black;
         changeView.ForeColor = Color.WhiteSmoke;
         changeView.DoubleClick += delegate { OpenTradeDetail( m_Goods ); };
         financePanel = new HKFinancePanel();
         financePanel.Dock = DockStyle.Fill;
         relevance = new HKRelevance();
         relevance.Dock = DockStyle.Right;
         relevance.FocusGoodsChanged += new EventHandler( Relevance_FocusGoodsChanged );
         relevance.UrlClick += new EventHandler<UriEventArgs>( m_Main.News_UrlClick );
         newsFeed = new NewsFeed( null, relevance );
         Panel bottom = new Panel();
         bottom.Dock = DockStyle.Bottom;
         bottom.Height = 175;
         bottom.Controls.Add( financePanel );
         bottom.Controls.Add( relevance );
         Controls.Add( changeView );
         Controls.Add( middle );
         Controls.Add( hkPriceCard );
         Controls.Add( bottom );
      }

      /// <summary>
      /// Shows the goods: its goods (and underlying) become shown goods of the feed, each control
      /// gets it (the HK controls cleared first, as PricePanel clears its own), with the trades so
      /// far; its warrant and goods value data and, for a Hong Kong goods, its broker queue and news
      /// are asked for.
      /// </summary>
      internal void ShowGoods( QuoteGoods goods )
      {
         m_Goods = goods;
         m_Quoted = false;
         this.Text = goods.Name + "(" + goods.GoodsCode + ")";
         List<QuoteGoods> shown = new List<QuoteGoods>();
         shown.Add( goods );
         if ( !string.IsNullOrEmpty( goods.RelevanceCode ) )
         {
            goods.Tar = QuoteCategoryManager.FindGoods( goods.ExchangeCode, goods.RelevanceCode );
            if ( goods.Tar != null )
            {
               shown.Add( goods.Tar );
            }
         }
         QuoteFeed.SetVisibleGoods( this, shown );
         if ( m_HK )
         {
            hkPriceCard.QuoteClear();
            hkPriceBoard.QuoteClear();
            brokerOrder.QuoteClear();
            changeView.QuoteClear();
            financePanel.QuoteClear();
            hkPriceCard.Goods = goods;
            hkPriceBoard.Goods = goods;
            brokerOrder.Goods = goods;
            changeView.Goods = goods;
            changeView.DataSource = QuoteFeed.GetChanges( goods );
            financePanel.Goods = goods;
            newsFeed.SetGoods( goods );
            RepaintBrokerOrder();
            LinkerManager.RequestHKBroker( goods );
         }
         else
         {
            pricePanel.Goods = goods;
            pricePanel.SetGoodsChange( new GoodsChangeDetailEventArgs( goods, QuoteFeed.GetChanges( goods ) ) );
         }
         SetPriceVolume();
         m_Main.RequestGoodsData( goods );
      }

      /// <summary>
      /// 实时行情: the goods' tick to each control (a trade into the time and sales first, and the
      /// broker queue asked for again); the underlying's to the card.
      /// </summary>
      private void QuoteFeed_GoodsUpdated( object sender, GoodsUpdatedEventArgs e )
      {
         if ( !e.Goods.Equals( m_Goods ) )
         {
            if ( m_HK && m_Goods.Tar != null && e.Goods.Equals( m_Goods.Tar ) )
            {
               hkPriceCard.UpdatePriceCardLastTik( new LastTikQuote( m_Goods ) );
            }
            return;
         }
         if ( e.ChangeDetail != null )
         {
            SetPriceVolume();
         }
         if ( !m_HK )
         {
            pricePanel.UpdateTik( e );
            if ( !m_Quoted )
            {
               // 财务: its rates show once the goods has a quote
               m_Quoted = true;
               pricePanel.RefreshGoods();
            }
            return;
         }
         hkPriceCard.UpdatePriceCardTik( e );
         hkPriceBoard.UpdateTik( e );
         brokerOrder.UpdateTik( e );
         RepaintBrokerOrder();
         if ( e.ChangeDetail != null && changeView.DataSource != null )
         {
            changeView.DataSource.Add( e.ChangeDetail );
         }
         changeView.UpdateTik( e );
         if ( e.ChangeDetail != null )
         {
            LinkerManager.RequestHKBroker( m_Goods );
         }
      }

      /// <summary>
      /// 分价: the goods' price volume table, from its trades so far, to the 分价 tab of the price
      /// panel (a mainland goods).
      /// </summary>
      private void SetPriceVolume()
      {
         if ( !m_HK )
         {
            pricePanel.SetPriceVolume( PriceVolumes( m_Goods, QuoteFeed.GetChanges( m_Goods ) ) );
         }
      }

      /// <summary>
      /// 分价表: per price of the trades, the volume traded at it and its share (percent) of all
      /// their volume, the highest price first.
      /// </summary>
      private static PriceVolumeRateEventArgs PriceVolumes( QuoteGoods goods, List<GoodsChangeDetail> trades )
      {
         SortedDictionary<decimal, long> volumes = new SortedDictionary<decimal, long>();
         long total = 0;
         foreach ( GoodsChangeDetail trade in trades )
         {
            long volume;
            volumes.TryGetValue( trade.Price, out volume );
            volumes[trade.Price] = volume + trade.Volume;
            total += trade.Volume;
         }
         List<PriceVolumeRate> rows = new List<PriceVolumeRate>();
         foreach ( KeyValuePair<decimal, long> price in volumes )
         {
            PriceVolumeRate row = new PriceVolumeRate();
            row.Price = price.Key;
            row.Volume = price.Value;
            row.Rate = total == 0 ? 0 : price.Value * 100m / total;
            rows.Insert( 0, row );
         }
         return new PriceVolumeRateEventArgs( goods, rows );
      }

      /// <summary>
      /// 权证与品种值数据 (network thread): the controls showing them are filled again.
      /// </summary>
      private void Main_GoodsDataReceived( object sender, QuoteGoodsEventArgs e )
      {
         if ( !IsHandleCreated || IsDisposed )
         {
            return;
         }
         BeginInvoke( new MethodInvoker( delegate
         {
            if ( IsDisposed || !e.Goods.Equals( m_Goods ) )
            {
               return;
            }
            if ( m_HK )
            {
               hkPriceCard.UpdatePriceCardLastTik( new LastTikQuote( m_Goods ) );
               financePanel.Goods = m_Goods;
            }
            else
            {
               pricePanel.RefreshGoods();
            }
         } ) );
      }

      /// <summary>
      /// 经纪队列应答 (network thread): written into the goods' BidBroker and AskBroker, then shown.
      /// </summary>
      private void LinkerManager_HisResponse( object sender, ResponseEventArgs e )
      {
         if ( e.FunCode != BrokerReplyType || !m_HK || !IsHandleCreated || IsDisposed )
         {
            return;
         }
         string id;
         BrokerOrderRank bid;
         BrokerOrderRank ask;
         ReadBrokers( (byte[])e.Data, out id, out bid, out ask );
         BeginInvoke( new MethodInvoker( delegate
         {
            if ( IsDisposed || id != m_Goods.Id )
            {
               return;
            }
            m_Goods.BidBroker = bid;
            m_Goods.AskBroker = ask;
            brokerOrder.UpdateLastTik( new LastTikQuote( m_Goods ) );
            RepaintBrokerOrder();
         } ) );
      }

      /// <summary>
      /// PriceBrokerOrder's Refresh repaints its own children, and its two tables sit in its layout
      /// panel: Mono's Invalidate(true) does not reach them (Windows' does), so they are repainted
      /// here after each change of the queue.
      /// </summary>
      private void RepaintBrokerOrder()
      {
         foreach ( Control control in brokerOrder.Controls )
         {
            control.Invalidate( true );
         }
      }

      /// <summary>
      /// The broker queue reply: [type 't'][exchange][code][0], then the bid side and the ask side,
      /// each [tier count] and per tier [broker count] and the brokers' codes ([code][0]); tier 0
      /// has the key "", tier n "-ns" (bid) or "+ns" (ask). The brokers are those of
      /// BrokerManager.Brokers (a code not in it: a broker of that code alone).
      /// </summary>
      internal static void ReadBrokers( byte[] data, out string id, out BrokerOrderRank bid, out BrokerOrderRank ask )
      {
         using ( BinaryReader reader = new BinaryReader( new MemoryStream( data ) ) )
         {
            reader.ReadByte();
            id = reader.ReadByte().ToString( CultureInfo.InvariantCulture ) + " " + ReadText( reader );
            bid = ReadSide( reader, '-' );
            ask = ReadSide( reader, '+' );
         }
      }

      private static BrokerOrderRank ReadSide( BinaryReader reader, char sign )
      {
         BrokerOrderRank rank = new BrokerOrderRank();
         int tiers = reader.ReadByte();
         for ( int tier = 0; tier < tiers; tier++ )
         {
            string key = tier == 0 ? string.Empty : sign + tier.ToString( CultureInfo.InvariantCulture ) + "s";
            int count = reader.ReadByte();
            for ( int i = 0; i < count; i++ )
            {
               string code = ReadText( reader );
               rank.Add( key, BrokerManager.Brokers.Contains( code ) ? BrokerManager.Brokers[code] : new Broker( code ) );
            }
         }
         return rank;
      }

      private static string ReadText( BinaryReader reader )
      {
         List<byte> bytes = new List<byte>();
         byte b;
         while ( ( b = reader.ReadByte() ) != 0 )
         {
            bytes.Add( b );
         }
         return Encoding.UTF8.GetString( bytes.ToArray() );
      }

      /// <summary>
      /// 经纪清单 (AppFunction.BrokerList): Code, Abbreviation, Name into BrokerManager.Brokers.
      /// </summary>
      internal static void SetBrokers( CacheResponseData data )
      {
         BrokerCollection brokers = BrokerManager.Brokers;
         foreach ( Dictionary<string, string> row in data.DataCollection )
         {
            string code = row["Code"];
            if ( brokers.Contains( code ) )
            {
               brokers.Remove( code );
            }
            Broker broker = new Broker( code );
            broker.Abbreviation = row["Abbreviation"];
            broker.Name = row["Name"];
            brokers.Add( broker );
         }
      }

      /// <summary>
      /// 相关商品: the goods clicked is shown in this window.
      /// </summary>
      private void Relevance_FocusGoodsChanged( object sender, EventArgs e )
      {
         GoodsBase focus = relevance.FocusGoods;
         QuoteGoods goods = QuoteCategoryManager.FindGoods( focus.ExchangeCode, focus.GoodsCode );
         if ( goods != null )
         {
            ShowGoods( goods );
         }
      }

      /// <summary>
      /// 成交明细窗口: the goods' trades so far, and those to come.
      /// </summary>
      private void OpenTradeDetail( QuoteGoods goods )
      {
         TradeDetailForm form = new TradeDetailForm( goods );
         form.Owner = this;
         form.Show();
      }

      /// <summary>
      /// 图表: a strip along the top whose button (or F5) opens the chart window of the goods shown
      /// (ChartForm).
      /// </summary>
      private void AddChartButton()
      {
         ToolStrip strip = new ToolStrip();
         strip.Dock = DockStyle.Top;
         strip.GripStyle = ToolStripGripStyle.Hidden;
         ToolStripButton chart = new ToolStripButton( "图表 (F5)" );
         chart.Click += delegate { ChartForm.Open( m_Goods ); };
         strip.Items.Add( chart );
         Controls.Add( strip );
         this.KeyPreview = true;
         this.KeyDown += delegate( object sender, KeyEventArgs e )
         {
            if ( e.KeyCode == Keys.F5 )
            {
               e.Handled = true;
               ChartForm.Open( m_Goods );
            }
         };
      }

      protected override void OnFormClosed( FormClosedEventArgs e )
      {
         openForms.Remove( this );
         QuoteFeed.GoodsUpdated -= new EventHandler<GoodsUpdatedEventArgs>( QuoteFeed_GoodsUpdated );
         LinkerManager.HisResponse -= new EventHandler<ResponseEventArgs>( LinkerManager_HisResponse );
         m_Main.GoodsDataReceived -= new EventHandler<QuoteGoodsEventArgs>( Main_GoodsDataReceived );
         QuoteFeed.SetVisibleGoods( this, null );
         if ( newsFeed != null )
         {
            newsFeed.Dispose();
         }
         base.OnFormClosed( e );
      }
   }

   /// <summary>
   /// 成交明细: a PriceChangeView over all the trades of a goods received so far, with each new
   /// one added (QuoteFeed).
   /// </summary>
   public class TradeDetailForm : Form
   {
      private readonly QuoteGoods m_Goods;
      private readonly PriceChangeView changeView;

      public TradeDetailForm( QuoteGoods goods )
      {
         m_Goods = goods;
         this.Text = "成交明细 " + goods.Name + "(" + goods.GoodsCode + ")";
         this.ClientSize = new Size( 600, 420 );
         this.BackColor = Color.Black;
         changeView = new PriceChangeView();
         changeView.Dock = DockStyle.Fill;
         changeView.BackColor = Color.Black;
         changeView.ForeColor = Color.WhiteSmoke;
         changeView.Goods = goods;
         changeView.DataSource = QuoteFeed.GetChanges( goods );
         Controls.Add( changeView );
         QuoteFeed.SetVisibleGoods( this, new QuoteGoods[] { goods } );
         QuoteFeed.GoodsUpdated += new EventHandler<GoodsUpdatedEventArgs>( QuoteFeed_GoodsUpdated );
      }

      private void QuoteFeed_GoodsUpdated( object sender, GoodsUpdatedEventArgs e )
      {
         if ( e.Goods.Equals( m_Goods ) && e.ChangeDetail != null )
         {
            changeView.DataSource.Add( e.ChangeDetail );
            changeView.UpdateTik( e );
         }
      }

      protected override void OnFormClosed( FormClosedEventArgs e )
      {
         QuoteFeed.GoodsUpdated -= new EventHandler<GoodsUpdatedEventArgs>( QuoteFeed_GoodsUpdated );
         QuoteFeed.SetVisibleGoods( this, null );
         base.OnFormClosed( e );
      }
   }
}
