/*
 * Holds one link row, with a sort, name, target and url beside its key. The ModelPrefix and key
 * attributes tie it to the data layer the controllers use.
 */
using FangPage.Data;

namespace RallaTia.Model
{
    /// <summary>
    /// 友情链接类(table:Link)
    /// </summary>
    [ModelPrefix("Link")]
    public class LinkInfo
    {
        public LinkInfo()
        { }
        #region Property
        /// <summary>
        /// id starts at 0 and is marked as identity, so an unsaved link has id 0, which linkadd
        /// treats as new and inserts.
        /// </summary>
        private int m_id = 0;
        /// <summary>
        /// 标识ID
        /// </summary>
        [Identity(true), PrimaryKey(true)]
        public int id
        {
            set { m_id = value; }
            get { return m_id; }
        }
        private int m_sortid = 0;
        /// <summary>
        /// 栏目Id
        /// </summary>
        public int sortid
        {
            set { m_sortid = value; }
            get { return m_sortid; }
        }
        /// <summary>
        /// Text fields start empty rather than null.
        /// </summary>
        private string m_name = string.Empty;
        /// <summary>
        /// 链接名称
        /// </summary>
        public string name
        {
            set { m_name = value; }
            get { return m_name; }
        }
        /// <summary>
        /// target is a free string; nothing here limits its values.
        /// </summary>
        private string m_target = string.Empty;
        /// <summary>
        /// 目标类型
        /// </summary>
        public string target
        {
            set { m_target = value; }
            get { return m_target; }
        }
        private string m_url = string.Empty;
        /// <summary>
        /// 链接地址
        /// </summary>
        public string url
        {
            set { m_url = value; }
            get { return m_url; }
        }
        #endregion
    }
}
