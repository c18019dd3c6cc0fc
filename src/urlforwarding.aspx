<%@ Page language="c#" AutoEventWireup="false" Inherits="sitemessage.dns.urlforwarding" %>
<%@ Register TagPrefix="uc1" TagName="menu" Src="menu.ascx" %>
<html>
<head><title>URL转发</title></head>
<body>
<uc1:menu runat="server" />
<form runat="server">
	<asp:DataList id="MyDataList" runat="server" OnEditCommand="MyDataList_EditCommand" OnCancelCommand="MyDataList_CancelCommand" OnUpdateCommand="MyDataList_UpdateCommand" OnDeleteCommand="MyDataList_DeleteCommand">
		<ItemTemplate>
			<%# DataBinder.Eval(Container.DataItem, "hostname") %>
			<%# DataBinder.Eval(Container.DataItem, "zadd") %>
			<%# DataBinder.Eval(Container.DataItem, "isy") %>
			<input type="hidden" id="strid" runat="server" value='<%# DataBinder.Eval(Container.DataItem, "id") %>'>
			<asp:Button CommandName="edit" Text="编辑" runat="server" />
			<asp:Button CommandName="delete" Text="删除" runat="server" />
		</ItemTemplate>
		<EditItemTemplate>
			<asp:TextBox id="hostname" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "hostname") %>' />
			<asp:TextBox id="zadd" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zadd") %>' />
			<asp:RadioButtonList id="isy" RepeatDirection="Horizontal" runat="server" SelectedValue='<%# DataBinder.Eval(Container.DataItem, "isy").ToString() %>'>
				<asp:ListItem Value="True">隐藏转发</asp:ListItem>
				<asp:ListItem Value="False">直接转发</asp:ListItem>
			</asp:RadioButtonList>
			<input type="hidden" id="strid" runat="server" value='<%# DataBinder.Eval(Container.DataItem, "id") %>'>
			<asp:Button CommandName="update" Text="更新" runat="server" />
			<asp:Button CommandName="cancel" Text="取消" runat="server" />
		</EditItemTemplate>
	</asp:DataList>
	<asp:Label id="Message" runat="server" EnableViewState="false" />
</form>
</body>
</html>
