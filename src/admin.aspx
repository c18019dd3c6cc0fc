<%@ Page language="c#" AutoEventWireup="false" Inherits="sitemessage.dns.admin" %>
<html>
<head><title>管理员登录</title></head>
<body>
<form runat="server">
	用户名：<asp:TextBox id="username" runat="server" /><br>
	密码：<asp:TextBox id="password" TextMode="Password" runat="server" /><br>
	<asp:Button id="Button1" Text="登录" runat="server" />
	<asp:Label id="message" runat="server" />
</form>
</body>
</html>
