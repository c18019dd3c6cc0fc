/*
 * Shows and edits the [mx] and [hostip] rows of the domain in Session["domain"], using two
 * DataLists. Page_Load redirects visitors with no session domain, creates the shared connection
 * field on every request, and binds the lists only on the first load. Every edit, cancel, delete
 * and update handler sets an EditItemIndex and then calls BindList, which reloads both lists from
 * the database. Deletes and updates open their own local connections and filter on both the row id
 * and the session domain, so rows of other domains are left untouched. A hidden field in each item
 * carries the row id.
 */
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
	/// dnsresolve 的摘要说明。
	/// </summary>
	public class dnsresolve : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox hostname;
		protected System.Web.UI.WebControls.TextBox jibie;
		protected System.Web.UI.WebControls.TextBox mailhost;
		protected System.Web.UI.WebControls.DataList MxList;
		protected System.Web.UI.WebControls.TextBox ipadd;
		protected System.Web.UI.WebControls.TextBox hostname1;


		/// <summary>
		/// Inside each list item, the handlers look these ids up with FindControl: strid for MX
		/// rows and strid1 for host IP rows.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden strid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden strid1;


		protected System.Web.UI.WebControls.DataList ipaddList;
		protected System.Web.UI.WebControls.Label Message;

		/// <summary>
		/// Created in Page_Load on every request and used only by BindList. The data adapters open
		/// and close it themselves while filling.
		/// </summary>
		OleDbConnection myConnection;
		/// <summary>
		/// Rebuilt by each BindList call, and holds both the "mx" and "hostip" tables.
		/// </summary>
		DataSet ds;


		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["domain"]==null)
				Response.Redirect("dayrep.aspx",true);
			myConnection=new OleDbConnection(var.strconn);
			if(!(this.Page.IsPostBack))
			{	
				this.BindList();
			}			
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
			this.MxList.SelectedIndexChanged += new System.EventHandler(this.MxList_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		public void BindList()
		{
			// One positional placeholder, bound to the session domain.
			OleDbDataAdapter myOleDbDataAdapter = new OleDbDataAdapter("select * from [mx] where [domain]=?" ,myConnection);
			myOleDbDataAdapter.SelectCommand.Parameters.Add(new OleDbParameter("domain", Session["domain"].ToString()));
			ds=new DataSet();
			myOleDbDataAdapter.Fill(ds,"mx");
			
			// The MX list is bound outside the try, so a failure here propagates. A failure in the
			// host IP part below only shows a message and leaves this list bound.
			MxList.DataSource=ds.Tables["mx"].DefaultView;
			MxList.DataBind();
			try
			{
				OleDbDataAdapter ipOleDbDataAdapter = new OleDbDataAdapter("select * from [hostip] where [domain]=?" ,myConnection);
				ipOleDbDataAdapter.SelectCommand.Parameters.Add(new OleDbParameter("domain", Session["domain"].ToString()));
				ipOleDbDataAdapter.Fill(ds,"hostip");
				ipaddList.DataSource=ds.Tables["hostip"].DefaultView;
				ipaddList.DataBind();
			}
			catch
			{
				// Only the host IP load is reported; the MX list already bound stays on the page.
				myOleDbDataAdapter.Dispose();
				Message.Text="错误：未能读取主机IP记录";
			}
			
		}

		private void MxList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		
		}
	
		public void MxList_Select (Object sender, EventArgs e)
		{
			
		}

		public void MxList_EditCommand(Object sender, DataListCommandEventArgs e)
		{
			// A DataList renders its edit template only on DataBind, so the index change needs the
			// reload that follows.
			MxList.EditItemIndex=e.Item.ItemIndex;
			this.BindList();
		}
		public void ipaddList_EditCommand(Object sender, DataListCommandEventArgs e)
		{
			ipaddList.EditItemIndex=e.Item.ItemIndex;
			this.BindList();
		}
		
		public void MxList_DeleteCommand (Object sender, DataListCommandEventArgs e)
		{
			// int.Parse throws on an empty or non-numeric hidden value before any database work is
			// done.
			int ids=int.Parse(((HtmlInputHidden)e.Item.FindControl("strid")).Value);
			if(ids.ToString()=="")
				return;
			// This local connection shadows the field, so the shared connection used by BindList
			// stays unopened.
			OleDbConnection myConnection=new OleDbConnection(var.strconn);
			myConnection.Open();
			try
			{
				// Matching the session domain as well as the id means an id posted for another
				// domain deletes nothing.
				OleDbCommand myDomainCommand=new OleDbCommand("DELETE from [mx] where [id]=? and [domain]=?",myConnection);
				myDomainCommand.Parameters.Add(new OleDbParameter("id", ids));
				myDomainCommand.Parameters.Add(new OleDbParameter("domain", Session["domain"].ToString()));
				myDomainCommand.ExecuteNonQuery();
				myConnection.Close();
				myConnection.Dispose();
			}
			catch
			{
				myConnection.Close();
				myConnection.Dispose();
				Message.Text="错误：未能删除记录";
			}
			
			// Whether or not the delete failed, edit mode is cleared and both lists are reloaded,
			// so any error text appears with fresh data.
			MxList.EditItemIndex=-1;

			this.BindList();
		
		}

		//删除ipadd
		public void ipaddList_DeleteCommand(Object sender, DataListCommandEventArgs e)
		{
			// Same parsing as the MX delete, but it reads the strid1 field of host IP items.
			int ids=int.Parse(((HtmlInputHidden)e.Item.FindControl("strid1")).Value);
			if(ids.ToString()=="")
				return;
			OleDbConnection myConnection=new OleDbConnection(var.strconn);
			myConnection.Open();
			try
			{
				OleDbCommand myDomainCommand=new OleDbCommand("DELETE from [hostip] where [id]=? and [domain]=?",myConnection);
				myDomainCommand.Parameters.Add(new OleDbParameter("id", ids));
				myDomainCommand.Parameters.Add(new OleDbParameter("domain", Session["domain"].ToString()));
				myDomainCommand.ExecuteNonQuery();
				myConnection.Close();
				myConnection.Dispose();
			}
			catch
			{
				myConnection.Close();
				myConnection.Dispose();
				Message.Text="错误：未能删除记录";
			}
			
			ipaddList.EditItemIndex=-1;

			this.BindList();
		}

		public void MxList_CancelCommand(Object sender, DataListCommandEventArgs e)
		{
			MxList.EditItemIndex=-1;
			this.BindList();
		}
		public void ipaddList_CancelCommand(Object sender, DataListCommandEventArgs e)
		{
			ipaddList.EditItemIndex=-1;
			this.BindList();
		}
		public void MxList_UpdateCommand(Object sender, DataListCommandEventArgs e)
		{
			int ids=int.Parse(((HtmlInputHidden)e.Item.FindControl("strid")).Value);
			if(ids.ToString()=="")
				return;
			// These values come from the edit template's controls, not from the page fields of the
			// same names, and they are not trimmed.
			string mxhostname=((TextBox)e.Item.FindControl("hostname")).Text;
			string mailhostadd=((TextBox)e.Item.FindControl("mailhost")).Text;
			
			if(mxhostname==""||((TextBox)e.Item.FindControl("jibie")).Text==""||mailhostadd=="")
				return;
			int ji;
			// A blank field or a non-integer jibie returns silently and leaves the row in edit
			// mode.
			if(!int.TryParse(((TextBox)e.Item.FindControl("jibie")).Text,out ji))
				return;

			OleDbConnection myConnection=new OleDbConnection(var.strconn);
			myConnection.Open();
			try
			{
				// Five positional placeholders, bound in order: hostname, jibie, mailhost, id,
				// domain.
				OleDbCommand myDomainCommand=new OleDbCommand("update [mx] set [hostname]=?, [jibie]=? ,[mailhost]=? where [id]=? and [domain]=?",myConnection);
				myDomainCommand.Parameters.Add(new OleDbParameter("hostname", mxhostname));
				myDomainCommand.Parameters.Add(new OleDbParameter("jibie", ji));
				myDomainCommand.Parameters.Add(new OleDbParameter("mailhost", mailhostadd));
				myDomainCommand.Parameters.Add(new OleDbParameter("id", ids));
				myDomainCommand.Parameters.Add(new OleDbParameter("domain", Session["domain"].ToString()));
				myDomainCommand.ExecuteNonQuery();
				myConnection.Close();
				myConnection.Dispose();
			}
			catch
			{
				myConnection.Close();
				myConnection.Dispose();
				Message.Text="错误：未能更新记录";
				// Returning here keeps the item in edit mode, so the user's input stays on screen
				// with the error.
				return;
			}
			
			// Only a successful update leaves edit mode and reloads the data.
			MxList.EditItemIndex=-1;
			this.BindList();
		
		}
		public void ipaddList_UpdateCommand(Object sender, DataListCommandEventArgs e)
		{
			int ids=int.Parse(((HtmlInputHidden)e.Item.FindControl("strid1")).Value);
			if(ids.ToString()=="")
				return;
			// The host IP edit template supplies hostname1 and ipadd, which are stored exactly as
			// typed.
			string iphostname=((TextBox)e.Item.FindControl("hostname1")).Text;
			string ipaddress=((TextBox)e.Item.FindControl("ipadd")).Text;
			
			if(iphostname==""||ipaddress=="")
				return;

			OleDbConnection myConnection=new OleDbConnection(var.strconn);
			myConnection.Open();
			try
			{
				// Placeholder order is hostname, ipadd, id, domain.
				OleDbCommand myDomainCommand=new OleDbCommand("update [hostip] set [hostname]=?, [ipadd]=? where [id]=? and [domain]=?",myConnection);
				myDomainCommand.Parameters.Add(new OleDbParameter("hostname", iphostname));
				myDomainCommand.Parameters.Add(new OleDbParameter("ipadd", ipaddress));
				myDomainCommand.Parameters.Add(new OleDbParameter("id", ids));
				myDomainCommand.Parameters.Add(new OleDbParameter("domain", Session["domain"].ToString()));
				myDomainCommand.ExecuteNonQuery();
				myConnection.Close();
				myConnection.Dispose();
			}
			catch
			{
				myConnection.Close();
				myConnection.Dispose();
				Message.Text="错误：未能更新记录";
				return;
			}
			
			// Edit mode ends only after the update succeeds, because the catch above returns
			// early.
			ipaddList.EditItemIndex=-1;
			this.BindList();
		}
	}
}
