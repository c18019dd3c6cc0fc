/*
 * Exercises the domain owner's pages over HTTP against one Site that IClassFixture shares among
 * all tests here, so each test registers its own domain name and works on that domain's rows.
 * Owner registers a domain on adddomain.aspx and logs in through dayrep.aspx, returning a Browser
 * whose session cookie keeps that login. The tests then add, edit and delete MX records on
 * addmx.aspx and dnsresolve.aspx, host IP rows put in with Site.Sql, and forwardings on
 * addurl.aspx and urlforwarding.aspx.
 */
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

// The domain owner's pages: register, log in, MX records, host IP records, URL forwarding.
public class OwnerTests : IClassFixture<Site>
{
	readonly Site site;

	public OwnerTests(Site site)
	{
		this.site = site;
	}

	static string Message(Browser browser)
	{
		return Regex.Match(browser.Page, "<span id=\"message\">(.*?)</span>").Groups[1].Value;
	}

	HttpResponseMessage LogIn(Browser browser, string name, string password)
	{
		// The GET loads the form whose hidden fields Post sends back.
		browser.Get("dayrep.aspx");
		// The .cn suffix goes in yuzhui, apart from the name, as on the registration form.
		return browser.Post("dayrep.aspx", ("domainname", name), ("yuzhui", ".cn"), ("password", password), ("Button1", "登录"));
	}

	// Registers name.cn on adddomain.aspx and logs in as its owner.
	Browser Owner(string name)
	{
		var browser = new Browser(site);
		browser.Get("adddomain.aspx");
		browser.Post("adddomain.aspx", ("username", name), ("yuzhui", ".cn"), ("password", "secret"), ("Button1", "注册"));
		Assert.Equal("添加数据成功！", Message(browser));
		Assert.Equal("/guanli.aspx", LogIn(browser, name, "secret").Headers.Location.ToString());
		return browser;
	}

	[Fact]
	public void RegisteredDomainLogsInToTheManagementPage()
	{
		var browser = Owner("owner");
		Assert.Equal(HttpStatusCode.OK, browser.Get("guanli.aspx").StatusCode);
		Assert.Contains("href=\"dnsresolve.aspx\"", browser.Page);
	}

	[Fact]
	public void WrongPasswordAndUnknownDomainAreRefused()
	{
		// refused.cn exists, so the wrong password is tried against a real domain. A fresh Browser
		// keeps these checks free of that owner's session, and the last check shows neither failed
		// login left a session behind.
		Owner("refused");
		var browser = new Browser(site);
		Assert.Equal(HttpStatusCode.OK, LogIn(browser, "refused", "wrongpass").StatusCode);
		Assert.Contains("密码错误", Message(browser));
		Assert.Equal(HttpStatusCode.OK, LogIn(browser, "nosuchdomain", "secret").StatusCode);
		Assert.Contains("无此用户", Message(browser));
		Assert.Equal("/dayrep.aspx", browser.Get("dnsresolve.aspx").Headers.Location.ToString());
	}

	[Fact]
	public void VisitorWhoIsNotLoggedInIsSentToLogIn()
	{
		var browser = new Browser(site);
		foreach (string page in new[] { "addmx.aspx", "dnsresolve.aspx", "addurl.aspx", "urlforwarding.aspx" })
			Assert.Equal("/dayrep.aspx", browser.Get(page).Headers.Location.ToString());
	}

	[Fact]
	public void OwnerAddsEditsAndDeletesMxRecord()
	{
		var browser = Owner("mxowner");
		browser.Get("addmx.aspx");
		// With jibie empty the page answers 200 without the redirect, and the single mx1 match
		// later shows only the second post stored a record.
		Assert.Equal(HttpStatusCode.OK, browser.Post("addmx.aspx", ("hostname", "mail"), ("jibie", ""), ("mailhost", "mx1.mxowner.cn"), ("Button1", "添加")).StatusCode);
		var added = browser.Post("addmx.aspx", ("hostname", "mail"), ("jibie", "10"), ("mailhost", "mx1.mxowner.cn"), ("Button1", "添加"));
		Assert.Equal("/dnsresolve.aspx", added.Headers.Location.ToString());
		browser.Get("dnsresolve.aspx");
		Assert.Single(Regex.Matches(browser.Page, "mx1.mxowner.cn"));

		browser.Click("dnsresolve.aspx", "MxList", "编辑");
		// Cancel throws away the changed mail host and leaves edit mode, so neither the new value
		// nor the edit box appears.
		browser.Click("dnsresolve.aspx", "MxList", "取消", ("MxList$ctl00$mailhost", "cancelled.mxowner.cn"));
		Assert.DoesNotContain("cancelled", browser.Page);
		Assert.DoesNotContain("MxList$ctl00$mailhost", browser.Page);

		browser.Click("dnsresolve.aspx", "MxList", "编辑");
		Assert.Contains("value=\"10\" name=\"MxList$ctl00$jibie\"", browser.Page);
		// ctl00 is the list's first item; the regex in the next assert lets any whitespace
		// separate the three columns.
		browser.Click("dnsresolve.aspx", "MxList", "更新", ("MxList$ctl00$hostname", "mail2"), ("MxList$ctl00$jibie", "20"), ("MxList$ctl00$mailhost", "mx2.mxowner.cn"));
		Assert.Matches("mail2\\s+20\\s+mx2.mxowner.cn", browser.Page);
		Assert.DoesNotContain("MxList$ctl00$mailhost", browser.Page);

		browser.Click("dnsresolve.aspx", "MxList", "删除");
		Assert.DoesNotContain("mxowner.cn", browser.Page);
	}

	[Fact]
	public void OwnerEditsAndDeletesHostIpRecordsOfOwnDomainOnly()
	{
		var browser = Owner("ipowner");
		// One row belongs to ipowner.cn and one to another domain, so the page's filter on the
		// owner's domain can be seen.
		site.Sql("insert into [hostip]([hostname],[ipadd],[domain]) values('www','192.0.2.1','ipowner.cn'),('ftp','192.0.2.2','someoneelse.cn')");
		browser.Get("dnsresolve.aspx");
		Assert.Contains("192.0.2.1", browser.Page);
		Assert.DoesNotContain("192.0.2.2", browser.Page);

		browser.Click("dnsresolve.aspx", "ipaddList", "编辑");
		browser.Click("dnsresolve.aspx", "ipaddList", "更新", ("ipaddList$ctl00$hostname1", "web"), ("ipaddList$ctl00$ipadd", "192.0.2.9"));
		Assert.Matches("web\\s+192.0.2.9", browser.Page);

		browser.Click("dnsresolve.aspx", "ipaddList", "删除");
		Assert.DoesNotContain("192.0.2.9", browser.Page);
		// No ipaddList$ctl00 control means the list has no item left.
		Assert.DoesNotContain("ipaddList$ctl00", browser.Page);
	}

	[Fact]
	public void OwnerAddsChangesAndDeletesUrlForwarding()
	{
		var browser = Owner("urlowner");
		browser.Get("addurl.aspx");
		var added = browser.Post("addurl.aspx", ("hostname", "go"), ("zadd", "http://a.urlowner.cn/"), ("isy", "True"), ("Button1", "添加"));
		Assert.Equal("/urlforwarding.aspx", added.Headers.Location.ToString());
		browser.Get("urlforwarding.aspx");
		Assert.Matches("go\\s+http://a.urlowner.cn/\\s+True", browser.Page);

		browser.Click("urlforwarding.aspx", "MyDataList", "编辑");
		// Editing shows the stored True as the checked choice.
		Assert.Contains("value=\"True\" checked=\"checked\"", browser.Page);
		browser.Click("urlforwarding.aspx", "MyDataList", "更新", ("MyDataList$ctl00$hostname", "go"), ("MyDataList$ctl00$zadd", "http://b.urlowner.cn/"), ("MyDataList$ctl00$isy", "False"));
		Assert.Matches("go\\s+http://b.urlowner.cn/\\s+False", browser.Page);

		browser.Click("urlforwarding.aspx", "MyDataList", "删除");
		Assert.DoesNotContain("urlowner.cn", browser.Page);
	}
}
