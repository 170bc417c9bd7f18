/*
 * Request object for historical tick quotes. ConverPack.ReqHisQuoteTikToRow sends ExchangeId,
 * GoodsCode and Type in that order, and does not read Sort.
 */
using System;

namespace Zalrilia.Apis.CommBiz
{
    public  class ReqHisQuoteTik
    {
        private string m_exchangeId;
        private string m_sort;
        private string m_goodsCode;

         private string m_type;

        public string ExchangeId
        {
            get { return m_exchangeId; }
            set { m_exchangeId = value; }
        }
        public string Sort
        {
            get { return m_sort; }
            set { m_sort = value; }
        }

        public string GoodsCode
        {
            get { return m_goodsCode; }
            set { m_goodsCode = value; }
        }
         
        /// <summary>
        /// A string passed unchanged into a field that the schema types as Datetime.
        /// </summary>
        public string Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public ReqHisQuoteTik()
        {
        }
    }
}
