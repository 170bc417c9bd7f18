using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Zalrilia.Apis.CommonControl
{
   /// <summary>
   /// 键盘精灵: a small dialog opened by a typed letter or digit. It starts with that key in its
   /// text box and lists the keys-wizard rows (Caches KeyGhost table, plus the chart indicator
   /// list) whose code (Value2) or spelling letters (Spell) begin with the text, whose Type is in
   /// the filters and which match the row filter. Enter or a double click chooses the selected
   /// row, Escape cancels.
   /// </summary>
   public class KeysWizard : Form
   {
      /// <summary>
      /// The list shows at most this many matches, the shortest codes first.
      /// </summary>
      private const int MaxVisibleRows = 100;

      private const string SortExpression = "CodeLength asc, Value2 asc";

      /// <summary>
      /// 指标列表: the chart indicators (Type QuoteViewIndicator) in the keys-wizard columns;
      /// built on first use and by RebuildIndicator.
      /// </summary>
      private static DataTable indicators;

      private TextBox textBox;
      private ListView listView;
      private ColumnHeader columnCode;
      private ColumnHeader columnName;

      private readonly KeysWizardFilters m_Filters;
      private readonly string m_RowFilter;
      private KeysWizardResult m_Result = new KeysWizardResult();

      private KeysWizard( KeysWizardFilters filters, string rowFilter )
      {
         m_Filters = filters;
         m_RowFilter = rowFilter;
         InitializeComponent();
      }

      /// <summary>
      /// Opens the wizard in front of owner with the key e carries already typed and returns the
      /// chosen row (HasResult false when cancelled).
      /// </summary>
      public static KeysWizardResult ShowDialog( IWin32Window owner, KeyPressEventArgs e, KeysWizardFilters filters, string rowFilter )
      {
         using ( KeysWizard wizard = new KeysWizard( filters, rowFilter ) )
         {
            Control ownerControl = owner as Control;
            if ( ownerControl != null )
            {
               // Bottom right corner of the owner's client area.
               Rectangle area = ownerControl.RectangleToScreen( ownerControl.ClientRectangle );
               wizard.StartPosition = FormStartPosition.Manual;
               wizard.Location = new Point( area.Right - wizard.Width, area.Bottom - wizard.Height );
            }
            wizard.textBox.Text = e.KeyChar.ToString();
            wizard.ShowDialog( owner );
            return wizard.m_Result;
         }
      }

      /// <summary>
      /// 重建指标列表: one row per chart indicator (IndexType, without None and the K line):
      /// Value the IndexType number, Value2/Name/Spell its short name ("MACD", "AR_BR" spelt
      /// "ARBR").
      /// </summary>
      public static void RebuildIndicator()
      {
         DataTable table = new DataTable( "Indicator" );
         table.Columns.AddRange( Caches.InitKeysWizardColumn() );
         foreach ( Quote.IndexType type in Enum.GetValues( typeof( Quote.IndexType ) ) )
         {
            if ( type == Quote.IndexType.None || type == Quote.IndexType.KLine )
            {
               continue;
            }
            string name = type.ToString().Replace( "INDEX_TYPE_", string.Empty );
            DataRow row = table.NewRow();
            row["Value"] = ( (int)type ).ToString();
            row["Value2"] = name;
            row["Name"] = name;
            row["Spell"] = name.Replace( "_", string.Empty );
            row["Type"] = (int)KeysWizardFilters.QuoteViewIndicator;
            table.Rows.Add( row );
         }
         table.AcceptChanges();
         indicators = table;
      }

      /// <summary>
      /// The rows for the typed text: Value2 or Spell begins with text (case ignored), the row
      /// matches rowFilter (a DataTable filter, may be empty) and its Type shares a flag with
      /// filters (None: every type). Goods rows come before indicator rows, each sorted by code
      /// length and code.
      /// </summary>
      internal static List<DataRow> Search( string text, KeysWizardFilters filters, string rowFilter )
      {
         List<DataRow> result = new List<DataRow>();
         if ( string.IsNullOrEmpty( text ) )
         {
            return result;
         }
         string pattern = EscapeLike( text );
         string expression = "(Value2 Like '" + pattern + "*' Or Spell Like '" + pattern + "*')";
         if ( !string.IsNullOrEmpty( rowFilter ) )
         {
            expression += " And (" + rowFilter + ")";
         }

         List<DataRow> rows = new List<DataRow>( Caches.Select( MemoryCacheType.KeyGhost, expression, SortExpression ) );
         if ( filters == KeysWizardFilters.None || ( filters & KeysWizardFilters.QuoteViewIndicator ) != 0 )
         {
            if ( indicators == null )
            {
               RebuildIndicator();
            }
            try
            {
               rows.AddRange( indicators.Select( expression, SortExpression ) );
            }
            catch ( Exception )
            {
               // A row filter naming columns or values the indicators lack matches none of them.
            }
         }

         foreach ( DataRow row in rows )
         {
            if ( filters == KeysWizardFilters.None || ( RowType( row ) & filters ) != 0 )
            {
               result.Add( row );
            }
         }
         return result;
      }

      private static KeysWizardFilters RowType( DataRow row )
      {
         int type = 0;
         int.TryParse( string.Empty + row["Type"], out type );
         return (KeysWizardFilters)type;
      }

      /// <summary>
      /// Quotes and wildcard characters of the typed text for a Like pattern.
      /// </summary>
      private static string EscapeLike( string text )
      {
         StringBuilder sb = new StringBuilder();
         foreach ( char c in text )
         {
            switch ( c )
            {
               case '\'':
                  sb.Append( "''" );
                  break;
               case '*':
               case '%':
               case '[':
               case ']':
                  sb.Append( '[' ).Append( c ).Append( ']' );
                  break;
               default:
                  sb.Append( c );
                  break;
            }
         }
         return sb.ToString();
      }

      /// <summary>
      /// The caret goes after the typed key, so the next key is added to it.
      /// </summary>
      protected override void OnShown( EventArgs e )
      {
         base.OnShown( e );
         textBox.Focus();
         textBox.Select( textBox.Text.Length, 0 );
      }

      private void FillList()
      {
         listView.BeginUpdate();
         listView.Items.Clear();
         List<DataRow> rows = Search( textBox.Text.Trim(), m_Filters, m_RowFilter );
         for ( int i = 0; i < rows.Count && i < MaxVisibleRows; i++ )
         {
            ListViewItem item = new ListViewItem( string.Empty + rows[i]["Value2"] );
            item.SubItems.Add( string.Empty + rows[i]["Name"] );
            item.Tag = rows[i];
            listView.Items.Add( item );
         }
         if ( listView.Items.Count > 0 )
         {
            listView.Items[0].Selected = true;
            listView.Items[0].Focused = true;
         }
         listView.EndUpdate();
      }

      private void MoveSelection( int step )
      {
         if ( listView.Items.Count == 0 )
         {
            return;
         }
         int index = listView.SelectedIndices.Count > 0 ? listView.SelectedIndices[0] : -1;
         index = Math.Max( 0, Math.Min( listView.Items.Count - 1, index + step ) );
         listView.Items[index].Selected = true;
         listView.Items[index].Focused = true;
         listView.EnsureVisible( index );
      }

      private void Choose()
      {
         if ( listView.SelectedItems.Count == 0 )
         {
            return;
         }
         DataRow row = (DataRow)listView.SelectedItems[0].Tag;
         m_Result = new KeysWizardResult( RowType( row ), string.Empty + row["Value"], string.Empty + row["Value2"] );
         DialogResult = DialogResult.OK;
      }

      private void textBox_TextChanged( object sender, EventArgs e )
      {
         FillList();
      }

      /// <summary>
      /// Up / Down move the selection a row, Page Up / Page Down ten; Enter and Escape as in the list.
      /// </summary>
      private void textBox_KeyDown( object sender, KeyEventArgs e )
      {
         int step = e.KeyCode == Keys.Up ? -1 : e.KeyCode == Keys.Down ? 1 : e.KeyCode == Keys.PageUp ? -10 : e.KeyCode == Keys.PageDown ? 10 : 0;
         if ( step != 0 )
         {
            MoveSelection( step );
            e.Handled = true;
         }
         else
         {
            listView_KeyDown( sender, e );
         }
      }

      private void listView_KeyDown( object sender, KeyEventArgs e )
      {
         switch ( e.KeyCode )
         {
            case Keys.Enter:
               Choose();
               e.Handled = true;
               break;
            case Keys.Escape:
               DialogResult = DialogResult.Cancel;
               e.Handled = true;
               break;
         }
      }

      private void listView_DoubleClick( object sender, EventArgs e )
      {
         Choose();
      }

      private void InitializeComponent()
      {
         this.textBox = new TextBox();
         this.listView = new ListView();
         this.columnCode = new ColumnHeader();
         this.columnName = new ColumnHeader();
         this.SuspendLayout();
         // 
         // textBox
         // 
         this.textBox.Dock = DockStyle.Top;
         this.textBox.Name = "textBox";
         this.textBox.TabIndex = 0;
         this.textBox.TextChanged += new EventHandler( this.textBox_TextChanged );
         this.textBox.KeyDown += new KeyEventHandler( this.textBox_KeyDown );
         // 
         // listView
         // 
         this.columnCode.Text = "代码";
         this.columnCode.Width = 80;
         this.columnName.Text = "名称";
         this.columnName.Width = 130;
         this.listView.Columns.AddRange( new ColumnHeader[] { this.columnCode, this.columnName } );
         this.listView.Dock = DockStyle.Fill;
         this.listView.FullRowSelect = true;
         this.listView.HideSelection = false;
         this.listView.MultiSelect = false;
         this.listView.Name = "listView";
         this.listView.TabIndex = 1;
         this.listView.View = View.Details;
         this.listView.KeyDown += new KeyEventHandler( this.listView_KeyDown );
         this.listView.DoubleClick += new EventHandler( this.listView_DoubleClick );
         // 
         // KeysWizard
         // 
         this.ClientSize = new Size( 240, 280 );
         this.Controls.Add( this.listView );
         this.Controls.Add( this.textBox );
         this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "KeysWizard";
         this.ShowInTaskbar = false;
         this.StartPosition = FormStartPosition.CenterParent;
         this.Text = "键盘精灵";
         this.ResumeLayout( false );
         this.PerformLayout();
      }
   }
}
