using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace sitemessage.dns
{
	/// <summary>
	/// showdns 的摘要说明。
	/// </summary>
	public class showdns : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid MyDataGrid;
		protected System.Web.UI.WebControls.LinkButton btnFirst;
		protected System.Web.UI.WebControls.LinkButton btnPrev;
		protected System.Web.UI.WebControls.LinkButton btnNext;
		protected System.Web.UI.WebControls.LinkButton btnLast;
		protected System.Web.UI.WebControls.CheckBox chk1;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Message;
		protected System.Web.UI.HtmlControls.HtmlInputText username;
		protected System.Web.UI.HtmlControls.HtmlInputText password;
		protected System.Web.UI.WebControls.DropDownList yuzhui;
		

		System.Data.OleDb.OleDbConnection MyConn;
		
		/// <summary>
		/// Only a session whose admin entry equals "admin" may view the domain table; any other
		/// request goes to admin.aspx.
		/// </summary>
		void Page_Load(object sender, System.EventArgs E)
		{
			if(Session["admin"]==null||Session["admin"].ToString()!="admin")
				Response.Redirect("admin.aspx",true);
			// Pager visibility follows the checkbox on every request, postbacks included.
			if (this.chk1.Checked)
				this.MyDataGrid.PagerStyle.Visible = true;
			else
				this.MyDataGrid.PagerStyle.Visible = false;
			// BindGrid opens and closes this connection explicitly on each call.
			MyConn = new OleDbConnection(var.strconn);
			if(!(IsPostBack))
			{
				BindGrid();				
			}
		}
		public  void BindGrid()
		{
			string strSQL="select * from [domain]";
			MyConn.Open();
			OleDbDataAdapter da = new OleDbDataAdapter(strSQL, MyConn);
			DataSet ds = new DataSet();
			da.Fill(ds,"domain");
			MyConn.Close();
			MyDataGrid.DataSource=ds.Tables["domain"].DefaultView;
			MyDataGrid.DataBind();

		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Submit1.ServerClick += new System.EventHandler(this.Submit1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion        

		
		

		void Submit1_ServerClick(Object sender, System.EventArgs E)
		{

				//Make sure required fields have values
			if( username.Value == "" || password.Value == "")
			{
				Message.InnerHtml = "错误：域名和密码不能为空！";
				Message.Style["color"] = "red";
				BindGrid();				
				return;
			}

			//Create a command object with an INSERT statement
			OleDbCommand cmd = new OleDbCommand("insert into [domain]([domainname],[username],[password]) values(?,?,?)", MyConn);
			//Add parameters to the INSERT statement
			cmd.Parameters.Add(new OleDbParameter("domainname", OleDbType.VarWChar, 50, "domainname"));
			cmd.Parameters.Add(new OleDbParameter("username", OleDbType.VarWChar, 50, "username"));
			cmd.Parameters.Add(new OleDbParameter("password", OleDbType.VarWChar, 50, "password"));
			//Assign values to the parameters from the server controls
			cmd.Parameters["domainname"].Value = username.Value+this.yuzhui.SelectedItem.Value.Trim();
			cmd.Parameters["username"].Value = username.Value;
			cmd.Parameters["password"].Value =password.Value;
			//Open the connection and execute the INSERT
			cmd.Connection.Open();
			try
			{
				cmd.ExecuteNonQuery();
				Message.InnerHtml = "<b>已添加记录</b><br>";
			}
			catch (OleDbException)
			{
				Message.InnerHtml = "错误：未能添加记录，请确保正确填写了字段";
				Message.Style["color"] = "red";
			}
			//Close the connection and refresh the DataGrid
			cmd.Connection.Close();
			BindGrid();
		}
		//以下函数处理分页
		public void PagerButtonClick(Object sender, EventArgs e)
		{
			string arg=((LinkButton) sender).CommandArgument;
			switch (arg)
			{
				// next and prev stay within 0 to PageCount-1, and last jumps to PageCount-1 (4
				// when there are 5 pages). Any other argument is parsed as a page index, so it
				// must be numeric or Int32.Parse throws.
				case "next": if(MyDataGrid.CurrentPageIndex<(MyDataGrid.PageCount-1))
								 MyDataGrid.CurrentPageIndex+=1;
							 break;				
				case "prev": if(MyDataGrid.CurrentPageIndex>0)
								 MyDataGrid.CurrentPageIndex-=1;
							 break;
				case "last": MyDataGrid.CurrentPageIndex=(MyDataGrid.PageCount-1);
							  break;
				default: MyDataGrid.CurrentPageIndex = Int32.Parse(arg);
							 break;
			}
			BindGrid();
		}
	

		public void MyDataGrid_Page(Object sender, DataGridPageChangedEventArgs e)
		{
			MyConn = new OleDbConnection(var.strconn);
			MyDataGrid.CurrentPageIndex = e.NewPageIndex;
			BindGrid();
		}		

		public void MyDataGrid_Edit(Object sender, DataGridCommandEventArgs e)
		{
			MyDataGrid.EditItemIndex = e.Item.ItemIndex;
			BindGrid();
		}

		public void MyDataGrid_Cancel(Object sender, DataGridCommandEventArgs e)
		{
			MyDataGrid.EditItemIndex = -1;
			BindGrid();
		}

		public void MyDataGrid_Update(Object sender, DataGridCommandEventArgs e)
		{
			//Create a sql string
			string strSQL = "UPDATE [domain] SET [domainname] = @DName,[username] = @UName, [password] = @Pword where id = @Id";
			//Create a command object with an UPDATE statement
			OleDbCommand cmd = new OleDbCommand(strSQL, MyConn);
			//Add parameters to the UPDATE statement
			cmd.Parameters.Add(new OleDbParameter("@DName", OleDbType.VarWChar, 50));
			cmd.Parameters.Add(new OleDbParameter("@UName", OleDbType.VarWChar, 50));
			cmd.Parameters.Add(new OleDbParameter("@Pword", OleDbType.VarWChar, 15));
			cmd.Parameters.Add(new OleDbParameter("@Id", OleDbType.Integer, 9));
			//Assign the values from the text fields to the command parameters
			cmd.Parameters["@Id"].Value = MyDataGrid.DataKeys[e.Item.ItemIndex];
			string[] aKey = new String[4] {"@Id","@DName","@UName","@Pword"};
			int iColumnCount = e.Item.Cells.Count;
			string strTextBox;
			// Cell i fills aKey[i-1]. With 7 cells the loop covers cells 2, 3 and 4, giving
			// @DName, @UName and @Pword. The first two and last two cells must hold no editable
			// text box, and aKey[0] is never used here.
			for (int i=2; i < (iColumnCount - 2); i++) 
			{
				strTextBox = ((TextBox)e.Item.Cells[i].Controls[0]).Text;
				// Returning here happens before the connection opens and keeps the row in edit
				// mode.
				if(strTextBox=="")
				{
					Message.InnerHtml = "错误：“域名”、“用户名”或“密码”不允许使用空值";
					Message.Style["color"] = "red";
					return;
				}
				cmd.Parameters[aKey[i-1]].Value = strTextBox;
			}
			//Open the database connection and execute the update
			cmd.Connection.Open();
			try
			{
				cmd.ExecuteNonQuery();
				Message.InnerHtml = "<b>已更新记录</b><br>" + strSQL;
				// Edit mode is left only after a successful update.
				MyDataGrid.EditItemIndex = -1;
			}
			catch (OleDbException exc)
			{
				Message.InnerHtml = "错误：未能更新记录，请确保正确填写了字段" + exc.Message;
				Message.Style["color"] = "red";
			}
			
			cmd.Connection.Close();
			BindGrid();
		}


		public void MyDataGrid_Delete(Object sender, DataGridCommandEventArgs e)
		{
			//Sql string for deleting a record from the database
			string strSQL = "DELETE from [domain] where id = @Id";
			//Create the command object with a DELETE statement
			OleDbCommand cmd = new OleDbCommand(strSQL, MyConn);
			//Add parameters to the DELETE statement
			cmd.Parameters.Add(new OleDbParameter("@Id", OleDbType.Integer, 9));
			//Assign the value from the label to the parameter of the command
			cmd.Parameters["@Id"].Value = MyDataGrid.DataKeys[e.Item.ItemIndex];
			cmd.Connection.Open();
			//Throw up an error if we can't execute the DELETE command
			try
			{
				cmd.ExecuteNonQuery();
				Message.InnerHtml = "<b>已删除记录</b><br>" + strSQL;
			}
			catch (OleDbException exc)
			{
				Message.InnerHtml = "错误：未能删除记录" + exc.Message;
				Message.Style["color"] = "red";
			}
			cmd.Connection.Close();
			//Refresh the DataGrid
			try
			{
				
				// A failed rebind after the delete is swallowed so the delete message stays shown.
				// For example, removing the only row of the last page leaves CurrentPageIndex past
				// the end.
				BindGrid();
			}
			catch
			{
				
			}
		}

	
	}
}
