/*
 * Keeps one shared quote list form, recreating it whenever it is null or disposed, and loads it
 * with goods rows picked by a plate name, a category menu entry or a filter expression. The
 * no-argument OpenQuoteList shows the configured first-open selection once, then the custom plate
 * keyed "ZXG" on later calls. OpenQuoteListByPlateName tries the nominal exchange, then user
 * custom plates, then category menus, using isopen to skip later sources once a tab is selected.
 * Every open method returns the shared form instance.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Users;
using System.Windows.Forms;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.CommonControl.Quote;
using Zalrilia.Apis.CommonControl.Tools;

namespace Zalrilia.Apis.QuoteList
{
    public static class QuoteListManager
    {
        #region 单例
        private static QuoteListForm m_QuoteList = null;
        internal static QuoteListForm QuoteList
        {
            get { return InitQuoteListForm(); }
        }
        #endregion

        #region 初始化QuoteList和QuoteBrandList

        /// <summary>
        /// Backs the QuoteList property, so any read of it may create a new form with the normal
        /// title.
        /// </summary>
        private static QuoteListForm InitQuoteListForm()
        {
            if (m_QuoteList == null || m_QuoteList.IsDisposed)
            {
                m_QuoteList = new QuoteListForm();
                m_QuoteList.Text = Properties.Resources.QuoteListFormTextNormal;
            }
            return m_QuoteList;
        }
        public static QuoteListForm OpenQuoteList()
        {
            // While the first-open expression is empty, firstOpen stays true and this branch runs
            // each time; when the "ZXG" plate is missing, the form is returned without InitQuote.
            if (String.IsNullOrEmpty(PremissionHelper.FirstOpenExpression) || !firstOpen)
            {
                if (QuoteCategoryManager.CustomPlate != null && QuoteCategoryManager.CustomPlate.Contains("ZXG"))
                {
                    QuoteList.InitQuote(QuoteCategoryManager.SelectDefaultCustomPlateGoods(), QuoteCategoryManager.CustomPlate["ZXG"].Name);
                }
            }
            else
            {
                QuoteList.InitQuote(QuoteCategoryManager.SelectGoodsRow(PremissionHelper.FirstOpenExpression, true), "推荐商品");
                // Cleared only after the first-open rows are loaded, so later calls fall back to
                // the custom plate.
                firstOpen = false;
            }
            return QuoteList;
        }

        private static bool firstOpen = true;
        /// <summary>
        /// 打开实时行情列表
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public static QuoteListForm OpenQuoteListByPlateName(string title)
        {
            // An empty or null title returns null, not the form.
            if (string.IsNullOrEmpty(title))
            {
                return null;
            }
            // Sets the field directly with the same rule as InitQuoteListForm.
            if (m_QuoteList == null || m_QuoteList.IsDisposed)
            {
                m_QuoteList = new QuoteListForm();
                m_QuoteList.Text = Properties.Resources.QuoteListFormTextNormal;
            }
            #region 打开Tab
            bool isopen = false;
            if (title.Equals(QuoteCategoryManager.NominalExchangeAbbr))
            {
                string nominalFilter = QuoteCategoryManager.NominalQuoteFilterExpression;
                string[] filterParts = nominalFilter.Split(new char[] { '=' });
                // Takes the text after the first '=' and strips its first and last characters; for
                // example "Code='ABC'" splits into "Code" and "'ABC'", giving ABC. The expression
                // must contain '=' or indexing filterParts[1] throws.
                string exchangeCode = filterParts[1].Remove(filterParts[1].Length - 1, 1).Remove(0, 1);
                m_QuoteList.InitQuote(QuoteCategoryManager.ForeachGoodRow(exchangeCode), title);
                foreach (DevExpress.XtraTab.XtraTabPage tabPage in m_QuoteList.quoteGrid1.tabMenu.TabPages)
                {
                    if (tabPage.Text.Equals(title))
                    {
                        m_QuoteList.quoteGrid1.tabMenu.TabPages.TabControl.SelectedTabPage = tabPage;
                        // If no tab has this title, isopen stays false and the custom plate and
                        // category searches still run.
                        isopen = true;
                        break;
                    }
                }
            }
            if ((UserManager.CustomPlate != null) && !isopen)
            {
                foreach (Plate item in UserManager.CustomPlate)
                {
                    if (title.Equals(item.Name))
                    {
                        m_QuoteList.InitQuote(QuoteCategoryManager.SelectCustomPlateGoods(item.Code), title);
                        foreach (DevExpress.XtraTab.XtraTabPage tabPage in m_QuoteList.quoteGrid1.tabMenu.TabPages)
                        {
                            // && binds tighter than ||: titles other than "自选股" select the tab
                            // named "自定" plus PopupString, and "自选股" selects the "自选" tab.
                            if (tabPage.Text.Equals("自定" + Zalrilia.Apis.CommonControl.Quote.QuoteList.PopupString) && title != "自选股" || tabPage.Text.Equals("自选") && title == "自选股")
                            {
                                isopen = true;
                                m_QuoteList.quoteGrid1.tabMenu.TabPages.TabControl.SelectedTabPage = tabPage;
                                break;
                            }
                        }
                        // Stops after the first plate with a matching name, even if no tab was
                        // selected.
                        break;
                    }
                }
            }
            // isopen is not set in this loop, so the category search is the last fallback.
            if ((CategoryMenuManager.lstCategoryMenuData != null) && !isopen)
            {
                foreach (CategoryMenuData item in CategoryMenuManager.lstCategoryMenuData)
                {
                    if (title.Equals(item.strModeName))
                    {
                        m_QuoteList.InitQuote(QuoteCategoryManager.SelectGoodsRow(item.strSortFiler, true), title);
                        foreach (DevExpress.XtraTab.XtraTabPage tabPage in m_QuoteList.quoteGrid1.tabMenu.TabPages)
                        {
                            if (tabPage.Text.Equals(title))
                            {
                                m_QuoteList.quoteGrid1.tabMenu.TabPages.TabControl.SelectedTabPage = tabPage;
                                break;
                            }
                        }
                        break;
                    }
                }
            }
            #endregion
            return m_QuoteList;
        }

        /// <summary>
        /// 打开实时行情列表
        /// </summary>
        /// <param name="title"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static QuoteListForm OpenQuoteList(string title, string filter)
        {
            if (m_QuoteList == null || m_QuoteList.IsDisposed)
            {
                m_QuoteList = new QuoteListForm();
                m_QuoteList.Text = Properties.Resources.QuoteListFormTextNormal;
            }
            DataRow[] rows = QuoteCategoryManager.SelectGoodsRow(filter, true); 
            m_QuoteList.InitQuote(rows, title);
            // Stored after InitQuote, so the form receives the filter only after its rows are
            // loaded.
            m_QuoteList.Filter = filter;
            return m_QuoteList;
        }
        #endregion
    }
}
