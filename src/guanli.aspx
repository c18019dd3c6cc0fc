<%@ Page language="c#" AutoEventWireup="false" Inherits="sitemessage.dns.guanli" %>
<%@ Register TagPrefix="uc1" TagName="menu" Src="menu.ascx" %>
<html>
<head><title>域名管理</title></head>
<body>
<uc1:menu runat="server" />
</body>
</html>
