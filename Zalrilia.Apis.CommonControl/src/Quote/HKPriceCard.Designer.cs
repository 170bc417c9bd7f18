namespace Zalrilia.Apis.CommonControl.Quote
{
    partial class HKPriceCard
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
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
            TextTableViewRow textTableViewRow9 = new TextTableViewRow();
            TextTableViewCell textTableViewCell17 = new TextTableViewCell();
            TextTableViewCell textTableViewCell18 = new TextTableViewCell();
            TextTableViewRow textTableViewRow10 = new TextTableViewRow();
            TextTableViewCell textTableViewCell19 = new TextTableViewCell();
            TextTableViewCell textTableViewCell20 = new TextTableViewCell();
            TextTableViewRow textTableViewRow11 = new TextTableViewRow();
            TextTableViewCell textTableViewCell21 = new TextTableViewCell();
            TextTableViewCell textTableViewCell22 = new TextTableViewCell();
            TextTableViewRow textTableViewRow12 = new TextTableViewRow();
            TextTableViewCell textTableViewCell23 = new TextTableViewCell();
            TextTableViewCell textTableViewCell24 = new TextTableViewCell();
            TextTableViewRow textTableViewRow13 = new TextTableViewRow();
            TextTableViewCell textTableViewCell25 = new TextTableViewCell();
            TextTableViewCell textTableViewCell26 = new TextTableViewCell();
            TextTableViewRow textTableViewRow14 = new TextTableViewRow();
            TextTableViewCell textTableViewCell27 = new TextTableViewCell();
            TextTableViewCell textTableViewCell28 = new TextTableViewCell();
            TextTableViewRow textTableViewRow15 = new TextTableViewRow();
            TextTableViewCell textTableViewCell29 = new TextTableViewCell();
            TextTableViewCell textTableViewCell30 = new TextTableViewCell();
            TextTableViewRow textTableViewRow16 = new TextTableViewRow();
            TextTableViewCell textTableViewCell31 = new TextTableViewCell();
            TextTableViewCell textTableViewCell32 = new TextTableViewCell();
            TextTableViewRow textTableViewRow17 = new TextTableViewRow();
            TextTableViewCell textTableViewCell33 = new TextTableViewCell();
            TextTableViewCell textTableViewCell34 = new TextTableViewCell();
            TextTableViewRow textTableViewRow18 = new TextTableViewRow();
            TextTableViewCell textTableViewCell35 = new TextTableViewCell();
            TextTableViewCell textTableViewCell36 = new TextTableViewCell();
            TextTableViewRow textTableViewRow19 = new TextTableViewRow();
            TextTableViewCell textTableViewCell37 = new TextTableViewCell();
            TextTableViewCell textTableViewCell38 = new TextTableViewCell();
            TextTableViewRow textTableViewRow20 = new TextTableViewRow();
            TextTableViewCell textTableViewCell39 = new TextTableViewCell();
            TextTableViewCell textTableViewCell40 = new TextTableViewCell();
            TextTableViewRow textTableViewRow21 = new TextTableViewRow();
            TextTableViewCell textTableViewCell41 = new TextTableViewCell();
            TextTableViewCell textTableViewCell42 = new TextTableViewCell();
            TextTableViewRow textTableViewRow22 = new TextTableViewRow();
            TextTableViewCell textTableViewCell43 = new TextTableViewCell();
            TextTableViewCell textTableViewCell44 = new TextTableViewCell();
            TextTableViewRow textTableViewRow23 = new TextTableViewRow();
            TextTableViewCell textTableViewCell45 = new TextTableViewCell();
            TextTableViewCell textTableViewCell46 = new TextTableViewCell();
            TextTableViewRow textTableViewRow24 = new TextTableViewRow();
            TextTableViewCell textTableViewCell47 = new TextTableViewCell();
            TextTableViewCell textTableViewCell48 = new TextTableViewCell();
            TextTableViewRow textTableViewRow25 = new TextTableViewRow();
            TextTableViewCell textTableViewCell49 = new TextTableViewCell();
            TextTableViewCell textTableViewCell50 = new TextTableViewCell();
            textTableView1 = new TextTableView();
            SuspendLayout();
            // 
            // textTableView1
            // 
            textTableView1.Caption.Appearance.HAlignment = System.Drawing.StringAlignment.Center;
            textTableView1.Caption.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            textTableView1.Caption.Border.Color = System.Drawing.Color.Red;
            textTableView1.Caption.Border.Sides = Zalrilia.Apis.CommonControl.BorderSides.Bottom;
            textTableView1.Caption.Text = "商品名称(商品代码)";
            textTableViewColumn1.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            textTableViewColumn2.Appearance.HAlignment = System.Drawing.StringAlignment.Far;
            textTableViewColumn2.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            textTableView1.Columns.Add(textTableViewColumn1);
            textTableView1.Columns.Add(textTableViewColumn2);
            textTableView1.Dock = System.Windows.Forms.DockStyle.Fill;
            textTableView1.Location = new System.Drawing.Point(0, 0);
            textTableView1.Name = "textTableView1";
            textTableViewCell1.Text = "现价";
            textTableViewCell2.Text = "";
            textTableViewRow1.Cells.Add(textTableViewCell1);
            textTableViewRow1.Cells.Add(textTableViewCell2);
            textTableViewRow1.Height = 26;
            textTableViewCell3.Text = "今开";
            textTableViewRow2.Cells.Add(textTableViewCell3);
            textTableViewRow2.Cells.Add(textTableViewCell4);
            textTableViewCell5.Text = "最高";
            textTableViewRow3.Cells.Add(textTableViewCell5);
            textTableViewRow3.Cells.Add(textTableViewCell6);
            textTableViewCell7.Text = "最低";
            textTableViewRow4.Cells.Add(textTableViewCell7);
            textTableViewRow4.Cells.Add(textTableViewCell8);
            textTableViewCell9.Text = "昨收";
            textTableViewRow5.Cells.Add(textTableViewCell9);
            textTableViewRow5.Cells.Add(textTableViewCell10);
            textTableViewCell11.Text = "涨跌";
            textTableViewRow6.Cells.Add(textTableViewCell11);
            textTableViewRow6.Cells.Add(textTableViewCell12);
            textTableViewCell13.Text = "涨幅";
            textTableViewRow7.Cells.Add(textTableViewCell13);
            textTableViewRow7.Cells.Add(textTableViewCell14);
            textTableViewCell15.Text = "均价";
            textTableViewRow8.Cells.Add(textTableViewCell15);
            textTableViewRow8.Cells.Add(textTableViewCell16);
            textTableViewCell17.Text = "价差";
            textTableViewRow9.Cells.Add(textTableViewCell17);
            textTableViewRow9.Cells.Add(textTableViewCell18);
            textTableViewCell19.Text = "总量";
            textTableViewRow10.Cells.Add(textTableViewCell19);
            textTableViewRow10.Cells.Add(textTableViewCell20);
            textTableViewCell21.Text = "成交";
            textTableViewRow11.Cells.Add(textTableViewCell21);
            textTableViewRow11.Cells.Add(textTableViewCell22);
            textTableViewCell23.Text = "委比";
            textTableViewRow12.Cells.Add(textTableViewCell23);
            textTableViewRow12.Cells.Add(textTableViewCell24);
            textTableViewCell25.Text = "量比";
            textTableViewRow13.Cells.Add(textTableViewCell25);
            textTableViewRow13.Cells.Add(textTableViewCell26);
            textTableViewCell27.Text = "内盘";
            textTableViewRow14.Cells.Add(textTableViewCell27);
            textTableViewRow14.Cells.Add(textTableViewCell28);
            textTableViewCell29.Text = "外盘";
            textTableViewRow15.Cells.Add(textTableViewCell29);
            textTableViewRow15.Cells.Add(textTableViewCell30);
            textTableViewCell31.Text = "IEP";
            textTableViewRow16.Cells.Add(textTableViewCell31);
            textTableViewRow16.Cells.Add(textTableViewCell32);
            textTableViewCell33.Border.Color = System.Drawing.Color.Red;
            textTableViewCell33.Border.Sides = Zalrilia.Apis.CommonControl.BorderSides.Bottom;
            textTableViewCell33.Text = "IEV";
            textTableViewCell34.Border.Color = System.Drawing.Color.Red;
            textTableViewCell34.Border.Sides = Zalrilia.Apis.CommonControl.BorderSides.Bottom;
            textTableViewRow17.Cells.Add(textTableViewCell33);
            textTableViewRow17.Cells.Add(textTableViewCell34);
            textTableViewCell35.Text = "换手率";
            textTableViewRow18.Cells.Add(textTableViewCell35);
            textTableViewRow18.Cells.Add(textTableViewCell36);
            textTableViewCell37.Text = "市盈率";
            textTableViewRow19.Cells.Add(textTableViewCell37);
            textTableViewRow19.Cells.Add(textTableViewCell38);
            textTableViewCell39.Text = "市净率";
            textTableViewRow20.Cells.Add(textTableViewCell39);
            textTableViewRow20.Cells.Add(textTableViewCell40);
            textTableViewCell41.Text = "周息率";
            textTableViewRow21.Cells.Add(textTableViewCell41);
            textTableViewRow21.Cells.Add(textTableViewCell42);
            textTableViewCell43.Text = "流通股本";
            textTableViewRow22.Cells.Add(textTableViewCell43);
            textTableViewRow22.Cells.Add(textTableViewCell44);
            textTableViewCell45.Text = "流通市值";
            textTableViewRow23.Cells.Add(textTableViewCell45);
            textTableViewRow23.Cells.Add(textTableViewCell46);
            textTableViewCell47.Text = "年高";
            textTableViewRow24.Cells.Add(textTableViewCell47);
            textTableViewRow24.Cells.Add(textTableViewCell48);
            textTableViewCell49.Text = "年低";
            textTableViewRow25.Cells.Add(textTableViewCell49);
            textTableViewRow25.Cells.Add(textTableViewCell50);
            textTableView1.Rows.Add(textTableViewRow1);
            textTableView1.Rows.Add(textTableViewRow2);
            textTableView1.Rows.Add(textTableViewRow3);
            textTableView1.Rows.Add(textTableViewRow4);
            textTableView1.Rows.Add(textTableViewRow5);
            textTableView1.Rows.Add(textTableViewRow6);
            textTableView1.Rows.Add(textTableViewRow7);
            textTableView1.Rows.Add(textTableViewRow8);
            textTableView1.Rows.Add(textTableViewRow9);
            textTableView1.Rows.Add(textTableViewRow10);
            textTableView1.Rows.Add(textTableViewRow11);
            textTableView1.Rows.Add(textTableViewRow12);
            textTableView1.Rows.Add(textTableViewRow13);
            textTableView1.Rows.Add(textTableViewRow14);
            textTableView1.Rows.Add(textTableViewRow15);
            textTableView1.Rows.Add(textTableViewRow16);
            textTableView1.Rows.Add(textTableViewRow17);
            textTableView1.Rows.Add(textTableViewRow18);
            textTableView1.Rows.Add(textTableViewRow19);
            textTableView1.Rows.Add(textTableViewRow20);
            textTableView1.Rows.Add(textTableViewRow21);
            textTableView1.Rows.Add(textTableViewRow22);
            textTableView1.Rows.Add(textTableViewRow23);
            textTableView1.Rows.Add(textTableViewRow24);
            textTableView1.Rows.Add(textTableViewRow25);
            textTableView1.Size = new System.Drawing.Size(220, 540);
            textTableView1.TabIndex = 0;
            textTableView1.Text = "商品名称(商品代码)";
            // 
            // HKPriceCard
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.Black;
            Controls.Add(textTableView1);
            ForeColor = System.Drawing.Color.WhiteSmoke;
            Name = "HKPriceCard";
            Size = new System.Drawing.Size(220, 540);
            ResumeLayout(false);
        }

        #endregion

        private TextTableView textTableView1;
    }
}
