/*
 * Logs a domain in. It looks for a [domain] row whose username equals the entered name and whose
 * domainname equals that name plus the selected yuzhui value, then compares the stored password.
 * On a match it stores the row's domainname in Session["domain"], the key that the add and list
 * pages check, and redirects to guanli.aspx. A wrong password or a missing row instead sets a
 * message and returns after releasing the reader and connection.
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
	/// dayrep 的摘要说明。
	/// </summary>
	public class dayrep : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox domainname;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label message;
		protected System.Web.UI.WebControls.DropDownList yuzhui;
		protected System.Web.UI.WebControls.TextBox password;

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
			string domainnames=this.domainname.Text.Trim();
			// The suffix is used untrimmed here, while adddomain trims it before storing. The two
			// agree only when the item values have no surrounding spaces.
			string yz=this.yuzhui.SelectedItem.Value;
			string passe=this.password.Text.Trim();
			if(passe.Length<4)
				message.Text="密码不能少于4位。";
			OleDbConnection myConnection=new OleDbConnection(var.strconn);
			myConnection.Open();

			// The placeholders are positional: username is bound first, then the combined name
			// plus suffix.
			OleDbCommand mydcom=new OleDbCommand("select * from [domain] where [username]=? and [domainname]=?",myConnection);
			mydcom.Parameters.Add(new OleDbParameter("username", domainnames));
			mydcom.Parameters.Add(new OleDbParameter("domainname", domainnames+yz));
			OleDbDataReader myReader=mydcom.ExecuteReader();
			
			// Only the first matching row is read; any later duplicates are ignored.
			if(myReader.Read())
			{
				// This is an exact, case-sensitive string comparison with the stored value.
				if(myReader["password"].ToString()!=passe)
				{
					myReader.Close();
					myConnection.Close();
					myConnection.Dispose();
					message.Text="<FONT COLOR=RED><B>密码错误!请仔细核对!</B></FONT>";
					return;
				}
				// Read while the reader is still open. The session key is set only after the
				// password check has passed.
				Session["domain"]=myReader["domainname"].ToString();
			}
			else
			{
				myReader.Close();
				myConnection.Close();
				myConnection.Dispose();
				message.Text="无此用户!"+yz;
				return;
			}
			myReader.Close();
			myConnection.Close();
			myConnection.Dispose();
			// The redirect comes after the reader and connection are closed, because Redirect with
			// true ends the request.
			Response.Redirect("guanli.aspx",true);
			
		
		}
		
	}
}
