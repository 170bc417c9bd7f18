namespace Zalrilia.Apis.CommonControl.Quote
{
    partial class PriceGoodsValue
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            TextTableViewColumn __Column0 = new TextTableViewColumn();
            TextTableViewColumn __Column1 = new TextTableViewColumn();
            TextTableViewRow __Row2 = new TextTableViewRow();
            TextTableViewCell __Cell4 = new TextTableViewCell();
            TextTableViewCell __Cell25 = new TextTableViewCell();
            TextTableViewRow __Row3 = new TextTableViewRow();
            TextTableViewCell __Cell5 = new TextTableViewCell();
            TextTableViewCell __Cell11 = new TextTableViewCell();
            TextTableViewRow __Row4 = new TextTableViewRow();
            TextTableViewCell __Cell6 = new TextTableViewCell();
            TextTableViewCell __Cell12 = new TextTableViewCell();
            TextTableViewRow __Row5 = new TextTableViewRow();
            TextTableViewCell __Cell7 = new TextTableViewCell();
            TextTableViewCell __Cell13 = new TextTableViewCell();
            TextTableViewRow __Row6 = new TextTableViewRow();
            TextTableViewCell __Cell8 = new TextTableViewCell();
            TextTableViewCell __Cell14 = new TextTableViewCell();
            TextTableViewRow __Row7 = new TextTableViewRow();
            TextTableViewCell __Cell9 = new TextTableViewCell();
            TextTableViewCell __Cell15 = new TextTableViewCell();
            TextTableViewRow __Row8 = new TextTableViewRow();
            TextTableViewCell __Cell10 = new TextTableViewCell();
            TextTableViewCell __Cell16 = new TextTableViewCell();
            TextTableViewRow __Row9 = new TextTableViewRow();
            TextTableViewCell __Cell17 = new TextTableViewCell();
            TextTableViewCell __Cell18 = new TextTableViewCell();
            TextTableViewRow __Row10 = new TextTableViewRow();
            TextTableViewCell __Cell19 = new TextTableViewCell();
            TextTableViewCell __Cell20 = new TextTableViewCell();
            TextTableViewRow __Row11 = new TextTableViewRow();
            TextTableViewCell __Cell21 = new TextTableViewCell();
            TextTableViewCell __Cell22 = new TextTableViewCell();
            TextTableViewRow __Row12 = new TextTableViewRow();
            TextTableViewCell __Cell23 = new TextTableViewCell();
            TextTableViewCell __Cell24 = new TextTableViewCell();
            TextTableViewRow __Row13 = new TextTableViewRow();
            TextTableViewCell __Cell26 = new TextTableViewCell();
            TextTableViewCell __Cell27 = new TextTableViewCell();
            TextTableViewRow __Row14 = new TextTableViewRow();
            TextTableViewCell __Cell28 = new TextTableViewCell();
            TextTableViewCell __Cell29 = new TextTableViewCell();
            TextTableViewRow __Row15 = new TextTableViewRow();
            TextTableViewCell __Cell30 = new TextTableViewCell();
            TextTableViewCell __Cell31 = new TextTableViewCell();
            TextTableViewRow __Row16 = new TextTableViewRow();
            TextTableViewCell __Cell32 = new TextTableViewCell();
            TextTableViewCell __Cell33 = new TextTableViewCell();
            TextTableViewRow __Row17 = new TextTableViewRow();
            TextTableViewCell __Cell34 = new TextTableViewCell();
            TextTableViewCell __Cell35 = new TextTableViewCell();
            TextTableViewRow __Row18 = new TextTableViewRow();
            TextTableViewCell __Cell36 = new TextTableViewCell();
            TextTableViewCell __Cell37 = new TextTableViewCell();
            TextTableViewRow __Row19 = new TextTableViewRow();
            TextTableViewCell __Cell38 = new TextTableViewCell();
            TextTableViewCell __Cell39 = new TextTableViewCell();
            TextTableViewRow __Row20 = new TextTableViewRow();
            TextTableViewCell __Cell40 = new TextTableViewCell();
            TextTableViewCell __Cell41 = new TextTableViewCell();
            this.textTableView1 = new TextTableView();

            this.SuspendLayout();

            // 
            // textTableView1
            // 
            textTableView1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            textTableView1.Caption.Appearance.HAlignment = System.Drawing.StringAlignment.Center;
            textTableView1.Caption.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            textTableView1.Caption.Text = "";
            __Column0.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            __Column0.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            __Column0.Header.Appearance.HAlignment = System.Drawing.StringAlignment.Center;
            __Column0.Header.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            __Column1.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            __Column1.Header.Appearance.HAlignment = System.Drawing.StringAlignment.Center;
            __Column1.Header.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            textTableView1.Columns.Add(__Column0);
            textTableView1.Columns.Add(__Column1);
            textTableView1.Location = new System.Drawing.Point(0, 0);
            textTableView1.Margin = new System.Windows.Forms.Padding(0);
            textTableView1.Name = "textTableView1";
            textTableView1.RowAutoHeight = false;
            __Cell4.Border.Color = System.Drawing.Color.Red;
            __Cell4.Border.Sides = BorderSides.Top;
            __Cell4.Text = "总市值";
            __Cell25.Border.Color = System.Drawing.Color.Red;
            __Cell25.Border.Sides = BorderSides.Top;
            __Row2.Cells.Add(__Cell4);
            __Row2.Cells.Add(__Cell25);
            __Row2.Height = 20;
            __Cell5.Text = "市值";
            __Row3.Cells.Add(__Cell5);
            __Row3.Cells.Add(__Cell11);
            __Row3.Height = 20;
            __Cell6.Text = "收入";
            __Row4.Cells.Add(__Cell6);
            __Row4.Cells.Add(__Cell12);
            __Row4.Height = 20;
            __Cell7.Text = "净利润";
            __Row5.Cells.Add(__Cell7);
            __Row5.Cells.Add(__Cell13);
            __Row5.Height = 20;
            __Cell8.Text = "净资收益率";
            __Row6.Cells.Add(__Cell8);
            __Row6.Cells.Add(__Cell14);
            __Row6.Height = 20;
            __Cell9.Text = "利润增长率";
            __Row7.Cells.Add(__Cell9);
            __Row7.Cells.Add(__Cell15);
            __Row7.Height = 20;
            __Cell10.Text = "净利率";
            __Row8.Cells.Add(__Cell10);
            __Row8.Cells.Add(__Cell16);
            __Row8.Height = 20;
            __Cell17.Text = "每股净资产";
            __Row9.Cells.Add(__Cell17);
            __Row9.Cells.Add(__Cell18);
            __Row9.Height = 20;
            __Cell19.Text = "每股现金流";
            __Row10.Cells.Add(__Cell19);
            __Row10.Cells.Add(__Cell20);
            __Row10.Height = 20;
            __Cell21.Text = "每股股息";
            __Row11.Cells.Add(__Cell21);
            __Row11.Cells.Add(__Cell22);
            __Row11.Height = 20;
            __Cell23.Text = "每股收益";
            __Row12.Cells.Add(__Cell23);
            __Row12.Cells.Add(__Cell24);
            __Row12.Height = 20;
            __Cell26.Text = "涨停值";
            __Row13.Cells.Add(__Cell26);
            __Row13.Cells.Add(__Cell27);
            __Row13.Height = 20;
            __Cell28.Text = "跌停值";
            __Row14.Cells.Add(__Cell28);
            __Row14.Cells.Add(__Cell29);
            __Row14.Height = 20;
            __Cell30.Text = "派息比率";
            __Row15.Cells.Add(__Cell30);
            __Row15.Cells.Add(__Cell31);
            __Row15.Height = 20;
            __Cell32.Text = "周息率";
            __Row16.Cells.Add(__Cell32);
            __Row16.Cells.Add(__Cell33);
            __Row16.Height = 20;
            __Cell34.Text = "年高";
            __Cell35.Text = "";
            __Row17.Cells.Add(__Cell34);
            __Row17.Cells.Add(__Cell35);
            __Row17.Height = 20;
            __Cell36.Text = "年低";
            __Row18.Cells.Add(__Cell36);
            __Row18.Cells.Add(__Cell37);
            __Row18.Height = 20;
            __Cell38.Text = "最小报价";
            __Row19.Cells.Add(__Cell38);
            __Row19.Cells.Add(__Cell39);
            __Row19.Height = 20;
            __Cell40.Text = "财务数据来源";
            __Row20.Cells.Add(__Cell40);
            __Row20.Cells.Add(__Cell41);
            __Row20.Height = 20;
            textTableView1.Rows.Add(__Row2);
            textTableView1.Rows.Add(__Row3);
            textTableView1.Rows.Add(__Row4);
            textTableView1.Rows.Add(__Row5);
            textTableView1.Rows.Add(__Row6);
            textTableView1.Rows.Add(__Row7);
            textTableView1.Rows.Add(__Row8);
            textTableView1.Rows.Add(__Row9);
            textTableView1.Rows.Add(__Row10);
            textTableView1.Rows.Add(__Row11);
            textTableView1.Rows.Add(__Row12);
            textTableView1.Rows.Add(__Row13);
            textTableView1.Rows.Add(__Row14);
            textTableView1.Rows.Add(__Row15);
            textTableView1.Rows.Add(__Row16);
            textTableView1.Rows.Add(__Row17);
            textTableView1.Rows.Add(__Row18);
            textTableView1.Rows.Add(__Row19);
            textTableView1.Rows.Add(__Row20);
            textTableView1.ShowCaption = false;
            textTableView1.Size = new System.Drawing.Size(236, 380);
            textTableView1.TabIndex = 0;

            // 
            // PriceGoodsValue
            // 
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(textTableView1);
            this.Name = "PriceGoodsValue";
            this.Size = new System.Drawing.Size(236, 380);
            this.ResumeLayout(false);
        }

        #endregion

        private TextTableView textTableView1;

    }
}
