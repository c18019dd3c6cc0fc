/*
 * Drives the administrator's side end to end over HTTP. A test logs in through admin.aspx, then
 * posts showdns.aspx's add form, presses its grid's edit, update and delete buttons and moves its
 * pager. It reads the results back by scraping the last page read with Message and Ids. xUnit
 * builds a new instance per test, so each test gets a new Site and a Browser with its own session,
 * and Dispose stops that site.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

// The administrator's pages, each test on a site of its own, as the grid shows every domain.
public class AdminTests : IDisposable
{
	readonly Site site = new Site();
	readonly Browser browser;

	public AdminTests()
	{
		browser = new Browser(site);
	}

	public void Dispose()
	{
		site.Dispose();
	}

	void LogIn()
	{
		browser.Get("admin.aspx");
		// The GET before the post supplies the hidden fields that Post sends back; redirects
		// aren't followed, so success shows as the Location header.
		Assert.Equal("/showdns.aspx", browser.Post("admin.aspx", ("username", "admin"), ("password", "admin"), ("Button1", "登录")).Headers.Location.ToString());
		browser.Get("showdns.aspx");
	}

	void Add(string name)
	{
		browser.Post("showdns.aspx", ("username", name), ("yuzhui", ".com"), ("password", "pw"), ("Submit1", "添加"));
	}

	string Message()
	{
		return Regex.Match(browser.Page, "<span id=\"Message\"[^>]*>(.*?)</span>").Groups[1].Value;
	}

	string[] Ids()
	{
		// Only cells holding nothing but digits match, which on the grid are the record ids:
		// "<td>1</td>" counts, "<td>added.com</td>" does not.
		var cells = Regex.Matches(browser.Page, "<td>(\\d+)</td>");
		var ids = new string[cells.Count];
		for (int i = 0; i < ids.Length; i++)
			ids[i] = cells[i].Groups[1].Value;
		return ids;
	}

	[Fact]
	public void AdministratorLogsInWithTheRightPasswordOnly()
	{
		Assert.Equal("/admin.aspx", browser.Get("showdns.aspx").Headers.Location.ToString());
		browser.Get("admin.aspx");
		Assert.Equal(HttpStatusCode.OK, browser.Post("admin.aspx", ("username", "admin"), ("password", "wrong"), ("Button1", "登录")).StatusCode);
		Assert.Contains("用户名或密码错误", browser.Page);
		Assert.Equal("/admin.aspx", browser.Get("showdns.aspx").Headers.Location.ToString());
		LogIn();
		Assert.Contains("MyDataGrid", browser.Page);
	}

	[Fact]
	public void AddFormRefusesEmptyFieldAndAddsDomain()
	{
		LogIn();
		browser.Post("showdns.aspx", ("username", ""), ("yuzhui", ".com"), ("password", "pw"), ("Submit1", "添加"));
		Assert.Contains("不能为空", Message());
		Add("added");
		Assert.Contains("已添加记录", Message());
		Assert.Contains("<td>added.com</td><td>added</td><td>pw</td>", browser.Page);
	}

	[Fact]
	public void EditThenUpdateChangesAllThreeFields()
	{
		LogIn();
		Add("before");
		browser.Click("showdns.aspx", "MyDataGrid", "编辑");
		browser.Click("showdns.aspx", "MyDataGrid", "更新", ("MyDataGrid$ctl02$ctl02", "after.net"), ("MyDataGrid$ctl02$ctl03", "afteruser"), ("MyDataGrid$ctl02$ctl04", "afterpw"));
		Assert.Contains("已更新记录", Message());
		Assert.Contains("<td>1</td><td>after.net</td><td>afteruser</td><td>afterpw</td>", browser.Page);
	}

	[Fact]
	public void DeleteRemovesDomain()
	{
		LogIn();
		Add("kept");
		Add("deleted");
		// ctl02 is the first data row and ctl03 the second, so this deletes "deleted" (id 2) and
		// leaves id 1.
		browser.Click("showdns.aspx", "MyDataGrid$ctl03", "删除");
		Assert.Contains("已删除记录", Message());
		Assert.Equal(new[] { "1" }, Ids());
		Assert.DoesNotContain("deleted.com", browser.Page);
	}

	[Fact]
	public void PagerButtonsAndGridPagerMoveThePage()
	{
		LogIn();
		// 21 rows at 10 to a page give pages of 10, 10 and 1, hence first id 11 after Next and
		// only id 21 after Last.
		for (int i = 1; i <= 21; i++)
			Add("page" + i);
		Assert.Equal(10, Ids().Length);
		browser.Post("showdns.aspx", ("__EVENTTARGET", "btnNext"));
		Assert.Equal("11", Ids()[0]);
		browser.Post("showdns.aspx", ("__EVENTTARGET", "btnLast"));
		Assert.Equal(new[] { "21" }, Ids());
		browser.Post("showdns.aspx", ("__EVENTTARGET", "btnFirst"));
		Assert.Equal("1", Ids()[0]);

		browser.Post("showdns.aspx", ("__EVENTTARGET", "chk1"), ("chk1", "on"));
		string next = Regex.Match(browser.Page, "__doPostBack\\(&#39;(MyDataGrid[^&]*)&#39;,&#39;&#39;\\)\">&gt;").Groups[1].Value;
		// chk1 goes with the post again so the box stays checked on this postback.
		browser.Post("showdns.aspx", ("__EVENTTARGET", next), ("chk1", "on"));
		Assert.Equal("11", Ids()[0]);
	}
}
