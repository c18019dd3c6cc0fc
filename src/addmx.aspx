<%@ Page language="c#" AutoEventWireup="false" Inherits="sitemessage.dns.addmx" %>
<%@ Register TagPrefix="uc1" TagName="menu" Src="menu.ascx" %>
<html>
<head><title>添加MX记录</title></head>
<body>
<uc1:menu runat="server" />
<form runat="server">
	主机名：<asp:TextBox id="hostname" runat="server" /><br>
	优先级：<asp:TextBox id="jibie" runat="server" /><br>
	邮件服务器：<asp:TextBox id="mailhost" runat="server" /><br>
	<asp:Button id="Button1" Text="添加" runat="server" />
	<asp:Label id="Message" runat="server" />
</form>
</body>
</html>
