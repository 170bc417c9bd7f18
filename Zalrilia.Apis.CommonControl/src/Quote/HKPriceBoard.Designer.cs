namespace Zalrilia.Apis.CommonControl.Quote
{
    partial class HKPriceBoard
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose( );
            }
            if( m_Linear != null )
            {
                m_Linear.Dispose( );
                m_Linear = null;
            }
            base.Dispose( disposing );
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            TextTableViewColumn textTableViewColumn1 = new TextTableViewColumn();
            TextTableViewColumn textTableViewColumn2 = new TextTableViewColumn();
            TextTableViewRow textTableViewRow1 = new TextTableViewRow();
            TextTableViewCell textTableViewCell1 = new TextTableViewCell();
            TextTableViewCell textTableViewCell2 = new TextTableViewCell();
            TextTableViewRow textTableViewRow2 = new TextTableViewRow();
            TextTableViewCell textTableViewCell3 = new TextTableViewCell();
            TextTableViewCell textTableViewCell4 = new TextTableViewCell();
            TextTableViewRow textTableViewRow3 = new TextTableViewRow();
            TextTableViewCell textTableViewCell5 = new TextTableViewCell();
            TextTableViewCell textTableViewCell6 = new TextTableViewCell();
            TextTableViewRow textTableViewRow4 = new TextTableViewRow();
            TextTableViewCell textTableViewCell7 = new TextTableViewCell();
            TextTableViewCell textTableViewCell8 = new TextTableViewCell();
            TextTableViewRow textTableViewRow5 = new TextTableViewRow();
            TextTableViewCell textTableViewCell9 = new TextTableViewCell();
            TextTableViewCell textTableViewCell10 = new TextTableViewCell();
            TextTableViewRow textTableViewRow6 = new TextTableViewRow();
            TextTableViewCell textTableViewCell11 = new TextTableViewCell();
            TextTableViewCell textTableViewCell12 = new TextTableViewCell();
            TextTableViewRow textTableViewRow7 = new TextTableViewRow();
            TextTableViewCell textTableViewCell13 = new TextTableViewCell();
            TextTableViewCell textTableViewCell14 = new TextTableViewCell();
            TextTableViewRow textTableViewRow8 = new TextTableViewRow();
            TextTableViewCell textTableViewCell15 = new TextTableViewCell();
            TextTableViewCell textTableViewCell16 = new TextTableViewCell();
            this.textTableView1 = new TextTableView( );
            this.SuspendLayout( );
            // 
            // textTableView1
            // 
            this.textTableView1.Caption.Appearance.HAlignment = System.Drawing.StringAlignment.Center;
            this.textTableView1.Caption.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            this.textTableView1.Caption.Text = "textTableView1";
            textTableViewColumn1.Appearance.HAlignment = System.Drawing.StringAlignment.Far;
            textTableViewColumn1.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            textTableViewColumn1.Header.Appearance.HAlignment = System.Drawing.StringAlignment.Center;
            textTableViewColumn1.Header.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            textTableViewColumn1.Header.Border.Color = System.Drawing.Color.Red;
            textTableViewColumn1.Header.Border.Sides = BorderSides.Right | BorderSides.Bottom;
            textTableViewColumn1.Header.Text = "买盘";
            textTableViewColumn2.Appearance.HAlignment = System.Drawing.StringAlignment.Far;
            textTableViewColumn2.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            textTableViewColumn2.Header.Appearance.HAlignment = System.Drawing.StringAlignment.Center;
            textTableViewColumn2.Header.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            textTableViewColumn2.Header.Border.Color = System.Drawing.Color.Red;
            textTableViewColumn2.Header.Border.Sides = BorderSides.Bottom;
            textTableViewColumn2.Header.Text = "卖盘";
            this.textTableView1.Columns.Add( textTableViewColumn1 );
            this.textTableView1.Columns.Add( textTableViewColumn2 );
            this.textTableView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textTableView1.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.textTableView1.Location = new System.Drawing.Point( 0, 0 );
            this.textTableView1.Name = "textTableView1";
            textTableViewCell1.Border.Color = System.Drawing.Color.Red;
            textTableViewCell1.Border.Sides = BorderSides.Right;
            textTableViewCell1.Text = "0.000";
            textTableViewCell2.Text = "0.000";
            textTableViewRow1.Cells.Add( textTableViewCell1 );
            textTableViewRow1.Cells.Add( textTableViewCell2 );
            textTableViewCell3.Border.Color = System.Drawing.Color.Red;
            textTableViewCell3.Border.Sides = BorderSides.Right;
            textTableViewCell3.Text = "50%";
            textTableViewCell4.Text = "50%";
            textTableViewRow2.Cells.Add( textTableViewCell3 );
            textTableViewRow2.Cells.Add( textTableViewCell4 );
            textTableViewCell5.Border.Color = System.Drawing.Color.Red;
            textTableViewCell5.Border.Sides = BorderSides.Right;
            textTableViewRow3.Cells.Add( textTableViewCell5 );
            textTableViewRow3.Cells.Add( textTableViewCell6 );
            textTableViewCell7.Border.Color = System.Drawing.Color.Red;
            textTableViewCell7.Border.Sides = BorderSides.Right;
            textTableViewCell7.Text = "";
            textTableViewRow4.Cells.Add( textTableViewCell7 );
            textTableViewRow4.Cells.Add( textTableViewCell8 );
            textTableViewCell9.Border.Color = System.Drawing.Color.Red;
            textTableViewCell9.Border.Sides = BorderSides.Right;
            textTableViewRow5.Cells.Add( textTableViewCell9 );
            textTableViewRow5.Cells.Add( textTableViewCell10 );
            textTableViewCell11.Border.Color = System.Drawing.Color.Red;
            textTableViewCell11.Border.Sides = BorderSides.Right;
            textTableViewRow6.Cells.Add( textTableViewCell11 );
            textTableViewRow6.Cells.Add( textTableViewCell12 );
            textTableViewCell13.Border.Color = System.Drawing.Color.Red;
            textTableViewCell13.Border.Sides = BorderSides.Right;
            textTableViewRow7.Cells.Add( textTableViewCell13 );
            textTableViewRow7.Cells.Add( textTableViewCell14 );
            textTableViewCell15.Border.Color = System.Drawing.Color.Red;
            textTableViewCell15.Border.Sides = BorderSides.Right;
            textTableViewCell15.Text = "0%";
            textTableViewCell16.Text = "0%";
            textTableViewRow8.Cells.Add( textTableViewCell15 );
            textTableViewRow8.Cells.Add( textTableViewCell16 );
            this.textTableView1.Rows.Add( textTableViewRow1 );
            this.textTableView1.Rows.Add( textTableViewRow2 );
            this.textTableView1.Rows.Add( textTableViewRow3 );
            this.textTableView1.Rows.Add( textTableViewRow4 );
            this.textTableView1.Rows.Add( textTableViewRow5 );
            this.textTableView1.Rows.Add( textTableViewRow6 );
            this.textTableView1.Rows.Add( textTableViewRow7 );
            this.textTableView1.Rows.Add( textTableViewRow8 );
            this.textTableView1.ShowCaption = false;
            this.textTableView1.ShowHeaders = true;
            this.textTableView1.Size = new System.Drawing.Size( 300, 200 );
            this.textTableView1.TabIndex = 0;
            this.textTableView1.Text = "textTableView1";
            this.textTableView1.CustomDrawRow += new System.EventHandler<TextTableViewCustomDrawRowEventArgs>( this.textTableView1_CustomDrawRow );
            // 
            // HKPriceBoard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.textTableView1);
            this.Name = "HKPriceBoard";
            this.Size = new System.Drawing.Size(300, 200);
            this.ResumeLayout(false);

        }

        #endregion

        private TextTableView textTableView1;
    }
}
