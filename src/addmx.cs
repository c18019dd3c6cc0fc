/*
 * Adds a row to the [mx] table for the domain held in Session["domain"], which dayrep sets at
 * login. Visitors without that session value are sent back to dayrep.aspx. On click, the host
 * name, jibie and mail host are trimmed. A blank field or a jibie that is not an integer ends the
 * handler silently. Otherwise the row is inserted and the browser goes to dnsresolve.aspx, which
 * lists these rows.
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
	/// addmx 的摘要说明。
	/// </summary>
	public class addmx : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox hostname;
		protected System.Web.UI.WebControls.TextBox jibie;
		protected System.Web.UI.WebControls.TextBox mailhost;
		protected System.Web.UI.WebControls.Label Message;
		protected System.Web.UI.WebControls.Button Button1;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Redirect with true ends the request, so the click handler never runs without a
			// session domain.
			if(Session["domain"]==null)
				Response.Redirect("dayrep.aspx",true);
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
			string mxhostname=this.hostname.Text.Trim();
			string mailhostadd=this.mailhost.Text.Trim();
			
			if(mxhostname==""||this.jibie.Text.Trim()==""||mailhostadd=="")
				return;
			int ji;
			// For example, "10" becomes 10, while "10a" fails to parse and returns with no
			// message.
			if(!int.TryParse(this.jibie.Text.Trim(),out ji))
				return;

			OleDbConnection myConnection=new OleDbConnection(var.strconn);
			myConnection.Open();
			try
			{
				// The parameters are positional and must follow the column order hostname, jibie,
				// mailhost, domain.
				OleDbCommand myDomainCommand=new OleDbCommand("insert into [mx]([hostname], [jibie] ,[mailhost],[domain]) values(?,?,?,?)",myConnection);
				myDomainCommand.Parameters.Add(new OleDbParameter("hostname", mxhostname));
				myDomainCommand.Parameters.Add(new OleDbParameter("jibie", ji));
				myDomainCommand.Parameters.Add(new OleDbParameter("mailhost", mailhostadd));
				// The session value ties the new row to the domain that logged in.
				myDomainCommand.Parameters.Add(new OleDbParameter("domain", Session["domain"].ToString()));
				myDomainCommand.ExecuteNonQuery();
				myConnection.Close();
				myConnection.Dispose();
			}
			catch
			{
				// On any failure the connection is released, the error is shown, and the return
				// skips the redirect.
				myConnection.Close();
				myConnection.Dispose();
				Message.Text="错误：未能添加记录";
				return;
			}
			// This stays outside the try. Redirect with true ends the response by raising
			// ThreadAbortException, which the bare catch above would otherwise trap.
			Response.Redirect("dnsresolve.aspx",true);
		}
		
	}
}
