<%@ Page language="c#" AutoEventWireup="false" Inherits="sitemessage.dns.dnsresolve" %>
<%@ Register TagPrefix="uc1" TagName="menu" Src="menu.ascx" %>
<html>
<head><title>域名解析</title></head>
<body>
<uc1:menu runat="server" />
<form runat="server">
	<b>MX记录</b>
	<asp:DataList id="MxList" runat="server" OnEditCommand="MxList_EditCommand" OnCancelCommand="MxList_CancelCommand" OnUpdateCommand="MxList_UpdateCommand" OnDeleteCommand="MxList_DeleteCommand">
		<ItemTemplate>
			<%# DataBinder.Eval(Container.DataItem, "hostname") %>
			<%# DataBinder.Eval(Container.DataItem, "jibie") %>
			<%# DataBinder.Eval(Container.DataItem, "mailhost") %>
			<input type="hidden" id="strid" runat="server" value='<%# DataBinder.Eval(Container.DataItem, "id") %>'>
			<asp:Button CommandName="edit" Text="编辑" runat="server" />
			<asp:Button CommandName="delete" Text="删除" runat="server" />
		</ItemTemplate>
		<EditItemTemplate>
			<asp:TextBox id="hostname" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "hostname") %>' />
			<asp:TextBox id="jibie" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "jibie") %>' />
			<asp:TextBox id="mailhost" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "mailhost") %>' />
			<input type="hidden" id="strid" runat="server" value='<%# DataBinder.Eval(Container.DataItem, "id") %>'>
			<asp:Button CommandName="update" Text="更新" runat="server" />
			<asp:Button CommandName="cancel" Text="取消" runat="server" />
		</EditItemTemplate>
	</asp:DataList>
	<b>主机IP记录</b>
	<asp:DataList id="ipaddList" runat="server" OnEditCommand="ipaddList_EditCommand" OnCancelCommand="ipaddList_CancelCommand" OnUpdateCommand="ipaddList_UpdateCommand" OnDeleteCommand="ipaddList_DeleteCommand">
		<ItemTemplate>
			<%# DataBinder.Eval(Container.DataItem, "hostname") %>
			<%# DataBinder.Eval(Container.DataItem, "ipadd") %>
			<input type="hidden" id="strid1" runat="server" value='<%# DataBinder.Eval(Container.DataItem, "id") %>'>
			<asp:Button CommandName="edit" Text="编辑" runat="server" />
			<asp:Button CommandName="delete" Text="删除" runat="server" />
		</ItemTemplate>
		<EditItemTemplate>
			<asp:TextBox id="hostname1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "hostname") %>' />
			<asp:TextBox id="ipadd" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "ipadd") %>' />
			<input type="hidden" id="strid1" runat="server" value='<%# DataBinder.Eval(Container.DataItem, "id") %>'>
			<asp:Button CommandName="update" Text="更新" runat="server" />
			<asp:Button CommandName="cancel" Text="取消" runat="server" />
		</EditItemTemplate>
	</asp:DataList>
	<asp:Label id="Message" runat="server" EnableViewState="false" />
</form>
</body>
</html>
