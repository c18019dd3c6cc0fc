/*
 * Handles a form post that adds a row to [domain], with no session check and nothing done on load.
 * The trimmed user name goes into username, and the same name followed directly by the selected
 * yuzhui value goes into domainname. The trimmed password is stored in its own column. dayrep
 * later looks a row up by this same name-plus-suffix pair.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace sitemessage.dns
{
	/// <summary>
	/// adddomain 的摘要说明。
	/// </summary>
	public class adddomain : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox username;
		protected System.Web.UI.WebControls.TextBox password;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label message;
		protected System.Web.UI.WebControls.DropDownList yuzhui;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			string usern=this.username.Text.Trim();
			// An item must be selected in yuzhui; SelectedItem is null otherwise and this line
			// throws.
			string yz=this.yuzhui.SelectedItem.Value.Trim();
			string passw=this.password.Text.Trim(); 
			OleDbConnection myConnection=new OleDbConnection(var.strconn);
			myConnection.Open();
			// OLE DB binds ? placeholders by position, so the parameters must be added in the
			// order of the column list.
			OleDbCommand cmd=new OleDbCommand("insert into [domain]([domainname],[username],[password]) values(?,?,?)",myConnection);
			cmd.Parameters.Add(new OleDbParameter("domainname", OleDbType.VarWChar, 50, "domainname"));
			cmd.Parameters.Add(new OleDbParameter("username", OleDbType.VarWChar, 50, "username"));
			cmd.Parameters.Add(new OleDbParameter("password", OleDbType.VarWChar, 50, "password"));
			// No separator is inserted: user name "abc" with suffix "xyz" is stored as "abcxyz".
			cmd.Parameters["domainname"].Value = usern+yz;
			cmd.Parameters["username"].Value = usern;
			cmd.Parameters["password"].Value=passw;
			// The finally block releases the connection even when the insert throws, and the
			// exception still propagates, so the success text is set only after a completed
			// insert.
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				myConnection.Close();
				myConnection.Dispose();
			}
			this.message.Text="添加数据成功！";
		}
		
	}
}
