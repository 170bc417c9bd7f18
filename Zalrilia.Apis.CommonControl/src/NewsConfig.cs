/*
 * Carries news settings that Nominal.Load fills from the News section; MemberCommentary starts as
 * empty text, so it is non-null when no QuoteView entry exists.
 */
namespace Zalrilia.Apis.CommonControl
{
    /// <summary>
    /// 资讯节点标称类
    /// </summary>
    public class NewsConfig
    {
        /// <summary>
        /// 会员公告配置节点
        /// </summary>
        private string m_MemberCommentary = "";

        public string MemberCommentary
        {
            get
            {
                return m_MemberCommentary;
            }
            set
            {
                m_MemberCommentary = value;
            }
        }
    }
}
