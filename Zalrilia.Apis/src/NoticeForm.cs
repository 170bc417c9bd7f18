/*
 * Shows notices in a dialog: a list box of date-and-title lines, with a read-only box below it
 * holding the content of the selected notice. SetNotices replaces the whole list, sorts it newest
 * first and selects the first entry. Selecting an entry fills the content box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zalrilia.Apis.Data.CommResponse;

namespace Zalrilia.Apis
{
   /// <summary>
   /// 公告窗口: the notices, newest first, by publishing date and title; the selected one's content
   /// below.
   /// </summary>
   internal class NoticeForm : Form
   {
      private ListBox lstNotices;
      private TextBox txtContent;
      /// <summary>
      /// The items in lstNotices are added in the same order as this list, so a list box index is
      /// also an index into notices.
      /// </summary>
      private List<Notice> notices = new List<Notice>();

      public NoticeForm()
      {
         this.Text = "公告";
         this.ClientSize = new Size( 460, 300 );
         this.StartPosition = FormStartPosition.CenterParent;
         this.ShowInTaskbar = false;

         lstNotices = new ListBox();
         lstNotices.Dock = DockStyle.Fill;
         lstNotices.IntegralHeight = false;
         lstNotices.SelectedIndexChanged += delegate
         {
            // An index of -1 means nothing is selected, and the content box is cleared.
            txtContent.Text = lstNotices.SelectedIndex < 0 ? string.Empty : notices[lstNotices.SelectedIndex].Content;
         };
         txtContent = new TextBox();
         txtContent.Dock = DockStyle.Bottom;
         txtContent.Height = 110;
         txtContent.Multiline = true;
         txtContent.ReadOnly = true;
         txtContent.ScrollBars = ScrollBars.Vertical;

         this.Controls.Add( lstNotices );
         this.Controls.Add( txtContent );
      }

      /// <summary>
      /// 显示公告 (replaces the list) and selects the newest
      /// </summary>
      public void SetNotices( ICollection<Notice> list )
      {
         // The list is copied, so sorting it does not reorder the caller's collection.
         notices = new List<Notice>( list );
         // The comparison runs b against a, so the sort is descending. For example, a notice from
         // the 5th sorts ahead of one from the 3rd.
         notices.Sort( delegate( Notice a, Notice b ) { return b.PublisherDate.CompareTo( a.PublisherDate ); } );
         // BeginUpdate and EndUpdate hold back repainting while the items are replaced.
         lstNotices.BeginUpdate();
         lstNotices.Items.Clear();
         foreach ( Notice notice in notices )
         {
            lstNotices.Items.Add( notice.PublisherDate.ToString( "yyyy-MM-dd HH:mm" ) + "  " + notice.Title );
         }
         lstNotices.EndUpdate();
         if ( notices.Count > 0 )
         {
            // Setting the index raises SelectedIndexChanged, which fills the content box with the
            // newest notice. With no notices, nothing is selected.
            lstNotices.SelectedIndex = 0;
         }
      }
   }
}
