/*
 * Fetches links whose sortid equals the given sort, unpaged and without child sorts, unlike the
 * admin list.
 */
using FangPage.Data;
using RallaTia.Model;
using System.Collections.Generic;

namespace RallaTia
{
    /// <summary>
    /// 友情链接业务逻辑
    /// </summary>
    public class LinkBll
    {
        /// <summary>
        /// 根据栏目Id获取链接记录
        /// </summary>
        public static List<LinkInfo> GetLinkList(int sortid)
        {
            return DbHelper.ExecuteList<LinkInfo>(DbHelper.MakeAndWhere("sortid", sortid));
        }
    }
}
