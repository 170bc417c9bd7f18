/*
 * Shows a DataRow array of goods in a DevExpress grid one page at a time: only the rows from
 * TopRowIndex up to TopRowIndex + VisibleRowCount are resolved to QuoteGoods and bound as the
 * grid's data source, so grid row handles are relative to the page. Size and font changes measure
 * how many rows fit and rebuild the page, while paging, wheel and Move methods change TopRowIndex,
 * whose setter wraps at either end and rebuilds. Header clicks drive sorting: a list that fits on
 * one page is sorted by the grid, a quick repeat click reverses the last sorted array, and
 * otherwise a ColumnSort event hands out a QuoteSortInfo; ApplySort shows that info's Rows. Custom
 * painting draws absolute row numbers in the indicator column, suppresses the built-in sort glyph
 * and draws a red line under the header.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Data;

using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Scrolling;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid;


using Zalrilia.Apis.Common;
using Zalrilia.Apis.Data;
namespace Zalrilia.Apis.CommonControl.Quote
{
    /// <summary>
    /// 报价网格控件
    /// </summary>
    public partial class QuoteGrid : UserControl
    {
        /// <summary>
        /// Arrow glyphs used by DrawCustomSortedShape: ascending draws the up arrow, descending the
        /// down arrow.
        /// </summary>
        private const string SortAsc = "↑";
        private const string SortDesc = "↓";
        /// <summary>
        /// Mirrors gridView1.OptionsView.ShowIndicator, and also gates the custom indicator
        /// painting and the indicator width sizing done on data source changes.
        /// </summary>
        private bool m_ShowIndicator = true;
        /// <summary>
        /// 显示行头
        /// </summary>
        [DefaultValue(true)]
        public bool ShowIndicator
        {
            get { return m_ShowIndicator; }
            set
            {
                if (!m_ShowIndicator.Equals(value))
                {
                    m_ShowIndicator = value;
                    gridView1.OptionsView.ShowIndicator = value;
                }
            }
        }

        /// <summary>
        /// Each event is stored in the inherited Events list under its own static key object, so
        /// raising it means looking the key up and casting to the event's delegate type, which must
        /// match the type used in add and remove.
        /// </summary>
        private static Object columnSort = new Object();
        /// <summary>
        /// 列排序事件
        /// </summary>
        public event EventHandler<QuoteSortEventArgs> ColumnSort
        {
            add { this.Events.AddHandler(columnSort, value); }
            remove { this.Events.RemoveHandler(columnSort, value); }
        }

        private static Object focusedRowChanged = new Object();
        /// <summary>
        /// 焦点行改变事件
        /// </summary>
        public event EventHandler<FocusedRowChangedEventArgs> FocusedRowChanged
        {
            add { this.Events.AddHandler(focusedRowChanged, value); }
            remove { this.Events.RemoveHandler(focusedRowChanged, value); }
        }

        private static Object focusedRowMouseClick = new Object();
        /// <summary>
        /// 焦点行鼠标单击事件
        /// </summary>
        public event MouseEventHandler FocusedRowMouseClick
        {
            add { this.Events.AddHandler(focusedRowMouseClick, value); }
            remove { this.Events.RemoveHandler(focusedRowMouseClick, value); }
        }

        private static Object focusedRowOpen = new Object();
        /// <summary>
        /// 打开焦点行
        /// </summary>
        public event EventHandler FocusedRowOpen
        {
            add { this.Events.AddHandler(focusedRowOpen, value); }
            remove { this.Events.RemoveHandler(focusedRowOpen, value); }
        }

        private static Object scrollInfoPropertiesChanged = new Object();
        /// <summary>
        /// ScrollInfo 属性更改时触发
        /// </summary>
        public event EventHandler ScrollInfoPropertiesChanged
        {
            add { this.Events.AddHandler(scrollInfoPropertiesChanged, value); }
            remove { this.Events.RemoveHandler(scrollInfoPropertiesChanged, value); }
        }

        private static Object visibleGoodsChanged = new Object();
        /// <summary>
        /// VisibleGoods 属性更改时触发
        /// </summary>
        public event EventHandler VisibleGoodsChanged
        {
            add { this.Events.AddHandler(visibleGoodsChanged, value); }
            remove { this.Events.RemoveHandler(visibleGoodsChanged, value); }
        }

        private static Object customDrawCell = new Object();
        /// <summary>
        /// 单元格绘制事件
        /// </summary>
        public event EventHandler<CustomDrawCellEventArgs> CustomDrawCell
        {
            add { this.Events.AddHandler(customDrawCell, value); }
            remove { this.Events.RemoveHandler(customDrawCell, value); }
        }

        /// <summary>
        /// 获取或设置背景色
        /// </summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                // Row and empty-area backgrounds follow the control's back color, so the area
                // below the last row matches; headers and the focused row keep their own colors.
                gridView1.Appearance.Row.BackColor = value;
                gridView1.Appearance.Empty.BackColor = value;
            }
        }

        /// <summary>
        /// 获取或设置前景色
        /// </summary>
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                // Only the focused row's text color follows; ordinary rows keep
                // Appearance.Row.ForeColor.
                gridView1.Appearance.FocusedRow.ForeColor = value;
            }
        }

        /// <summary>
        /// 获取合约行数
        /// </summary>
        public int RowCount
        {
            get
            {
                // Counts every assigned goods row, not only the page shown; 0 before any GoodsRows
                // are set.
                if (goodsRows == null)
                {
                    return 0;
                }
                return goodsRows.Length;
            }
        }

        private QuoteGridFontStyle m_FontStyle;
        /// <summary>
        /// 获取或设置表格的文字样式
        /// </summary>
        public QuoteGridFontStyle FontStyle
        {
            get { return m_FontStyle; }
            set
            {
                if (m_FontStyle != value)
                {
                    m_FontStyle = value;
                    OnFontStyleChanged();
                }
            }
        }

        private void OnFontStyleChanged()
        {
            // The size logic is run again afterward because a font style change can change row
            // height, which changes how many rows fit and so which rows make up the page.
            PriceSources.ApplyFontStyle(gridView1, m_FontStyle);

            gridControl1_SizeChanged(gridControl1, EventArgs.Empty);
        }

        /// <summary>
        /// Refreshed in OnScrollInfoPropertiesChanged, where VisibleColumnCount is read from it.
        /// </summary>
        private GridViewInfo m_viewInfo;

        private ScrollInfo m_ScrollInfo;

        /// <summary>
        /// 构造函数
        /// </summary>
        public QuoteGrid()
        {
            InitializeComponent();

            // Reads the view's non-public instance field "scrollInfo" by reflection right after
            // InitializeComponent has created gridView1; the object is captured once and returned
            // as-is by ScrollInfo.
            Type t = gridView1.GetType();
            FieldInfo fi = t.GetField("scrollInfo", BindingFlags.NonPublic | BindingFlags.Instance);
            m_ScrollInfo = (ScrollInfo)fi.GetValue(gridView1);
        }

        private void OnScrollInfoPropertiesChanged(object sender, EventArgs e)
        {
            // The view info is fetched again before subscribers run, so VisibleColumnCount is
            // current when ScrollInfoPropertiesChanged handlers read it; the count is the number
            // of column headers laid out.
            m_viewInfo = (GridViewInfo)this.gridView1.GetViewInfo();
            m_VisibleColumnCount = m_viewInfo.ColumnsInfo.Count;
            if (this.Events[scrollInfoPropertiesChanged] != null)
            {
                ((EventHandler)this.Events[scrollInfoPropertiesChanged])(this, e);
            }
        }
        /// <summary>
        /// 获取与视图关联的 ScrollInfo
        /// </summary>
        public ScrollInfo ScrollInfo
        {
            get { return this.m_ScrollInfo; }
        }

        /// <summary>
        /// 获取表格的列集合
        /// </summary>
        public GridColumnCollection Columns
        {
            get { return this.gridView1.Columns; }
        }

        private int m_TopRowIndex;
        /// <summary>
        /// 获取或设置报价表所显示的第一行的索引
        /// </summary>
        public int TopRowIndex
        {
            get { return m_TopRowIndex; }
            private set
            {
                // Keeps the page start inside goodsRows: with no rows, a value at or past the end,
                // or all rows fitting on one page, it becomes 0, so paging forward from the last
                // page wraps to the first.
                if (goodsRows == null || value >= goodsRows.Length || goodsRows.Length <= m_VisibleRowCount)
                {
                    value = 0;
                }
                else if (value < 0)
                {
                    // 最后行所要翻开的页
                    if (goodsRows.Length % m_VisibleRowCount > 0)
                    {
                        // A negative value wraps to the start of the last page, a multiple of
                        // m_VisibleRowCount: 25 rows at 10 per page give 25 % 10 = 5, so (25 / 10)
                        // * 10 = 20, which shows rows 21 to 25.
                        value = (goodsRows.Length / m_VisibleRowCount) * m_VisibleRowCount;

                    }
                    else
                    {
                        // With an exact multiple the last page is full: 30 rows at 10 per page
                        // give (3 - 1) * 10 = 20. Any negative value, -1 or -500, lands on the
                        // same page.
                        value = ((goodsRows.Length / m_VisibleRowCount) - 1) * m_VisibleRowCount;
                    }
                }

                // The page is rebuilt only on an actual change; callers that need a rebuild at the
                // same index call OnTopRowChanged directly, as SetGoodsRowsInternal does.
                if (value != m_TopRowIndex)
                {
                    m_TopRowIndex = value;

                    OnTopRowChanged();
                }
            }
        }

        private void OnTopRowChanged()
        {
            // Rebuilds the bound page: each goodsRows entry in the page range is looked up by its
            // Exchange and SecCode columns, and the found QuoteGoods become the grid's whole data
            // source, so handle 0 is the goods of goodsRows[TopRowIndex] when that row resolves.
            Collection<QuoteGoods> goodsCollection = new Collection<QuoteGoods>();
            QuoteCategory quoteCategory = QuoteCategory.Null;
            if (goodsRows == null || goodsRows.Length == 0)
            {
                gridControl1.DataSource = null;
            }
            else
            {
                // 拆分需要显示的行
                for (int i = m_TopRowIndex; i < goodsRows.Length && i < m_TopRowIndex + m_VisibleRowCount; i++)
                {
                    DataRow dataRow = goodsRows[i];
                    // Appending string.Empty turns a null or DBNull column value into text. Rows
                    // whose lookup returns null are skipped, so the page can bind fewer goods than
                    // the rows it scanned.
                    QuoteGoods goods = QuoteCategoryManager.FindGoods(dataRow["Exchange"] + string.Empty, dataRow["SecCode"] + string.Empty);
                    if (goods != null)
                    {
                        // The category of the last goods found is kept for the first VisibleGoods
                        // collection.
                        quoteCategory = goods.Category;
                        // Goods that appear in several rows are bound once, which also shortens
                        // the page.
                        if (!goodsCollection.Contains(goods))
                        {
                            goodsCollection.Add(goods);
                        }
                    }
                }

                gridControl1.DataSource = goodsCollection;
                // When every row fits on this page the grid does the sorting itself, so the
                // remembered order is put back on the column after the data source changes; longer
                // lists are sorted by reordering goodsRows instead.
                if (m_SortInfo != null && m_SortInfo.Column != null && goodsRows.Length <= goodsCollection.Count)
                {
                    m_SortInfo.Column.SortOrder = m_SortInfo.Order;
                }
            }

            // The first page fixes the collection's category (QuoteCategory.Null if no goods were
            // found); later pages reuse it. Every assignment raises VisibleGoodsChanged, even when
            // the page holds the same goods.
            if (VisibleGoods == null)
            {
                VisibleGoods = new GoodsKeyedCollection(quoteCategory, goodsCollection);
            }
            else
            {
                VisibleGoods = new GoodsKeyedCollection(VisibleGoods.QuoteCategory, goodsCollection);
            }
        }

        private DataRow[] goodsRows;
        /// <summary>
        /// 获取或设置合约行
        /// </summary>
        public DataRow[] GoodsRows
        {
            get { return goodsRows; }
            set
            {
                // A null array or the same array reference is ignored, so showing changed content
                // needs a new array. A new array drops any sort, both m_SortInfo and the grid's;
                // the sort path calls SetGoodsRowsInternal directly to keep m_SortInfo.
                if (value != null && value != goodsRows)
                {
                    if (m_SortInfo != null)
                    {
                        m_SortInfo = null;
                        gridView1.ClearSorting();
                    }
                    SetGoodsRowsInternal(value);
                }
            }
        }

        private void SetGoodsRowsInternal(DataRow[] value)
        {
            goodsRows = value;
            // Start from the first page. When already at 0 the setter would see no change and skip
            // the rebuild, hence the direct OnTopRowChanged call.
            if (m_TopRowIndex != 0)
            {
                this.TopRowIndex = 0;
            }
            else
            {
                OnTopRowChanged();
            }

            OnGoodsRowsChanged();
        }

        private void OnGoodsRowsChanged()
        {
            // Clamps TopRowIndex through its setter: an empty array or an index at or past the end
            // goes to 0, and otherwise the setter checks the current index again and rebuilds only
            // if that moves it.
            if (goodsRows.Length - m_TopRowIndex <= 0)
            {
                this.TopRowIndex = 0;
                return;
            }
            this.TopRowIndex = m_TopRowIndex;
        }

        /// <summary>
        /// 获取或设置选中的行
        /// </summary>
        public int FocusedRowHandle
        {
            // Handles refer to rows of the current page's data source, not to goodsRows; the
            // absolute index is TopRowIndex plus the handle.
            get { return gridView1.FocusedRowHandle; }
            set { gridView1.FocusedRowHandle = value; }
        }

        private Zalrilia.Apis.Data.GoodsKeyedCollection m_VisibleGoods;
        /// <summary>
        /// 获取当前显示的合约集合
        /// </summary>
        public GoodsKeyedCollection VisibleGoods
        {
            get { return m_VisibleGoods; }
            private set
            {
                m_VisibleGoods = value;
                OnVisibleGoodsChanged();
            }
        }

        private void OnVisibleGoodsChanged()
        {
            if (this.Events[visibleGoodsChanged] != null)
            {
                ((EventHandler)this.Events[visibleGoodsChanged])(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Rows per page: 100 until CalcVisibleRowCount measures the view, and never below 1 after
        /// that, so the modulo and division in TopRowIndex and MoveLast never divide by zero.
        /// </summary>
        private int m_VisibleRowCount = 100;
        private void CalcVisibleRowCount()
        {
            GridViewInfo viewInfo = (GridViewInfo)this.gridView1.GetViewInfo();
            // 可以显示的行数
            int h = viewInfo.Bounds.Height;
            // When the view info has no laid-out height yet, the control's own height is used.
            if (h < 1)
                h = this.Height;
            if (h > 0)
            {
                // Example: height 310, header 20, row 20 and no separator give (310 - 20) / 20 - 1
                // = 13 rows. This is one fewer than fit, but at least one row, so a low grid
                // still pages through its goods.
                m_VisibleRowCount = Math.Max(1, (h - viewInfo.ColumnRowHeight) / (gridView1.RowHeight + gridView1.RowSeparatorHeight) - 1);
            }
            else
            {
                // Falls back to the default when no height is known at all.
                m_VisibleRowCount = 100;
            }
        }

        private string m_ColumnIndicatorText;
        /// <summary>
        /// 获取或设置列头显示的文本, 当文本为 null 或空字符时，使用资源中的图片
        /// </summary>
        public string ColumnIndicatorText
        {
            get { return m_ColumnIndicatorText; }
            set { m_ColumnIndicatorText = value; }
        }

        #region Method

        private void gridView1_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            if (m_ShowIndicator)
            {
                // ImageIndex -1 keeps the default indicator glyph from being drawn under the
                // custom content.
                e.Info.ImageIndex = -1;
                Rectangle r = e.Bounds;
                if (e.RowHandle >= 0)
                {
                    e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    e.Appearance.FillRectangle(e.Cache, r);
                    // Numbers are absolute positions in goodsRows counted from 1: with TopRowIndex
                    // 20 the first visible row shows 21.
                    e.Info.DisplayText = string.Empty + (this.TopRowIndex + e.RowHandle + 1);
                    e.Appearance.DrawString(e.Cache, e.Info.DisplayText, r);
                    e.Handled = true;
                }
                else
                {
                    // A negative handle is the corner cell above the indicator column: it is
                    // painted by default, then filled with the appearance and drawn over.
                    e.Painter.DrawObject(e.Info);
                    e.Appearance.FillRectangle(e.Cache, r);
                    // 绘制列头区域的图片
                    e.Appearance.ForeColor = Color.WhiteSmoke;
                    if (string.IsNullOrEmpty(m_ColumnIndicatorText))
                    {
                        // Image 0 of imageList1 is centered in the corner cell: a 40 by 20 cell
                        // and a 16 by 16 image put it at offset (12, 2).
                        e.Graphics.DrawImageUnscaled(this.imageList1.Images[0], r.X + (r.Width - imageList1.ImageSize.Width) / 2, r.Y + (r.Height - imageList1.ImageSize.Height) / 2);
                    }
                    else
                    {
                        e.Appearance.DrawString(e.Cache, m_ColumnIndicatorText, r);
                    }
                    e.Handled = true;
                }

            }
        }

        /// <summary>
        /// With restore false, saves the bounds of the header's sort-shape element into sortBounds
        /// and empties them so default painting leaves out the arrow; with restore true, puts the
        /// saved bounds back.
        /// </summary>
        private static void UpdateSortElements(ColumnHeaderCustomDrawEventArgs e, bool restore, ref Rectangle sortBounds)
        {
            foreach (DrawElementInfo element in e.Info.InnerElements)
            {

                if (element.ElementPainter is SortedShapeObjectPainter)
                {
                    if (!restore)
                    {
                        sortBounds = element.ElementInfo.Bounds;
                        element.ElementInfo.Bounds = Rectangle.Empty;
                    }
                    else
                        element.ElementInfo.Bounds = sortBounds;
                }
            }
        }

        #endregion

        private int m_IndicatorNoPaddingLength;
        private void gridView1_DataSourceChanged(object sender, EventArgs e)
        {
            if (m_ShowIndicator)
            {
                // Sizes the indicator column by the digit count of TopRowIndex in the app culture:
                // index 120 has 3 digits, giving 12 + 3 * 7 = 33 pixels, times the horizontal UI
                // scale and truncated (1.5 gives 49).
                m_IndicatorNoPaddingLength
                    = m_TopRowIndex.ToString(ApplicationParamater.NominalInfo.CurrentCulture).Length;
                gridView1.IndicatorWidth = (int)((12 + m_IndicatorNoPaddingLength * 7) * ApplicationParamater.ScaleUI.X);
            }

            // Rebinding changes the layout, so scroll info and the visible column count are
            // refreshed and announced on every data source change.
            OnScrollInfoPropertiesChanged(this, e);
        }

        private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Forwarded with this control as sender; the row handles in the args are
            // page-relative.
            if (this.Events[focusedRowChanged] != null)
            {
                ((EventHandler<FocusedRowChangedEventArgs>)this.Events[focusedRowChanged])(this, e);
            }
        }

        /// <summary>
        /// 合约表筛选条件
        /// </summary>
        public string Filter { get; set; }

        /// <summary>
        /// 获取指定行句柄的行
        /// </summary>
        /// <param name="rowHandle"> 要返回的特定行的行句柄 </param>
        /// <returns>指定的行</returns>
        public object GetRow(int rowHandle)
        {
            // The handle is page-relative, as for FocusedRowHandle, and the object comes from the
            // page's bound goods collection.
            return gridView1.GetRow(rowHandle);
        }

        private void gridControl1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The inner grid receives the mouse, so the UserControl's own MouseDoubleClick is
            // raised here for its subscribers.
            this.OnMouseDoubleClick(e);
            if (this.Events[focusedRowOpen] != null && e.Button == MouseButtons.Left)
            {
                GridHitInfo hitInfo = gridView1.CalcHitInfo(e.Location);
                // Only a left double click on a data row opens it; headers, the indicator corner
                // and the empty area are ignored.
                if (hitInfo.InRow && hitInfo.RowHandle > -1)
                {
                    ((EventHandler)this.Events[focusedRowOpen])(this, EventArgs.Empty);
                }
            }
        }

        private void gridControl1_MouseClick(object sender, MouseEventArgs e)
        {
            this.OnMouseClick(e);
            if (e.Button == MouseButtons.Left)
            {
                GridHitInfo ghi = gridView1.CalcHitInfo(e.Location);
                if (ghi.InRow && ghi.RowHandle > -1)
                {
                    if (this.Events[focusedRowMouseClick] != null)
                    {
                        ((MouseEventHandler)this.Events[focusedRowMouseClick])(this, e);
                    }
                }
                // The header's column button opens the clear-sort menu just below the header row,
                // at the grid's left edge.
                if (ghi.HitTest == GridHitTest.ColumnButton)
                {
                    Point p = new Point(0, gridView1.ColumnPanelRowHeight);
                    this.contextMenuStrip1.Show(gridControl1, p, ToolStripDropDownDirection.BelowRight);
                }

                // Sorting runs only when ColumnSort has a handler; without one, header clicks
                // leave the order alone, because AllowSort is turned off for the view in
                // InitializeComponent.
                if (ghi.HitTest == GridHitTest.Column && this.Events[columnSort] != null)
                {
                    QuoteSortInfo sortInfo = new QuoteSortInfo(this);

                    // While an earlier sort is still marked as Sorting, further header clicks are
                    // ignored.
                    if (m_SortInfo != null && m_SortInfo.Sorting)
                    {
                        return;
                    }

                    // BaseRows is the order that Clear Sort goes back to. It is carried over from
                    // the previous sort, so an array that is already sorted is never taken as the
                    // base.
                    if (m_SortInfo != null && m_SortInfo.BaseRows != null
                        && sortInfo.BaseRows == null)
                    {
                        sortInfo.BaseRows = m_SortInfo.BaseRows;
                    }
                    if (sortInfo.BaseRows == null)
                    {
                        sortInfo.BaseRows = goodsRows;
                    }
                    sortInfo.Rows = goodsRows;
                    sortInfo.Filter = this.Filter;
                    // Stamped with server time, so a repeat click can be measured against it.
                    sortInfo.Time = ApplicationParamater.ServerTimeNow;
                    if (m_SortInfo != null && m_SortInfo.Column == ghi.Column)
                    {
                        // A repeat click on the sorted column flips the order, and None and
                        // Ascending both go to Descending; a different column always starts at
                        // Descending.
                        switch (m_SortInfo.Order)
                        {
                            case ColumnSortOrder.None:
                            case ColumnSortOrder.Ascending:
                                sortInfo.Order = ColumnSortOrder.Descending;
                                break;
                            case ColumnSortOrder.Descending:
                                sortInfo.Order = ColumnSortOrder.Ascending;
                                break;
                        }

                        TimeSpan ts = ApplicationParamater.ServerTimeNow - m_SortInfo.Time;
                        // Within 5 seconds of the previous sort, its sorted array is reversed and
                        // shown without raising ColumnSort. After that, a fresh sort is requested
                        // through the event, so row values that have changed are taken into
                        // account.
                        if (ts.TotalSeconds <= 5 && m_SortInfo.Rows != null && m_SortInfo.Rows.Length > 0)
                        {
                            DataRow[] rows = m_SortInfo.Rows;
                            DataRow[] sortRows = new DataRow[rows.Length];
                            for (int i = rows.Length - 1; i >= 0; i--)
                            {
                                // Item i moves to rows.Length - i - 1: with 3 rows, index 0 goes
                                // to 2 and index 2 goes to 0, so [a, b, c] becomes [c, b, a].
                                sortRows.SetValue(rows[i], rows.Length - i - 1);
                            }
                            sortInfo.Rows = sortRows;
                            sortInfo.Column = ghi.Column;
                            m_SortInfo = sortInfo;
                            RebuildSortRow(sortInfo);
                            return;
                        }
                    }
                    else
                    {
                        sortInfo.Order = ColumnSortOrder.Descending;
                    }

                    sortInfo.Column = ghi.Column;
                    m_SortInfo = sortInfo;


                    // When all goods fit on the current page the grid sorts the bound collection
                    // itself; the order stays in m_SortInfo so OnTopRowChanged can put it back
                    // after a rebind.
                    if (goodsRows != null && goodsRows.Length <= VisibleGoods.Count)
                    {
                        gridView1.ClearSorting();
                        ghi.Column.SortOrder = m_SortInfo.Order;
                        return;
                    }

                    // The sort is marked as in progress before it is handed out; the
                    // QuoteSortEventArgs is built from the same object now held in m_SortInfo.
                    sortInfo.Sorting = true;

                    ((EventHandler<QuoteSortEventArgs>)this.Events[columnSort])(this, new QuoteSortEventArgs(sortInfo));

                }
            }
        }

        /// <summary>
        /// Shows m_SortInfo.Rows from the first page and keeps m_SortInfo, because RebuildSortRow
        /// goes through SetGoodsRowsInternal and not the GoodsRows setter; it does nothing with no
        /// sort, no column or no rows.
        /// </summary>
        public void ApplySort()
        {
            RebuildSortRow(m_SortInfo);
        }

        private void RebuildSortRow(QuoteSortInfo sortInfo)
        {
            if (sortInfo != null && sortInfo.Column != null && sortInfo.Rows != null)
            {
                SetGoodsRowsInternal(sortInfo.Rows);
            }
        }

        private void gridView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.OnKeyPress(e);
            // Enter on a focused data row raises FocusedRowOpen, like a double click; the
            // control's own KeyPress is raised first.
            if (this.Events[focusedRowOpen] != null
                && this.FocusedRowHandle > -1 && e.KeyChar == '\r')
            {
                ((EventHandler)this.Events[focusedRowOpen])(this, EventArgs.Empty);
            }
        }

        private void gridControl1_SizeChanged(object sender, EventArgs e)
        {
            // Order matters: scroll info first, then the row count for the new height, then the
            // page rebuild, which reads that count.
            OnScrollInfoPropertiesChanged(this, e);
            // 计算可见的行数
            CalcVisibleRowCount();
            // 刷新最顶行
            OnTopRowChanged();
        }

        private int m_VisibleColumnCount;
        /// <summary>
        /// 获取可以显示的列数
        /// </summary>
        public int VisibleColumnCount
        {
            // Updated only in OnScrollInfoPropertiesChanged, so it stays 0 until the first layout
            // notification.
            get { return m_VisibleColumnCount; }
        }

        /// <summary>
        /// 获取可见的行数
        /// </summary>
        public int VisibleRowCount
        {
            get { return m_VisibleRowCount; }
            private set
            {
                if (value != m_VisibleRowCount)
                {
                    m_VisibleRowCount = value;
                }
            }
        }

        private bool m_ShowHScroll;
        [DefaultValue(false)]
        public bool ShowHScroll
        {
            get { return m_ShowHScroll; }
            set
            {
                m_ShowHScroll = value;
                // True shows the horizontal scrollbar all the time and false never shows it; there
                // is no automatic mode.
                if (value)
                {
                    gridView1.HorzScrollVisibility = ScrollVisibility.Always;
                }
                else
                {
                    gridView1.HorzScrollVisibility = ScrollVisibility.Never;
                }
            }
        }

        /// <summary>
        /// 获取网格的状态值
        /// </summary>
        public GridState State
        {
            get { return this.gridView1.State; }
        }

        /// <summary>
        /// Width, column and horizontal offset changes all change which columns are laid out, so
        /// each one refreshes VisibleColumnCount and raises ScrollInfoPropertiesChanged.
        /// </summary>
        private void gridView1_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            OnScrollInfoPropertiesChanged(this, e);
        }

        private void gridView1_ColumnChanged(object sender, EventArgs e)
        {
            OnScrollInfoPropertiesChanged(this, e);
        }

        private void gridView1_LeftCoordChanged(object sender, EventArgs e)
        {
            OnScrollInfoPropertiesChanged(this, e);
        }

        private void gridView1_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {

            Rectangle r = e.Bounds;
            Rectangle sortBounds = Rectangle.Empty;
            // The finally puts the sort element's bounds back even if painting throws, so the
            // header element info keeps its layout.
            try
            {
                UpdateSortElements(e, false, ref sortBounds);
                e.Painter.DrawObject(e.Info);
            }
            finally
            {
                UpdateSortElements(e, true, ref sortBounds);
            }
            // The background and caption are then drawn over the whole header rectangle in
            // WhiteSmoke, aligned by the header appearance's text options.
            e.Appearance.FillRectangle(e.Cache, r);
            e.Appearance.ForeColor = Color.WhiteSmoke;
            if (e.Column != null)
            {
                e.Appearance.DrawString(e.Cache, e.Column.Caption, r);
            }

            if (DesignMode)
            {
                // At design time the inner elements, including the restored sort shape, are
                // painted on top.
                e.Info.InnerElements.DrawObjects(e.Info, e.Info.Cache, Point.Empty);
            }

            // Handled stops the grid's default header painting.
            e.Handled = true;
        }

        private void DrawCustomSortedShape(Graphics graphics, Rectangle sortBounds, ColumnSortOrder columnSortOrder)
        {
            // Nothing is drawn for an unsorted column or at design time.
            if (columnSortOrder == ColumnSortOrder.None || this.DesignMode)
            {
                return;
            }
            // Ascending uses the default down color with the up arrow, descending the up color
            // with the down arrow.
            Color shapeClr = PriceSources.DefaultColor.Down;
            string shapeStr = SortAsc;
            if (columnSortOrder == ColumnSortOrder.Descending)
            {
                shapeStr = SortDesc;
                shapeClr = PriceSources.DefaultColor.Up;
            }
            Point center = sortBounds.Location;
            // The text origin is the bounds' top-left corner moved left and up by half the width
            // and half the height.
            center.Offset(-sortBounds.Width / 2, -sortBounds.Height / 2);
            using (SolidBrush brush = new SolidBrush(shapeClr))
            {
                graphics.DrawString(shapeStr, PriceSources.RowHeadFont, brush, center);
            }
        }

        /// <summary>
        /// Current sort state: the column, the order, the rows it produced, the base rows to
        /// restore and the request time; null when nothing is sorted.
        /// </summary>
        private QuoteSortInfo m_SortInfo;
        /// <summary>
        /// 清除排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miClearSort_Click(object sender, EventArgs e)
        {
            // BaseRows goes back through GoodsRows, and m_SortInfo is cleared even when BaseRows
            // is the array shown (a one-page sort), so the next header click starts a fresh sort
            // and no page rebuild sorts again.
            gridView1.ClearSorting();
            if (m_SortInfo != null && m_SortInfo.BaseRows != null)
            {
                this.GoodsRows = m_SortInfo.BaseRows;
            }
            m_SortInfo = null;
        }

        public int GetRowHandle(int dataSourceIndex)
        {
            return gridView1.GetRowHandle(dataSourceIndex);
        }

        /// <summary>
        /// 重绘指定行
        /// </summary>
        /// <param name="rowHandle"></param>
        public void RefreshRow(int rowHandle)
        {
            this.gridView1.RefreshRow(rowHandle);
        }

        /// <summary>
        /// 选中下一个行
        /// </summary>
        public void MoveNext()
        {
            if (goodsRows == null || goodsRows.Length == 0)
                return;

            // Wraps within the current page: from the last bound goods, focus goes back to handle
            // 0 without changing the page.
            if (this.FocusedRowHandle + 1 < m_VisibleGoods.Count)
            {
                this.FocusedRowHandle = this.FocusedRowHandle + 1;
            }
            else
            {
                this.FocusedRowHandle=0;
            }
        }

        /// <summary>
        /// 翻下一页
        /// </summary>
        public void MoveNextPage()
        {
            if (goodsRows == null || goodsRows.Length == 0 )
                return;

            // Past the last page the TopRowIndex setter wraps to 0, and focus goes to the first
            // row of the new page.
            this.TopRowIndex = this.TopRowIndex + m_VisibleRowCount;
            this.FocusedRowHandle = 0;
        }

        /// <summary>
        /// 选中最后一行
        /// </summary>
        public void MoveLast()
        {
            if (goodsRows == null || goodsRows.Length == 0)
                return;

            // 最后行所要翻开的页
            int pos = 0;
            // Same last-page rule as the TopRowIndex setter: 25 rows at 10 per page give 20, and
            // 30 rows also give 20.
            if (goodsRows.Length % m_VisibleRowCount > 0)
            {
                pos = (goodsRows.Length / m_VisibleRowCount) * m_VisibleRowCount;

            }
            else
            {
                pos = ((goodsRows.Length / m_VisibleRowCount) - 1) * m_VisibleRowCount;
            }
            this.TopRowIndex = pos;
            // Focuses the last goods bound on that page: with 25 rows at 10 per page and every row
            // found, that is handle 4, which is row 25.
            this.FocusedRowHandle = m_VisibleGoods.Count - 1;
        }

        /// <summary>
        /// 选中上一行
        /// </summary>
        public void MovePrev()
        {
            if (goodsRows == null || goodsRows.Length == 0)
                return;

            if (this.FocusedRowHandle - 1 < 0)
            {
                // Wraps up to the last slot of a full page, VisibleRowCount - 1, on the same page.
                this.FocusedRowHandle = m_VisibleRowCount - 1;
            }
            else
            {
                this.FocusedRowHandle = this.FocusedRowHandle - 1;
            }
        }

        /// <summary>
        /// 翻上一页
        /// </summary>
        public void MovePrevPage()
        {
            if (goodsRows == null || goodsRows.Length == 0)
                return;

            // From the first page the negative value makes the setter jump to the start of the
            // last page.
            this.TopRowIndex = this.TopRowIndex - m_VisibleRowCount;
            this.FocusedRowHandle = 0;
        }

        /// <summary>
        /// 选中第一行
        /// </summary>
        public void MoveFirst()
        {
            if (goodsRows == null || goodsRows.Length == 0)
                return;

            this.TopRowIndex = 0;
            this.FocusedRowHandle = 0;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Once the control is created, the rows per page are measured from its size and the
            // page is rebuilt with that count.
            CalcVisibleRowCount();
            OnTopRowChanged();
        }

        private void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (this.Events[customDrawCell] != null)
            {
                // Subscribers get the view together with the grid's args; with none, the grid
                // draws cells itself.
                CustomDrawCellEventArgs args = new CustomDrawCellEventArgs(gridView1, e);
                ((EventHandler<CustomDrawCellEventArgs>)this.Events[customDrawCell])(this, args);
            }
        }

        private void gridView1_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            if (e.MenuType == GridMenuType.Column)
            {
                // Only the column header menu is trimmed: the sort, group, column chooser, best
                // fit and clear sorting entries are hidden, leaving sorting to header clicks and
                // the context menu. Each item's Tag is read as its GridStringId.
                foreach (DevExpress.Utils.Menu.DXMenuItem menuItem in ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items)
                {
                    GridStringId stringId = (GridStringId)menuItem.Tag;
                    switch (stringId)
                    {
                        case GridStringId.MenuColumnSortAscending:
                        case GridStringId.MenuColumnSortDescending:
                        case GridStringId.MenuColumnGroup:
                        case GridStringId.MenuColumnColumnCustomization:
                        case GridStringId.MenuColumnBestFit:
                        case GridStringId.MenuColumnClearSorting:
                            menuItem.Visible = false;
                            break;
                    }
                }
            }
        }

        private void gridControl1_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // PageDown and PageUp are marked handled so the grid does not move within the
                // bound page; paging through goodsRows goes through TopRowIndex.
                case Keys.Next:
                    e.Handled = true;
                    break;
                case Keys.Prior:
                    e.Handled = true;
                    break;
            }
        }

        private void gridView1_MouseWheel(object sender, MouseEventArgs e)
        {
            // Only plain wheel movement, with no mouse button held, pages or scrolls.
            if (e.Button == System.Windows.Forms.MouseButtons.None)
            {
                MouseListWheelMode model = ApplicationOptions.Default.MouseListWheelMode;
                switch (model)
                {
                    case MouseListWheelMode.OnePage:
                        if (goodsRows == null || goodsRows.Length == 0)
                            return;

                        int pos = this.VisibleRowCount;
                        // In OnePage mode, wheel-up (positive Delta) moves back one page and
                        // wheel-down moves forward one, with the setter's wrap-around, and focus
                        // goes to the first row.
                        if (e.Delta > 0)
                        {//向上翻页
                            pos = -this.VisibleRowCount;
                        }
                        this.TopRowIndex = this.TopRowIndex + pos;
                        this.FocusedRowHandle = 0;
                        break;
                    default:
                        if (goodsRows == null || goodsRows.Length == 0)
                            return;

                        // Otherwise the start moves by one row, so pages need not line up with
                        // multiples of VisibleRowCount; wheel-up at index 0 gives -1, which the
                        // setter turns into the start of the last page.
                        int val = 1;
                        if (e.Delta > 0)
                        {//向上滚动
                            val = -1;
                        }
                        this.TopRowIndex = this.TopRowIndex + val;
                        break;
                }
            }
        }

        private void gridControl1_Paint(object sender, PaintEventArgs e)
        {
            // Marks the bottom of the header with a red line: a 20-pixel header row and a vertical
            // scale of 1.25 give (20 - 2) * 1.25 = 22.5, truncated to 22.
            int y = gridView1.ColumnPanelRowHeight - 2;
            y = (int)(y * ApplicationParamater.ScaleUI.Y);
            e.Graphics.DrawLine(Pens.Red, this.gridControl1.Width, y, 0, y);
        }
    }
}
