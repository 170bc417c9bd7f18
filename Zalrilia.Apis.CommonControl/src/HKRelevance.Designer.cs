namespace Zalrilia.Apis.CommonControl
{
    partial class HKRelevance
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
            this.components = new System.ComponentModel.Container();
            this.panel1 = new DevExpress.XtraTab.XtraTabControl();
            this.pageGoods = new DevExpress.XtraTab.XtraTabPage();
            this.hkRelevanceGoods1 = new Zalrilia.Apis.CommonControl.Quote.HKRelevanceGoods();
            this.pageComNews = new DevExpress.XtraTab.XtraTabPage();
            this.newsList1 = new Zalrilia.Apis.CommonControl.NewsList(this.components);
            this.pageFinanceNews = new DevExpress.XtraTab.XtraTabPage();
            this.newsList2 = new Zalrilia.Apis.CommonControl.NewsList(this.components);
            this.pageNews = new DevExpress.XtraTab.XtraTabPage();
            this.newsList3 = new Zalrilia.Apis.CommonControl.NewsList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            this.pageGoods.SuspendLayout();
            this.pageComNews.SuspendLayout();
            this.pageFinanceNews.SuspendLayout();
            this.pageNews.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Appearance.BackColor = System.Drawing.Color.Black;
            this.panel1.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Appearance.Options.UseBackColor = true;
            this.panel1.Appearance.Options.UseForeColor = true;
            this.panel1.AppearancePage.Header.BackColor = System.Drawing.Color.Black;
            this.panel1.AppearancePage.Header.BorderColor = System.Drawing.Color.Red;
            this.panel1.AppearancePage.Header.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.AppearancePage.Header.Options.UseBackColor = true;
            this.panel1.AppearancePage.Header.Options.UseBorderColor = true;
            this.panel1.AppearancePage.Header.Options.UseForeColor = true;
            this.panel1.AppearancePage.HeaderActive.BorderColor = System.Drawing.Color.Red;
            this.panel1.AppearancePage.HeaderActive.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(226)))), ((int)(((byte)(244)))));
            this.panel1.AppearancePage.HeaderActive.Options.UseBorderColor = true;
            this.panel1.AppearancePage.HeaderActive.Options.UseForeColor = true;
            this.panel1.AppearancePage.PageClient.BackColor = System.Drawing.Color.Black;
            this.panel1.AppearancePage.PageClient.Options.UseBackColor = true;
            this.panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panel1.BorderStylePage = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.PaintStyleName = "PropertyView";
            this.panel1.SelectedTabPage = this.pageGoods;
            this.panel1.Size = new System.Drawing.Size(350, 249);
            this.panel1.TabIndex = 0;
            this.panel1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pageGoods,
            this.pageComNews,
            this.pageFinanceNews,
            this.pageNews});
            // 
            // pageGoods
            // 
            this.pageGoods.Controls.Add(this.hkRelevanceGoods1);
            this.pageGoods.Name = "pageGoods";
            this.pageGoods.Size = new System.Drawing.Size(350, 228);
            this.pageGoods.Text = "关联品种";
            // 
            // hkRelevanceGoods1
            // 
            this.hkRelevanceGoods1.BackColor = System.Drawing.Color.Black;
            this.hkRelevanceGoods1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hkRelevanceGoods1.FocusGoods = null;
            this.hkRelevanceGoods1.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.hkRelevanceGoods1.Location = new System.Drawing.Point(0, 0);
            this.hkRelevanceGoods1.Name = "hkRelevanceGoods1";
            this.hkRelevanceGoods1.Size = new System.Drawing.Size(350, 228);
            this.hkRelevanceGoods1.TabIndex = 0;
            this.hkRelevanceGoods1.FocusGoodsChanged += new System.EventHandler(this.hkRelevanceGoods1_FocusGoodsChanged);
            // 
            // pageComNews
            // 
            this.pageComNews.Controls.Add(this.newsList1);
            this.pageComNews.Name = "pageComNews";
            this.pageComNews.Size = new System.Drawing.Size(350, 228);
            this.pageComNews.Text = "公司新闻";
            // 
            // newsList1
            // 
            this.newsList1.BackColor = System.Drawing.Color.Black;
            this.newsList1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.newsList1.DisplayMember = "Title";
            this.newsList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.newsList1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.newsList1.Font = new System.Drawing.Font("宋体", 9.75F);
            this.newsList1.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.newsList1.Goods = null;
            this.newsList1.ItemHeight = 20;
            this.newsList1.Items = null;
            this.newsList1.Location = new System.Drawing.Point(0, 0);
            this.newsList1.Name = "newsList1";
            this.newsList1.Size = new System.Drawing.Size(350, 220);
            this.newsList1.TabIndex = 0;
            this.newsList1.ValueMember = "Id";
            this.newsList1.VisibleItemCountChanged += new System.EventHandler(this.newsList1_VisibleItemCountChanged);
            this.newsList1.NewsKindClick += new System.EventHandler(this.newsList1_NewsKindClick);
            this.newsList1.NewsTitleClick += new System.EventHandler(this.newsList1_NewsTitleClick);
            // 
            // pageFinanceNews
            // 
            this.pageFinanceNews.Controls.Add(this.newsList2);
            this.pageFinanceNews.Name = "pageFinanceNews";
            this.pageFinanceNews.Size = new System.Drawing.Size(350, 228);
            this.pageFinanceNews.Text = "财经新闻";
            // 
            // newsList2
            // 
            this.newsList2.BackColor = System.Drawing.Color.Black;
            this.newsList2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.newsList2.DisplayMember = "Title";
            this.newsList2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.newsList2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.newsList2.Font = new System.Drawing.Font("宋体", 9.75F);
            this.newsList2.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.newsList2.Goods = null;
            this.newsList2.ItemHeight = 20;
            this.newsList2.Items = null;
            this.newsList2.Location = new System.Drawing.Point(0, 0);
            this.newsList2.Name = "newsList2";
            this.newsList2.Size = new System.Drawing.Size(350, 220);
            this.newsList2.TabIndex = 0;
            this.newsList2.ValueMember = "Id";
            this.newsList2.VisibleItemCountChanged += new System.EventHandler(this.newsList2_VisibleItemCountChanged);
            this.newsList2.NewsKindClick += new System.EventHandler(this.newsList2_NewsKindClick);
            this.newsList2.NewsTitleClick += new System.EventHandler(this.newsList2_NewsTitleClick);
            // 
            // pageNews
            // 
            this.pageNews.Controls.Add(this.newsList3);
            this.pageNews.Name = "pageNews";
            this.pageNews.Size = new System.Drawing.Size(350, 228);
            this.pageNews.Text = "最新新闻";
            // 
            // newsList3
            // 
            this.newsList3.BackColor = System.Drawing.Color.Black;
            this.newsList3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.newsList3.DisplayMember = "Title";
            this.newsList3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.newsList3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.newsList3.Font = new System.Drawing.Font("宋体", 9.75F);
            this.newsList3.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.newsList3.Goods = null;
            this.newsList3.ItemHeight = 20;
            this.newsList3.Items = null;
            this.newsList3.Location = new System.Drawing.Point(0, 0);
            this.newsList3.Name = "newsList3";
            this.newsList3.Size = new System.Drawing.Size(350, 220);
            this.newsList3.TabIndex = 1;
            this.newsList3.ValueMember = "Id";
            this.newsList3.VisibleItemCountChanged += new System.EventHandler(this.newsList3_VisibleItemCountChanged);
            this.newsList3.NewsKindClick += new System.EventHandler(this.newsList3_NewsKindClick);
            this.newsList3.NewsTitleClick += new System.EventHandler(this.newsList3_NewsTitleClick);
            // 
            // HKRelevance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.panel1);
            this.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.Name = "HKRelevance";
            this.Size = new System.Drawing.Size(350, 249);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.pageGoods.ResumeLayout(false);
            this.pageComNews.ResumeLayout(false);
            this.pageFinanceNews.ResumeLayout(false);
            this.pageNews.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl panel1;
        private DevExpress.XtraTab.XtraTabPage pageGoods;
        private DevExpress.XtraTab.XtraTabPage pageComNews;
        private DevExpress.XtraTab.XtraTabPage pageFinanceNews;
        private NewsList newsList1;
        private NewsList newsList2;
        private Quote.HKRelevanceGoods hkRelevanceGoods1;
        private DevExpress.XtraTab.XtraTabPage pageNews;
        private NewsList newsList3;
    }
}
