/*
 * Wraps a WinForms WebBrowser in a user control that keeps every page inside itself and shows load
 * progress with a thin bar. DocumentCompleted copies the page title into Text, retargets links and
 * forms to the same frame, and notes whether the page has the txtKey input box. NewWindow cancels
 * each pop-up and navigates this control to the address it works out instead. The public events
 * are stored in the component's Events list under static keys. When isSendKey is set,
 * PreviewKeyDown turns keystrokes into this control's KeyPress and KeyUp, so a host can react to
 * typing over the page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraBars;

using DevExpress.XtraBars.Docking;
using Zalrilia.Apis.Data;
using Zalrilia.Diagnostics;

namespace Zalrilia.Apis.CommonControl
{
    public class WebContent : UserControl
    {
        /// <summary>
        /// These are keys into the component's Events list: each event below adds and removes its
        /// handlers under one of them, and raising an event looks its key up.
        /// </summary>
        private static readonly object textChanged = new object();
        private static readonly object navigated = new object();
        private static readonly object linkClick = new object();
        private static readonly object newWindows = new object();

        public event EventHandler<WebBrowserNavigatedEventArgs> LinkClick
        {
            add { Events.AddHandler(linkClick, value); }
            remove { Events.RemoveHandler(linkClick, value); }
        }

        [Browsable(true), EditorBrowsable]
        public new event EventHandler TextChanged
        {
            add { Events.AddHandler(textChanged, value); }
            remove { Events.RemoveHandler(textChanged, value); }
        }

        [Browsable(true), EditorBrowsable]
        public event EventHandler Navigated
        {
            add { Events.AddHandler(navigated, value); }
            remove { Events.RemoveHandler(navigated, value); }
        }

        [Browsable(true), EditorBrowsable]
        public event CancelEventHandler NewWindows
        {
            add { Events.AddHandler(newWindows, value); }
            remove { Events.RemoveHandler(newWindows, value); }
        }

        /// <summary>
        /// This must be true for webBrowser_PreviewKeyDown to forward any key; it starts false.
        /// </summary>
        public bool isSendKey = false;
        /// <summary>
        /// Set by webBrowser_DocumentCompleted for each loaded page; while it is true, keystrokes
        /// are left to the page.
        /// </summary>
        private bool m_bIsContainInputKey = false;

        public WebContent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 修正进度条大小
        /// </summary>
        void SetProgressPosition()
        {
            // The bar spans the full width, so X works out to Width / 2 - Width / 2 = 0. Its
            // height is 3 pixels scaled by ScaleUI.Y and truncated, so 3 × 1.5 = 4.5 gives 4.
            this.progressBar.Width = this.Width;
            this.progressBar.Height = (int)(3f * ApplicationParamater.ScaleUI.Y);
            int X = this.Width / 2 - progressBar.Width / 2;
            int Y = 0;
            this.progressBar.Location = new Point(X, Y);
        }

        System.Windows.Forms.WebBrowser webBrowser;
        private System.Windows.Forms.ProgressBar progressBar;

        /// <summary>
        /// 获取或设置当前文档的 URL
        /// </summary>
        [Category("Data"), Description("获取或设置当前文档的 URL。")]
        public Uri Url
        {
            // Without a browser engine (Mono) the browser reports no URL; the one handed over
            // is then the current one.
            get { return this.webBrowser.Url ?? this.m_Url; }
            set { this.m_Url = value; this.webBrowser.Url = value; }
        }
        private Uri m_Url;

        /// <summary>
        /// 获取当前活动的HtmlDocument
        /// </summary>
        [Category("Data"), Description("获取HTml文档")]
        public HtmlDocument Document
        {
            get { return webBrowser.Document; }
        }
               
        /// <summary>
        /// 获取一个值，该值指示导航历史记录中的上一页是否可用，如果可用，NewsBrowser.GoBack() 方法才能成功。
        /// </summary>
        [Category("Data"), Description("获取一个值，该值指示导航历史记录中的上一页是否可用，如果可用，NewsBrowser.GoBack() 方法才能成功。")]
        public bool CanGoBack
        {
            get { return this.webBrowser.CanGoBack; }
        }
        /// <summary>
        /// 获取一个值，该值指示导航历史记录中的下一页是否可用，如果可用，NewsBrowser.GoForward() 方法才能成功。
        /// </summary>
        [Category("Data"), Description("获取一个值，该值指示导航历史记录中的下一页是否可用，如果可用，NewsBrowser.GoForward() 方法才能成功。")]
        public bool CanGoForward
        {
            get { return this.webBrowser.CanGoForward; }
        }
        /// <summary>
        /// 返回导航历史记录中的上一页。
        /// </summary>
        /// <returns>如果成功则返回true,否则返回false。</returns>
        public bool GoBack()
        {
            return this.webBrowser.GoBack();
        }
        /// <summary>
        /// 前进至导航历史记录中的下一页。
        /// </summary>
        /// <returns>如果成功则返回true,否则返回false</returns>
        public bool GoForward()
        {
            return this.webBrowser.GoForward();
        }
        /// <summary>
        /// 重新加载当前页
        /// </summary>
        public void RefreshNavigate()
        {
            this.webBrowser.Refresh();
        }
        /// <summary>
        /// 导航至由 Url 表示的资源。
        /// </summary>
        /// <param name="url"></param>
        public void NavigateUrl(Uri url)
        {
            this.webBrowser.Navigate(url);
        }

        /// <summary>
        /// 页面发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void webBrowser_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {
            // A zero maximum or a current value of -1 hides the bar. Otherwise the bar is
            // repositioned on every step, so it follows resizes of the control.
            if (e.MaximumProgress != 0 && e.CurrentProgress != -1)
            {
                SetProgressPosition();
                progressBar.Maximum = (int)e.MaximumProgress;
                if (!progressBar.Visible) progressBar.Visible = true;
                // Value may not exceed Maximum, so a larger current count is clamped: current 120
                // with maximum 100 shows 100.
                if (e.CurrentProgress > e.MaximumProgress)
                {
                    progressBar.Value = (int)e.MaximumProgress;
                }
                else
                {
                    progressBar.Value = (int)e.CurrentProgress;
                }
            }
            else
            {
                progressBar.Visible = false;
            }
        }

        /// <summary>
        /// 文档载入完毕
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // An empty title keeps the previous Text, and the Text setter raises TextChanged only
            // when the title differs.
            if (!string.IsNullOrEmpty(webBrowser.DocumentTitle))
                this.Text = this.webBrowser.DocumentTitle;
            // Setting target to _self on every link and form keeps their navigation in this frame
            // instead of opening a new window.
            foreach (HtmlElement item in this.webBrowser.Document.Links)
            {
                item.SetAttribute("target", "_self");
            }
            foreach (HtmlElement item in this.webBrowser.Document.Forms)
            {
                item.SetAttribute("target", "_self");
            }
            if (this.webBrowser.DocumentText.Contains("<input name=\"txtKey\""))
            {
                //网页中包含输入框不支持快捷键
                m_bIsContainInputKey = true;
            }
            else
            {
                m_bIsContainInputKey = false;
            }
        }

        /// <summary>
        /// 新窗口弹出时触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void webBrowser_NewWindow(object sender, CancelEventArgs e)
        {
            // The browser's own pop-up is always cancelled. Any address found below is opened in
            // this control through the Url setter.
            e.Cancel = true;
            string urlString = "";
            // An active element supplies its href; with no active element, the address is taken
            // from a window.open script in the page text.
            if (this.webBrowser.Document.ActiveElement != null)
            {
                ///对于连接打开
                urlString = this.webBrowser.Document.ActiveElement.GetAttribute("href").ToString();
            }
            else
            {
                //对于脚本打开
                urlString = GetUrlFromScript(this.webBrowser.DocumentText);
            }
            // A link without "http" is resolved against InformationRoot. Otherwise the address in
            // the status text is used: from "http" to the next space, less a loading message's
            // trailing "...". If neither applies, nothing is opened.
            if ((!String.IsNullOrEmpty(urlString)) && (!urlString.ToLower().Contains("http")))
            {
                Url = new Uri(ApplicationParamater.InformationRoot, urlString);
            }
            else if (this.webBrowser.StatusText.Contains("http"))
            {
                string status = this.webBrowser.StatusText;
                Uri url;
                // Only the first http in the status text counts. The token ends at the next space,
                // trailing dots are trimmed, and anything that does not parse as an absolute URI
                // is dropped.
                if (Uri.TryCreate(status.Substring(status.IndexOf("http")).Split(' ')[0].TrimEnd('.'), UriKind.Absolute, out url))
                    Url = url;
            }
        }

        /// <summary>
        /// 分析脚本获得打开的路径
        /// </summary>
        /// <param name="scriptText"></param>
        /// <returns></returns>
        string GetUrlFromScript(string scriptText)
        {
            string startMarker = "<script>window.open('";
            string endMarker = "')</script>";
            // The search runs on lowercased text, so the returned address is lowercase too. For
            // <script>window.open('a.htm')</script>, the 21-character start marker sits at index
            // 0, so start = 21 and end = 26, and the result is a.htm.
            int start = scriptText.ToLower().IndexOf(startMarker) + startMarker.Length;
            int end = scriptText.ToLower().IndexOf(endMarker);
            // When the start marker is missing, IndexOf returns -1, so start equals startMarker.Length
            // - 1 and fails the first test.
            if (start < startMarker.Length || end < start) return "";
            return scriptText.ToLower().Substring(start, end - start);
        }

        private void webBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {            
            // LinkClick receives the browser's arguments and is raised before Navigated, which
            // gets empty arguments. Either one is skipped when no handler is attached.
            if (Events[linkClick] != null)
                ((EventHandler<WebBrowserNavigatedEventArgs>)Events[linkClick])(this, e);
            if (Events[navigated] != null)
                ((EventHandler)Events[navigated])(this, EventArgs.Empty);
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Assigning the same text raises nothing, so reloading a page with an unchanged
                // title gives no TextChanged.
                if (!string.Equals(base.Text, value))
                {
                    base.Text = value;

                    if (Events[textChanged] != null)
                        ((EventHandler)Events[textChanged])(this, EventArgs.Empty);
                }
            }
        }

        #region 网站交互联系启动

        private void webBrowser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // The guards run in order: a page with the txtKey box, a Ctrl combination and a false
            // isSendKey each leave the key to the browser.
            if (m_bIsContainInputKey) return;
            if (e.Modifiers == Keys.Control) return;//当网页模块Alt+F4、Ctrl+F4关闭后还会随主程序关闭
            if (!isSendKey) return;
            // Off Windows NT the key is mapped by KeyChar instead. KeyUp is raised either way, and
            // IsInputKey is set so the key is treated as regular input.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                // user32 is Windows only: elsewhere (Mono) a letter key gives its letter (capital
                // with Shift) and a digit key its digit.
                char key = KeyChar(e);
                if (key != '\0') this.OnKeyPress(new KeyPressEventArgs(key));
                this.OnKeyUp(new KeyEventArgs(e.KeyData));
                e.IsInputKey = true;
                return;
            }
            // GetKeyboardState fills the 256-entry state array that ToAscii needs to apply Shift
            // and Caps Lock. If that call fails, nothing is forwarded.
            byte[] keyState = new byte[256];
            int[] charVal = new int[4];
            if (GetKeyboardState(keyState) > 0)
            {
                // The virtual key is passed as the scan code too. A positive result is the number
                // of characters written, with the first in charVal[0].
                int ret = ToAscii(e.KeyValue, e.KeyValue, keyState, charVal, 2 /*active menu*/);
                if (ret > 0)
                {
                    char c = System.Convert.ToChar(charVal[0]);
                    // Only letters and digits become KeyPress; punctuation and control keys reach
                    // the host solely as KeyUp.
                    if (char.IsLetterOrDigit(c)) this.OnKeyPress(new KeyPressEventArgs(c));
                }
                this.OnKeyUp(new KeyEventArgs(e.KeyData));
                e.IsInputKey = true;
            }
        }

        /// <summary>
        /// The letter or digit of a key without user32 ('\0': none).
        /// </summary>
        private static char KeyChar(PreviewKeyDownEventArgs e)
        {
            // Keys.A to Keys.Z share their values with 'A' to 'Z', so the cast gives the capital
            // letter, which is lowered when Shift is not held.
            if (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z)
                return e.Shift ? (char)e.KeyCode : char.ToLowerInvariant((char)e.KeyCode);
            // Keys.D0 to D9 equal '0' to '9'. With Shift held the key types a symbol, so no
            // character is returned.
            if (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9 && !e.Shift)
                return (char)e.KeyCode;
            // The numeric pad is counted from NumPad0, so NumPad7 gives '0' + 7 = '7'.
            if (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)
                return (char)('0' + (e.KeyCode - Keys.NumPad0));
            return '\0';
        }

        /// <summary>
        /// 键盘转换函数
        /// </summary>
        /// <param name="uVirtKey"></param>
        /// <param name="uScanCode"></param>
        /// <param name="lpKeyState"></param>
        /// <param name="lpChar"></param>
        /// <param name="uFlags"></param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        private static extern int ToAscii(
            int uVirtKey, int uScanCode, byte[] lpKeyState, int[] lpChar, int uFlags);
        /// <summary>
        /// 获取键盘状态数组
        /// </summary>
        /// <param name="pbKeyState"></param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        private static extern int GetKeyboardState(byte[] pbKeyState);
        #endregion

        #region 组件设计器生成的代码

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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.Size = new System.Drawing.Size(470, 386);
            this.webBrowser.TabIndex = 0;
            this.webBrowser.WebBrowserShortcutsEnabled = false;
            this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
            this.webBrowser.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.webBrowser_Navigated);
            this.webBrowser.NewWindow += new System.ComponentModel.CancelEventHandler(this.webBrowser_NewWindow);
            this.webBrowser.ProgressChanged += new System.Windows.Forms.WebBrowserProgressChangedEventHandler(this.webBrowser_ProgressChanged);
            this.webBrowser.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.webBrowser_PreviewKeyDown);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.progressBar.Location = new System.Drawing.Point(145, 0);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(167, 12);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar.TabIndex = 1;
            this.progressBar.Visible = false;
            // 
            // WebContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.webBrowser);
            this.Name = "WebContent";
            this.Size = new System.Drawing.Size(470, 386);
            this.ResumeLayout(false);
        }

        #endregion

        #endregion
    }
}
