<%@ Page language="c#" AutoEventWireup="false" Inherits="sitemessage.dns.adddomain" %>
<html>
<head><title>注册域名</title></head>
<body>
<form runat="server">
	域名：<asp:TextBox id="username" runat="server" />
	<asp:DropDownList id="yuzhui" runat="server">
		<asp:ListItem Value=".com">.com</asp:ListItem>
		<asp:ListItem Value=".net">.net</asp:ListItem>
		<asp:ListItem Value=".cn">.cn</asp:ListItem>
		<asp:ListItem Value=".com.cn">.com.cn</asp:ListItem>
	</asp:DropDownList><br>
	密码：<asp:TextBox id="password" TextMode="Password" runat="server" /><br>
	<asp:Button id="Button1" Text="注册" runat="server" />
	<asp:Label id="message" runat="server" /><br>
	<a href="dayrep.aspx">登录</a>
</form>
</body>
</html>
