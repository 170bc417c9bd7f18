/*
 * Untyped holder for an object payload, an integer size and the sending object. All three are
 * settable and start null or zero, and nothing ties Datesize to Hisdate.
 */
namespace Zalrilia.Apis.CommBiz
{
    public  class HisReturnDate
    {
        private object m_hisdate;
        private int m_datesize;
        private object m_sender;

         public object Hisdate
        {
            get { return m_hisdate; }
            set { m_hisdate = value; }
        }
        public int Datesize
        {
            get { return m_datesize; }
            set { m_datesize = value; }
        }

        public object Sender
        {
            get { return m_sender; }
            set { m_sender = value; }
        }

        public HisReturnDate()
        {
 
        }
    }
}
