/*
 * Carries event data that pairs a goods item with a trade detail type, both set once by the
 * constructor.
 */
using System;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.CommonControl
{
    public class TradeDetailEventArgs : EventArgs
    {
        private QuoteGoods m_Goods;
        private TradeDetailType m_Type;

        public QuoteGoods Goods
        {
            get { return m_Goods; }
        }

        public TradeDetailType Type
        {
            get { return m_Type; }
        }

        public TradeDetailEventArgs(QuoteGoods goods, TradeDetailType type)
        {
            m_Goods = goods;
            m_Type = type;
        }
    }
}
