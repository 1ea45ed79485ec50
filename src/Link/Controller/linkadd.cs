/*
 * Shows and saves one link record. An id loads the existing link and takes its sort. A post merges
 * the request into that record, updates or inserts it, then returns to the sort's list.
 */
using FangPage.Data;
using FangPage.MVC;
using FangPage.WMS;
using RallaTia.Model;

namespace RallaTia.Controller
{
    public class linkadd : AdminController
    {
        /// <summary>
        /// ID
        /// </summary>
        protected int id = FPRequest.GetInt("id");
        /// <summary>
        /// 链接信息实体
        /// </summary>
        protected LinkInfo linkinfo = new LinkInfo();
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
            if (id > 0)
            {
                linkinfo = DbHelper.ExecuteModel<LinkInfo>(id);
                // The stored link's sort replaces the query sortid, so sortinfo and the redirect
                // follow that link.
                sortid = linkinfo.sortid;
            }
            sortinfo = SortBll.GetSortInfo(sortid);
            if (ispost)
            {
                linkinfo = FPRequest.GetModel(linkinfo);
                // A new record keeps id 0 from LinkInfo, so it is inserted; a loaded one is
                // updated.
                if (linkinfo.id > 0)
                {
                    DbHelper.ExecuteUpdate(linkinfo);
                }
                else
                {
                    DbHelper.ExecuteInsert(linkinfo);
                }
                Response.Redirect("linkmanage.aspx?sortid=" + sortid);
            }
        }
    }
}
