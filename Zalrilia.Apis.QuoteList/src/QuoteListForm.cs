using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Zalrilia.Apis.QuoteList.Properties;

namespace Zalrilia.Apis.QuoteList
{
   /// <summary>
   /// 实时行情列表窗口: hosts one QuoteList (plate tabs above the quote grid). The title is
   /// QuoteListFormTextNormal followed by the title of the goods shown, e.g. "行情报价 - 自选股".
   /// The paging keys page through the goods.
   /// </summary>
   public class QuoteListForm : Form
   {
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// 报价列表
      /// </summary>
      public Zalrilia.Apis.CommonControl.Quote.QuoteList quoteGrid1;

      public QuoteListForm()
      {
         InitializeComponent();
      }

      /// <summary>
      /// 合约筛选条件: kept by the grid for its sort requests. InitQuote clears it, so it is set
      /// after InitQuote (QuoteListManager.OpenQuoteList(title, filter)).
      /// </summary>
      public string Filter
      {
         get { return quoteGrid1.Grid.Filter; }
         set { quoteGrid1.Grid.Filter = value; }
      }

      /// <summary>
      /// Shows the rows in the grid under the title. The rows belong to no tab, so no tab stays
      /// selected; a tab selected afterwards shows its own goods.
      /// </summary>
      public void InitQuote( DataRow[] rows, string title )
      {
         quoteGrid1.tabMenu.SelectedTabPage = null;
         quoteGrid1.Grid.Filter = null;
         quoteGrid1.ShowGoods( rows, title );
         SetTitle( title );
      }

      /// <summary>
      /// 翻页键: Page Down / Page Up show the next / previous page of the goods (past the last
      /// page back to the first and the other way round), Home / End the first / last page.
      /// </summary>
      protected override void OnKeyDown( KeyEventArgs e )
      {
         switch ( e.KeyCode )
         {
            case Keys.Next:
               quoteGrid1.Grid.MoveNextPage();
               e.Handled = true;
               break;
            case Keys.Prior:
               quoteGrid1.Grid.MovePrevPage();
               e.Handled = true;
               break;
            case Keys.Home:
               quoteGrid1.Grid.MoveFirst();
               e.Handled = true;
               break;
            case Keys.End:
               quoteGrid1.Grid.MoveLast();
               e.Handled = true;
               break;
         }
         base.OnKeyDown( e );
      }

      private void SetTitle( string title )
      {
         Text = Resources.QuoteListFormTextNormal + " - " + title;
      }

      /// <summary>
      /// A plate chosen from the tabs changes the list's Text to its title.
      /// </summary>
      private void quoteGrid1_TextChanged( object sender, EventArgs e )
      {
         SetTitle( quoteGrid1.Text );
      }

      protected override void Dispose( bool disposing )
      {
         if ( disposing && (components != null) )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      private void InitializeComponent()
      {
         this.quoteGrid1 = new Zalrilia.Apis.CommonControl.Quote.QuoteList();
         this.SuspendLayout();
         // 
         // quoteGrid1
         // 
         this.quoteGrid1.Dock = DockStyle.Fill;
         this.quoteGrid1.Location = new Point( 0, 0 );
         this.quoteGrid1.Name = "quoteGrid1";
         this.quoteGrid1.TabIndex = 0;
         this.quoteGrid1.TextChanged += new EventHandler( this.quoteGrid1_TextChanged );
         // 
         // QuoteListForm
         // 
         this.AutoScaleDimensions = new SizeF( 6F, 12F );
         this.AutoScaleMode = AutoScaleMode.Font;
         this.ClientSize = new Size( 800, 500 );
         this.KeyPreview = true;
         this.Controls.Add( this.quoteGrid1 );
         this.Name = "QuoteListForm";
         this.ShowIcon = false;
         this.Text = "QuoteListForm";
         this.ResumeLayout( false );
      }
   }
}
