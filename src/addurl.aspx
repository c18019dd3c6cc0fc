<%@ Page language="c#" AutoEventWireup="false" Inherits="sitemessage.dns.addurl" %>
<%@ Register TagPrefix="uc1" TagName="menu" Src="menu.ascx" %>
<html>
<head><title>添加URL转发</title></head>
<body>
<uc1:menu runat="server" />
<form runat="server">
	主机名：<asp:TextBox id="hostname" runat="server" /><br>
	转发地址：<asp:TextBox id="zadd" runat="server" /><br>
	<asp:RadioButtonList id="isy" RepeatDirection="Horizontal" runat="server">
		<asp:ListItem Value="True">隐藏转发</asp:ListItem>
		<asp:ListItem Value="False" Selected="True">直接转发</asp:ListItem>
	</asp:RadioButtonList>
	<asp:Button id="Button1" Text="添加" runat="server" />
	<asp:Label id="Message" runat="server" />
</form>
</body>
</html>
