<%@ Page language="c#" AutoEventWireup="false" Inherits="sitemessage.dns.showdns" %>
<html>
<head><title>域名管理</title></head>
<body>
<form runat="server">
	<%-- MyDataGrid_Update 读取第2列至倒数第3列：末两列不编辑 --%>
	<asp:DataGrid id="MyDataGrid" runat="server" DataKeyField="id" AllowPaging="True" AutoGenerateColumns="False" OnEditCommand="MyDataGrid_Edit" OnCancelCommand="MyDataGrid_Cancel" OnUpdateCommand="MyDataGrid_Update" OnDeleteCommand="MyDataGrid_Delete" OnPageIndexChanged="MyDataGrid_Page">
		<Columns>
			<asp:EditCommandColumn ButtonType="PushButton" EditText="编辑" UpdateText="更新" CancelText="取消" />
			<asp:BoundColumn DataField="id" HeaderText="编号" ReadOnly="True" />
			<asp:BoundColumn DataField="domainname" HeaderText="域名" />
			<asp:BoundColumn DataField="username" HeaderText="用户名" />
			<asp:BoundColumn DataField="password" HeaderText="密码" />
			<asp:BoundColumn DataField="domainname" HeaderText="原域名" ReadOnly="True" />
			<asp:ButtonColumn ButtonType="PushButton" Text="删除" CommandName="Delete" />
		</Columns>
	</asp:DataGrid>
	<asp:CheckBox id="chk1" runat="server" AutoPostBack="True" Text="显示分页" />
	<asp:LinkButton id="btnFirst" runat="server" CommandArgument="0" OnClick="PagerButtonClick" Text="首页" />
	<asp:LinkButton id="btnPrev" runat="server" CommandArgument="prev" OnClick="PagerButtonClick" Text="上一页" />
	<asp:LinkButton id="btnNext" runat="server" CommandArgument="next" OnClick="PagerButtonClick" Text="下一页" />
	<asp:LinkButton id="btnLast" runat="server" CommandArgument="last" OnClick="PagerButtonClick" Text="末页" />
	<hr>
	用户名：<input type="text" id="username" runat="server">
	<asp:DropDownList id="yuzhui" runat="server">
		<asp:ListItem Value=".com">.com</asp:ListItem>
		<asp:ListItem Value=".net">.net</asp:ListItem>
		<asp:ListItem Value=".cn">.cn</asp:ListItem>
		<asp:ListItem Value=".com.cn">.com.cn</asp:ListItem>
	</asp:DropDownList>
	密码：<input type="password" id="password" runat="server">
	<input type="submit" id="Submit1" value="添加" runat="server">
	<span id="Message" runat="server"></span>
</form>
</body>
</html>
