/*
 * Lists the news lines of one goods, with each row laid out by OnDrawItem as an optional bracketed
 * kind at the left, the month and day at the right and the item text cut with an ellipsis between
 * them. Setting Items copies the given lines into the base list, and changing Goods empties it.
 * Size changes recount the whole rows that fit and raise VisibleItemCountChanged only when that
 * count moves. A left mouse release selects the row, then measures the kind text with the same
 * flags as drawing to decide which click event to raise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.CommonControl
{
   /// <summary>
   /// 新闻列表：每行为“[分类] 标题 …… 日期”，点击分类部分引发 NewsKindClick，点击标题部分引发 NewsTitleClick。
   /// </summary>
   public class NewsList : ListBox
   {
      /// <summary>
      /// Drawing and hit testing share these flags, so the kind width measured on a click equals
      /// the width drawn; NoPadding leaves no margin around the measured text.
      /// </summary>
      private const TextFormatFlags textFlags = TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter
         | TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding;

      /// <summary>
      /// The list last assigned to Items, returned as given; later changes to it are not shown
      /// until Items is set again, since base.Items holds its entries.
      /// </summary>
      private IList<QuoteNewsLine> m_Items;
      private QuoteGoods m_Goods;
      /// <summary>
      /// Whole rows that fit, as last counted in OnSizeChanged; 0 until the first size change.
      /// </summary>
      private int m_VisibleItemCount;

      /// <summary>
      /// The control joins container, so it is disposed with it; a null container throws here.
      /// </summary>
      public NewsList( IContainer container )
      {
         container.Add( this );
      }

      /// <summary>
      /// 可以完整显示的行数改变时发生。
      /// </summary>
      public event EventHandler VisibleItemCountChanged;

      /// <summary>
      /// 点击一行的分类部分时发生，该行已被选中。
      /// </summary>
      public event EventHandler NewsKindClick;

      /// <summary>
      /// 点击一行的标题部分时发生，该行已被选中。
      /// </summary>
      public event EventHandler NewsTitleClick;

      /// <summary>
      /// 显示的新闻；null 清空列表。
      /// </summary>
      [DefaultValue( null )]
      public new IList<QuoteNewsLine> Items
      {
         get { return m_Items; }
         set
         {
            m_Items = value;
            // BeginUpdate and EndUpdate hold back redraws while every line is added.
            BeginUpdate();
            base.Items.Clear();
            if ( value != null )
            {
               foreach ( QuoteNewsLine line in value )
               {
                  base.Items.Add( line );
               }
            }
            EndUpdate();
         }
      }

      /// <summary>
      /// 新闻所属的商品；换了商品时清空上一个商品的新闻。
      /// </summary>
      [DefaultValue( null )]
      public QuoteGoods Goods
      {
         get { return m_Goods; }
         set
         {
            // object.Equals copes with null on either side; an equal goods keeps the news, any
            // other value clears it and also sets m_Items to null.
            if ( !object.Equals( m_Goods, value ) )
            {
               m_Goods = value;
               Items = null;
            }
         }
      }

      /// <summary>
      /// 可以完整显示的行数。
      /// </summary>
      [Browsable( false )]
      public int VisibleItemCount
      {
         get { return m_VisibleItemCount; }
      }

      protected override void OnSizeChanged( EventArgs e )
      {
         base.OnSizeChanged( e );
         // Integer division drops a partly visible row: client height 100 and ItemHeight 16 give
         // 6.
         int count = ClientSize.Height / ItemHeight;
         if ( count != m_VisibleItemCount )
         {
            m_VisibleItemCount = count;
            if ( VisibleItemCountChanged != null )
               VisibleItemCountChanged( this, EventArgs.Empty );
         }
      }

      private static string KindText( QuoteNewsLine line )
      {
         // An empty kind gives the kind part zero width in both drawing and hit testing.
         return string.IsNullOrEmpty( line.KindName ) ? string.Empty : "[" + line.KindName + "]";
      }

      protected override void OnDrawItem( DrawItemEventArgs e )
      {
         e.DrawBackground();
         // The index is -1 when there are no items, and then only the background is drawn.
         if ( e.Index >= 0 && e.Index < base.Items.Count )
         {
            QuoteNewsLine line = (QuoteNewsLine)base.Items[e.Index];
            Rectangle bound = e.Bounds;
            string kind = KindText( line );
            if ( kind.Length > 0 )
            {
               int kindWidth = TextRenderer.MeasureText( e.Graphics, kind, e.Font, bound.Size, textFlags ).Width;
               TextRenderer.DrawText( e.Graphics, kind, e.Font, bound, PriceSources.DefaultColor.HotTrack, textFlags );
               // The bounds shrink from the left, so the title starts right after the kind.
               bound.X += kindWidth;
               bound.Width -= kindWidth;
            }
            // MinValue means the line has no time. The date is right-aligned and its width comes
            // off the right: bounds 300 wide, kind 40 and date 35 leave the title 225 pixels
            // starting 40 in.
            if ( line.Time != DateTime.MinValue )
            {
               string time = line.Time.ToString( "MM-dd" );
               int timeWidth = TextRenderer.MeasureText( e.Graphics, time, e.Font, bound.Size, textFlags ).Width;
               TextRenderer.DrawText( e.Graphics, time, e.Font, bound, Color.DimGray, textFlags | TextFormatFlags.Right );
               bound.Width -= timeWidth;
            }
            // GetItemText gives the text the ListBox itself would show for the line.
            TextRenderer.DrawText( e.Graphics, GetItemText( line ), e.Font, bound, e.ForeColor,
               textFlags | TextFormatFlags.EndEllipsis );
         }
         // The base call after drawing still raises DrawItem for any handlers.
         base.OnDrawItem( e );
      }

      /// <summary>
      /// 左键放开时选中点击的行，再按点击位置是否落在分类文字上引发相应的事件。
      /// </summary>
      protected override void OnMouseUp( MouseEventArgs e )
      {
         base.OnMouseUp( e );
         if ( e.Button != MouseButtons.Left )
            return;
         int index = IndexFromPoint( e.Location );
         // The point must lie inside the row IndexFromPoint returned.
         if ( index < 0 || !GetItemRectangle( index ).Contains( e.Location ) )
            return;
         // The row is selected before either event, so handlers can read SelectedIndex.
         SelectedIndex = index;
         QuoteNewsLine line = (QuoteNewsLine)base.Items[index];
         int kindWidth = 0;
         string kind = KindText( line );
         if ( kind.Length > 0 )
            kindWidth = TextRenderer.MeasureText( kind, Font, GetItemRectangle( index ).Size, textFlags ).Width;
         // With a kind 40 pixels wide, X 30 in the row is a kind click and X 50 a title click;
         // with no kind every click goes to the title.
         if ( e.X < GetItemRectangle( index ).X + kindWidth )
         {
            if ( NewsKindClick != null )
               NewsKindClick( this, EventArgs.Empty );
         }
         else if ( NewsTitleClick != null )
         {
            NewsTitleClick( this, EventArgs.Empty );
         }
      }
   }
}
