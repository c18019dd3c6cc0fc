/*
 * Logs the administrator in: a click on Button1 looks for an admin row matching the trimmed user
 * name and password. When none matches it shows a red error in message; otherwise it sets
 * Session["admin"] and redirects to showdns.aspx.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;


namespace sitemessage.dns
{
	/// <summary>
	/// admin 的摘要说明：管理员登录。
	/// </summary>
	public class admin : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox username;
		protected System.Web.UI.WebControls.TextBox password;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label message;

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
			OleDbConnection myConnection=new OleDbConnection(var.strconn);
			myConnection.Open();

			// The ? marks are bound by position, so the username parameter must be added before
			// the password one, and their names play no part.
			OleDbCommand mydcom=new OleDbCommand("select * from [admin] where [username]=? and [password]=?",myConnection);
			mydcom.Parameters.Add(new OleDbParameter("username", this.username.Text.Trim()));
			mydcom.Parameters.Add(new OleDbParameter("password", this.password.Text.Trim()));
			OleDbDataReader myReader=mydcom.ExecuteReader();
			bool found=myReader.Read();
			// The reader and the connection are closed before the check, so both outcomes release
			// them.
			myReader.Close();
			myConnection.Close();
			myConnection.Dispose();
			if(!found)
			{
				message.Text="<FONT COLOR=RED><B>用户名或密码错误!请仔细核对!</B></FONT>";
				return;
			}
			Session["admin"]="admin";
			Response.Redirect("showdns.aspx",true);
		}
		
	}
}
