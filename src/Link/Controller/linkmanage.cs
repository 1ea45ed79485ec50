/*
 * Lists the links of a sort and its child sorts page by page. On a post it deletes the checked
 * links, then redirects back to the same sort's list.
 */
using FangPage.Data;
using FangPage.MVC;
using FangPage.WMS;
using System.Collections.Generic;
using RallaTia.Model;

namespace RallaTia.Controller
{
    public class linkmanage : AdminController
    {
        /// <summary>
        /// 链接列表
        /// </summary>
        protected List<LinkInfo> linklist = new List<LinkInfo>();
        /// <summary>
        /// 分页信息
        /// </summary>
        protected Pager pager = FPRequest.GetModel<Pager>();
        /// <summary>
        /// 栏目ID
        /// </summary>
        protected int sortid = FPRequest.GetInt("sortid");
        /// <summary>
        /// 栏目信息实体
        /// </summary>
        protected FangPage.WMS.Model.SortInfo sortinfo = new FangPage.WMS.Model.SortInfo();

        protected override void View()
        {
            if (ispost)
            {
                // Posts with any other action change nothing but still redirect.
                if (action == "delete")
                {
                    // The checked ids arrive as one chkid string and are passed unparsed to the
                    // delete.
                    string chkid = FPRequest.GetString("chkid");
                    DbHelper.ExecuteDelete<LinkInfo>(chkid);
                }
                Response.Redirect("linkmanage.aspx?sortid=" + sortid);
            }
            sortinfo = SortBll.GetSortInfo(sortid);
            string sorts = SortBll.GetChildSorts(sortinfo);
            // The pager taken from the request decides which page of the filtered rows is
            // returned.
            linklist = DbHelper.ExecuteList<LinkInfo>(pager, DbHelper.MakeAndWhere("sortid", WhereType.In, sorts));
        }
    }
}
