using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Zalrilia.Apis
{
   /// <summary>
   /// 数据表窗口: a DataGridView over a DataTable (condition selector, data distill and their
   /// results), with a line under it holding a note and, when SetAction is called, an input box and
   /// a button.
   /// </summary>
   internal class DataTableForm : Form
   {
      private DataGridView grid;
      private Label lblNote;
      private FlowLayoutPanel panel;
      private TextBox txtInput;

      public DataTableForm( string title )
      {
         this.Text = title;
         this.ClientSize = new Size( 560, 360 );
         this.StartPosition = FormStartPosition.CenterParent;
         this.ShowInTaskbar = false;

         grid = new DataGridView();
         grid.Dock = DockStyle.Fill;
         grid.AllowUserToAddRows = false;
         grid.AllowUserToDeleteRows = false;
         grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
         grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

         panel = new FlowLayoutPanel();
         panel.Dock = DockStyle.Bottom;
         panel.Height = 32;
         lblNote = new Label();
         lblNote.AutoSize = true;
         lblNote.Margin = new Padding( 3, 8, 12, 3 );
         panel.Controls.Add( lblNote );

         this.Controls.Add( grid );
         this.Controls.Add( panel );
      }

      /// <summary>
      /// 显示的表
      /// </summary>
      public DataTable Table
      {
         get { return (DataTable)grid.DataSource; }
         set { grid.DataSource = value; }
      }

      /// <summary>
      /// 表下的说明
      /// </summary>
      public string Note
      {
         get { return lblNote.Text; }
         set { lblNote.Text = value; }
      }

      /// <summary>
      /// 输入框的文字 (SetAction)
      /// </summary>
      public string Input
      {
         get { return txtInput.Text; }
      }

      /// <summary>
      /// 选中的行 (the table's rows, in the grid's order)
      /// </summary>
      public DataRow[] SelectedDataRows
      {
         get
         {
            List<DataRow> rows = new List<DataRow>();
            foreach ( DataGridViewRow row in grid.Rows )
            {
               if ( row.Selected )
               {
                  rows.Add( ( (DataRowView)row.DataBoundItem ).Row );
               }
            }
            return rows.ToArray();
         }
      }

      /// <summary>
      /// 在表下加一个输入框 (with its label and first text) and a button doing click.
      /// </summary>
      public void SetAction( string inputLabel, string input, string buttonText, EventHandler click )
      {
         Label label = new Label();
         label.AutoSize = true;
         label.Text = inputLabel;
         label.Margin = new Padding( 3, 8, 3, 3 );
         txtInput = new TextBox();
         txtInput.Width = 160;
         txtInput.Text = input;
         Button button = new Button();
         button.Text = buttonText;
         button.AutoSize = true;
         button.Click += click;
         panel.Controls.AddRange( new Control[] { label, txtInput, button } );
      }
   }
}
