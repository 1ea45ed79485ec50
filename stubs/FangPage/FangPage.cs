// Stands in for FangPage.Data, FangPage.MVC and FangPage.WMS.
using FangPage.Data;
using FangPage.MVC;
using FangPage.WMS.Model;
using SQLite;
using System.Collections.Specialized;
using System.Net;

namespace FangPage.Data
{
    public class ModelPrefixAttribute(string name) : TableAttribute(name);

    public class IdentityAttribute(bool identity) : Attribute;

    public class PrimaryKeyAttribute(bool primarykey) : Attribute;

    public class Pager
    {
        public int pageindex { get; set; } = 1;
        public int pagesize { get; set; } = 20;
    }

    public enum WhereType
    {
        In
    }

    public record SqlParam(string sql);

    public class DbHelper
    {
        public static string dbpath = "fangpage.db";

        public static SqlParam MakeAndWhere(string field, int value) => new(" and " + field + "=" + value);

        public static SqlParam MakeAndWhere(string field, WhereType wheretype, string values) => new(" and " + field + " in (" + string.Join(",", values.Split(',').Select(int.Parse)) + ")");

        public static T ExecuteModel<T>(int id) where T : class, new() => Open<T>().Find<T>(id) ?? new T();

        public static List<T> ExecuteList<T>(params SqlParam[] sqlparams) where T : new() => ExecuteList<T>(new Pager { pagesize = -1 }, sqlparams);

        public static List<T> ExecuteList<T>(Pager pager, params SqlParam[] sqlparams) where T : new()
        {
            string sql = " where 1" + string.Concat(sqlparams.Select(p => p.sql)) + " limit " + pager.pagesize + " offset " + (pager.pageindex - 1) * pager.pagesize;
            return Open<T>().Query<T>("select * from " + db.GetMapping<T>().TableName + sql);
        }

        public static void ExecuteInsert<T>(T model) => Open<T>().Insert(model);

        public static void ExecuteUpdate<T>(T model) => Open<T>().Update(model);

        public static void ExecuteDelete<T>(string ids) => ids.Split(',').Sum(Open<T>().Delete<T>);

        private static SQLiteConnection db;

        private static SQLiteConnection Open<T>()
        {
            db ??= new SQLiteConnection(dbpath);
            db.CreateTable(typeof(T), CreateFlags.ImplicitPK | CreateFlags.AutoIncPK);
            return db;
        }
    }
}

namespace FangPage.MVC
{
    public class FPRequest
    {
        public static NameValueCollection values;

        public static string GetString(string key) => values[key] ?? "";

        public static int GetInt(string key) => int.TryParse(values[key], out int value) ? value : 0;

        public static T GetModel<T>() where T : new() => GetModel(new T());

        public static T GetModel<T>(T model)
        {
            foreach (var property in typeof(T).GetProperties().Where(p => values[p.Name] != null))
            {
                property.SetValue(model, Convert.ChangeType(values[property.Name], property.PropertyType));
            }
            return model;
        }
    }

    public abstract class FPController
    {
        protected bool ispost;
        protected string action = FPRequest.GetString("action");
        protected HttpListenerResponse Response { get; set; }

        protected abstract void View();

        public void ProcessRequest(HttpListenerContext context)
        {
            ispost = context.Request.HttpMethod == "POST";
            Response = context.Response;
            View();
        }
    }
}

namespace FangPage.WMS.Model
{
    public class SortInfo
    {
        public int id { get; set; }
        public int parentid { get; set; }
    }
}

namespace FangPage.WMS
{
    public abstract class AdminController : FPController;

    public class SortBll
    {
        public static SortInfo GetSortInfo(int sortid) => DbHelper.ExecuteModel<SortInfo>(sortid);

        public static string GetChildSorts(SortInfo sortinfo) => string.Join(",", DbHelper.ExecuteList<SortInfo>(DbHelper.MakeAndWhere("parentid", sortinfo.id)).Select(GetChildSorts).Prepend(sortinfo.id.ToString()));
    }
}
