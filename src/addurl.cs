/*
 * Adds a row to [urlforwarding] for the domain in Session["domain"]. Visitors without that session
 * value are redirected to dayrep.aspx. On click, the host name and zadd are trimmed and the isy
 * choice is parsed as a boolean. A blank host name or zadd ends the handler silently. Otherwise
 * the row is inserted and the browser goes to urlforwarding.aspx.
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
	/// addurl 的摘要说明。
	/// </summary>
	public class addurl : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Message;
		protected System.Web.UI.WebControls.TextBox hostname;
		protected System.Web.UI.WebControls.TextBox zadd;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.RadioButtonList isy;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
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
			string urlhostname=this.hostname.Text.Trim();
			// bool.Parse accepts only "true" or "false", ignoring case and surrounding spaces. Any
			// other item value, or no selection, throws here before the blank-field check runs.
			bool hidden=bool.Parse(this.isy.SelectedItem.Value);
			string zaddress=this.zadd.Text.Trim();
			
			if(urlhostname==""||zaddress=="")
				return;

			OleDbConnection myConnection=new OleDbConnection(var.strconn);
			myConnection.Open();
			try
			{
				// The parameters are positional and must follow the column order hostname, zadd,
				// isy, domain.
				OleDbCommand myDomainCommand=new OleDbCommand("insert into [urlforwarding]([hostname], [zadd] ,[isy],[domain]) values(?,?,?,?)",myConnection);
				myDomainCommand.Parameters.Add(new OleDbParameter("hostname", urlhostname));
				myDomainCommand.Parameters.Add(new OleDbParameter("zadd", zaddress));
				myDomainCommand.Parameters.Add(new OleDbParameter("isy", hidden));
				myDomainCommand.Parameters.Add(new OleDbParameter("domain", Session["domain"].ToString()));
				myDomainCommand.ExecuteNonQuery();
				myConnection.Close();
				myConnection.Dispose();
			}
			catch
			{
				// A failed insert releases the connection, shows the error and returns before the
				// redirect.
				myConnection.Close();
				myConnection.Dispose();
				Message.Text="错误：未能添加记录";
				return;
			}
			// Kept outside the try so the bare catch cannot trap the ThreadAbortException that
			// Redirect with true raises.
			Response.Redirect("urlforwarding.aspx",true);
		}
		
	}
}
