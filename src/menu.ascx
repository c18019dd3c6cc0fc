<%@ Control language="c#" AutoEventWireup="false" Inherits="sitemessage.dns.menu" %>
<a href="guanli.aspx">管理首页</a> |
<a href="dnsresolve.aspx">域名解析</a> |
<a href="addmx.aspx">添加MX记录</a> |
<a href="urlforwarding.aspx">URL转发</a> |
<a href="addurl.aspx">添加URL转发</a>
<hr>
