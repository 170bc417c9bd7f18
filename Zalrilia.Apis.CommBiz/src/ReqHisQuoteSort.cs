/*
 * Request object shared by ConverPack's goods-code and goods-group sorting conversions, which put
 * different properties in the second slot. The goods-code form reads ExchangeId, GoodsCode,
 * SortType and Column1 through Column3. The group forms read Sort instead of GoodsCode, and the
 * multi-column form adds Column4 through Column10. Properties left unset stay null and become
 * empty strings when a row is built.
 */
namespace Zalrilia.Apis.CommBiz
{
    public  class ReqHisQuoteSort
    {
        private string m_exchangeId;
        private string m_sort;
        private string m_goodsCode;
        private string m_sorttype;
        private string m_column1;
        private string m_column2;
        private string m_column3;
        private string m_column4;
        private string m_column5;
        private string m_column6;
        private string m_column7;
        private string m_column8;
        private string m_column9;
        private string m_column10;

         public string ExchangeId
        {
            get { return m_exchangeId; }
            set { m_exchangeId = value; }
        }
        /// <summary>
        /// The group conversions place this in the schema's GoodsGroupId field.
        /// </summary>
        public string Sort
        {
            get { return m_sort; }
            set { m_sort = value; }
        }

        /// <summary>
        /// Read only by the goods-code conversion; the group conversions ignore it.
        /// </summary>
        public string GoodsCode
        {
            get { return m_goodsCode; }
            set { m_goodsCode = value; }
        }
        /// <summary>
        /// Sent under the schema field named Type.
        /// </summary>
        public string SortType
        {
            get { return m_sorttype; }
            set { m_sorttype = value; }
        }

        public string Column1
        {
            get { return m_column1; }
            set { m_column1 = value; }
        }
        public string Column2
        {
            get { return m_column2; }
            set { m_column2 = value; }
        }
        public string Column3
        {
            get { return m_column3; }
            set { m_column3 = value; }
        }
        /// <summary>
        /// Column4 through Column10 are read only by the multi-column group conversion.
        /// </summary>
        public string Column4
        {
            get { return m_column4; }
            set { m_column4 = value; }
        }
        public string Column5
        {
            get { return m_column5; }
            set { m_column5 = value; }
        }
        public string Column6
        {
            get { return m_column6; }
            set { m_column6 = value; }
        }
        public string Column7
        {
            get { return m_column7; }
            set { m_column7 = value; }
        }
        public string Column8
        {
            get { return m_column8; }
            set { m_column8 = value; }
        }
        public string Column9
        {
            get { return m_column9; }
            set { m_column9 = value; }
        }
        public string Column10
        {
            get { return m_column10; }
            set { m_column10 = value; }
        }
        public ReqHisQuoteSort()
        {
 
        }
    }
}
