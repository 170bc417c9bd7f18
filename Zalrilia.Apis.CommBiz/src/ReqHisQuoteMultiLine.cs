/*
 * Request object for multi-line historical quotes. ConverPack.ReqHisQuoteMultiLineToRow copies
 * ExchangeId, GoodsCode, Type, DataLen, StartTime and EndTime into a six-field row, in that order.
 */
using System;

namespace Zalrilia.Apis.CommBiz
{
    public  class ReqHisQuoteMultiLine
    {
        private string m_exchangeId;
         private string m_sort;
        private string m_goodsCode;
        private string m_Type;

        private string m_dataLen;
        private string m_startTime;
        private string m_endTime;
       
        public string ExchangeId
        {
            get { return m_exchangeId; }
            set { m_exchangeId = value; }
        }
       
        /// <summary>
        /// Stored, but ConverPack does not read it, so it never reaches the row.
        /// </summary>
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
       
        public string Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        /// <summary>
        /// DataLen, StartTime and EndTime are strings here even though their schema fields are
        /// typed Int; the text is passed through unchanged.
        /// </summary>
        public string DataLen
        {
            get { return m_dataLen; }
            set { m_dataLen = value; }
        }
          
        public string StartTime
        {
            get { return m_startTime; }
            set { m_startTime = value; }
        }

        public string EndTime
        {
            get { return m_endTime; }
            set { m_endTime = value; }
        }


        public ReqHisQuoteMultiLine()
        {
 
        }

    }
}
