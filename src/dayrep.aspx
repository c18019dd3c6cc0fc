<%@ Page language="c#" AutoEventWireup="false" Inherits="sitemessage.dns.dayrep" %>
<html>
<head><title>域名登录</title></head>
<body>
<form runat="server">
	域名：<asp:TextBox id="domainname" runat="server" />
	<asp:DropDownList id="yuzhui" runat="server">
		<asp:ListItem Value=".com">.com</asp:ListItem>
		<asp:ListItem Value=".net">.net</asp:ListItem>
		<asp:ListItem Value=".cn">.cn</asp:ListItem>
		<asp:ListItem Value=".com.cn">.com.cn</asp:ListItem>
	</asp:DropDownList><br>
	密码：<asp:TextBox id="password" TextMode="Password" runat="server" /><br>
	<asp:Button id="Button1" Text="登录" runat="server" />
	<asp:Label id="message" runat="server" /><br>
	<a href="adddomain.aspx">注册域名</a>
</form>
</body>
</html>
