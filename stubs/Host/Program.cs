// Stands in for the FangPage WMS host: serves the Link app's pages.
using FangPage.MVC;
using System.Net;
using System.Reflection;
using System.Text.Json;
using System.Web;

var listener = new HttpListener();
listener.Prefixes.Add(args.FirstOrDefault("http://127.0.0.1:8080/"));
listener.Start();
while (true)
{
    var context = listener.GetContext();
    try
    {
        FPRequest.values = HttpUtility.ParseQueryString(context.Request.Url.Query + "&" + new StreamReader(context.Request.InputStream).ReadToEnd());
        var type = typeof(RallaTia.LinkBll).Assembly.GetType("RallaTia.Controller." + Path.GetFileNameWithoutExtension(context.Request.Url.AbsolutePath));
        var page = (FPController)Activator.CreateInstance(type);
        page.ProcessRequest(context);
        if (context.Response.RedirectLocation == null)
        {
            var fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance).ToDictionary(f => f.Name, f => f.GetValue(page));
            context.Response.OutputStream.Write(JsonSerializer.SerializeToUtf8Bytes(fields));
        }
    }
    catch
    {
        context.Response.StatusCode = 500;
    }
    context.Response.Close();
}
