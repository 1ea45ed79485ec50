/*
 * Drives the link pages end to end: the static constructor seeds a fresh SQLite sort tree and
 * starts the host in-process, then each test posts forms over HTTP and checks either the names the
 * page returns or LinkBll directly. Tests use separate sorts, so links added by one test stay out
 * of the others' lists.
 */
using FangPage.Data;
using FangPage.WMS.Model;
using RallaTia;
using System.Reflection;
using System.Text.Json.Nodes;
using Xunit;

namespace Link.Tests;

public class LinkTests
{
    const string url = "http://127.0.0.1:5087/";
    static readonly HttpClient client = new();

    // Sorts 1 > 2 > 3 and 4 to 8, and the host on the tests' port.
    static LinkTests()
    {
        // This must run before any other DbHelper call, because the stub caches its connection on
        // first use.
        DbHelper.dbpath = Path.GetTempFileName();
        foreach (int parentid in new[] { 0, 1, 2, 0, 0, 0, 0, 0 })
        {
            DbHelper.ExecuteInsert(new SortInfo { parentid = parentid });
        }
        // The host loops forever, so it runs on a pool thread and gets the tests' URL instead of
        // its default port.
        Task.Run(() => Assembly.Load("Host").EntryPoint.Invoke(null, [new[] { url }]));
        // The root path maps to no controller, so the host answers 500, but that still completes
        // the GetAsync, which ends the wait.
        SpinWait.SpinUntil(() => client.GetAsync(url).ContinueWith(t => t.IsCompletedSuccessfully).Result, 10000);
    }

    // The names in the list that a request ends on.
    static string[] Send(string path, string form = null)
    {
        var response = form == null ? client.GetAsync(url + path) : client.PostAsync(url + path, new StringContent(form));
        return JsonNode.Parse(response.Result.Content.ReadAsStream())["linklist"].AsArray().Select(l => (string)l["name"]).ToArray();
    }

    static string[] Add(int sortid, string name) => Send("linkadd.aspx?sortid=" + sortid, "name=" + name);

    [Fact]
    public void GetLinkListGivesOnlyThatSortsLinks()
    {
        Add(7, "a");
        Add(8, "b");
        Assert.Equal("a", Assert.Single(LinkBll.GetLinkList(7)).name);
    }

    [Fact]
    public void AddGoesToItsSortsListAndTheSortsAbove()
    {
        Add(1, "x");
        // Sort 3's own page lists only "y", while sort 1's page lists "x" and "y" because sort 3
        // sits below it.
        Assert.Equal(["y"], Add(3, "y"));
        Assert.Equal(["x", "y"], Send("linkmanage.aspx?sortid=1"));
    }

    [Fact]
    public void EditRenamesTheLinkAndKeepsTheRest()
    {
        Send("linkadd.aspx?sortid=4", "name=x&url=u&target=t");
        Send("linkadd.aspx?id=" + LinkBll.GetLinkList(4)[0].id, "name=y");
        var link = Assert.Single(LinkBll.GetLinkList(4));
        Assert.Equal(("y", "u", "t"), (link.name, link.url, link.target));
    }

    [Fact]
    public void PagedListShowsOnlyThatPage()
    {
        Add(5, "x");
        Add(5, "y");
        // With pagesize 1, pageindex 2 skips one row, which leaves the second link.
        Assert.Equal(["y"], Send("linkmanage.aspx?pagesize=1&pageindex=2&sortid=5"));
    }

    [Fact]
    public void DeleteRemovesOnlyTheCheckedLinks()
    {
        Add(6, "x");
        Add(6, "y");
        Add(6, "z");
        // An empty chkid deletes nothing, so all three links remain.
        Assert.Equal(["x", "y", "z"], Send("linkmanage.aspx?sortid=6", "action=delete&chkid="));
        var ids = LinkBll.GetLinkList(6);
        Assert.Equal(["y"], Send("linkmanage.aspx?sortid=6", "action=delete&chkid=" + ids[0].id + "," + ids[2].id));
    }
}
