using System;

namespace Zalrilia.Apis.CommonControl
{
    /// <summary>
    /// 切分栏排序参数
    /// </summary>
    public class SortBoardFilterEventArgs : EventArgs
    {
        /// <summary>
        /// 筛选参数
        /// </summary>
        public string RowFilter;

        /// <summary>
        /// 页面标题
        /// </summary>
        public string Caption = "";

        /// <summary>
        /// 切分栏排序参数
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="caption"></param>
        public SortBoardFilterEventArgs(string filter, string caption)
        {
            // Stored as given; a null filter or caption is passed on unchanged, so handlers must
            // allow for null.
            this.RowFilter = filter;
            this.Caption = caption;
        }
    }
}
