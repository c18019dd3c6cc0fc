/*
 * Lists the [urlforwarding] rows of the domain in Session["domain"] in one DataList and handles
 * their edit, cancel, delete and update commands. Page_Load redirects visitors with no session
 * domain, creates the connection field used by BindList, and binds only on the first load. Every
 * command handler changes EditItemIndex and then reloads through BindList. Deletes and updates use
 * their own connections and match both the row id from the hidden strid field and the session
 * domain.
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
	/// urlforwarding 的摘要说明。
	/// </summary>
	public class urlforwarding : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataList MyDataList;
		protected System.Web.UI.WebControls.Label Message;

		/// <summary>
		/// Recreated on each request in Page_Load; BindList's adapter opens and closes it while
		/// filling.
		/// </summary>
		OleDbConnection myConnection;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Redirect with true ends the request, so no list is bound for a visitor with no
			// session domain.
			if(Session["domain"]==null)
				Response.Redirect("dayrep.aspx",true);
			myConnection=new OleDbConnection(var.strconn);
			if(!(this.Page.IsPostBack))
			{
				// Postbacks keep the list from view state until a handler calls BindList again.
				BindList();
			}
		}
		public void BindList()
		{
			OleDbDataAdapter myOleDbDataAdapter = new OleDbDataAdapter("select * from [urlforwarding] where [domain]=?" ,myConnection);
			// Convert.ToString gives an empty string for a null session value, where ToString()
			// would throw.
			myOleDbDataAdapter.SelectCommand.Parameters.Add(new OleDbParameter("domain", Convert.ToString(Session["domain"])));
			DataSet ds=new DataSet();
			myOleDbDataAdapter.Fill(ds,"urlforwarding");
			MyDataList.DataSource=ds.Tables["urlforwarding"].DefaultView;
			MyDataList.DataBind();
		}

		public void MyDataList_EditCommand(Object sender, DataListCommandEventArgs e)
		{
			// The chosen item shows its edit template only after the rebind below.
			MyDataList.EditItemIndex=e.Item.ItemIndex;
			this.BindList();
		}
		public void MyDataList_CancelCommand(Object sender, DataListCommandEventArgs e)
		{
			// Setting the index to -1 returns every item to its normal template.
			MyDataList.EditItemIndex=-1;
			this.BindList();
		}
		public void MyDataList_DeleteCommand (Object sender, DataListCommandEventArgs e)
		{
			// Throws on an empty or non-numeric hidden value before any database work.
			int ids=int.Parse(((HtmlInputHidden)e.Item.FindControl("strid")).Value);
			if(ids.ToString()=="")
				return;
			OleDbConnection myConnection=new OleDbConnection(var.strconn);
			myConnection.Open();
			try
			{
				// Filtering on the session domain as well as the id keeps the delete inside the
				// logged-in domain.
				OleDbCommand myDomainCommand=new OleDbCommand("DELETE from [urlforwarding] where [id]=? and [domain]=?",myConnection);
				myDomainCommand.Parameters.Add(new OleDbParameter("id", ids));
				myDomainCommand.Parameters.Add(new OleDbParameter("domain", Convert.ToString(Session["domain"])));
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
			
			// Edit mode is cleared and the list reloaded even after a failed delete, so the error
			// shows with current data.
			MyDataList.EditItemIndex=-1;

			this.BindList();
		
		}

		public void MyDataList_UpdateCommand(Object sender, DataListCommandEventArgs e)
		{
			int ids=int.Parse(((HtmlInputHidden)e.Item.FindControl("strid")).Value);
			if(ids.ToString()=="")
				return;
			string urlhostname=((TextBox)e.Item.FindControl("hostname")).Text;
			string zaddress=((TextBox)e.Item.FindControl("zadd")).Text;
			// Parsed before the blank check, so this throws if no isy item is selected or its
			// value is not "true" or "false".
			bool hidden=bool.Parse(((RadioButtonList)e.Item.FindControl("isy")).SelectedItem.Value);
			// A blank host name or zadd returns silently and leaves the item in edit mode.
			if(urlhostname==""||zaddress=="")
				return;

			OleDbConnection myConnection=new OleDbConnection(var.strconn);
			myConnection.Open();
			try
			{
				// Positional placeholders, bound in order: hostname, zadd, isy, id, domain.
				OleDbCommand myDomainCommand=new OleDbCommand("update [urlforwarding] set [hostname]=?, [zadd]=? ,[isy]=?  where [id]=? and [domain]=?",myConnection);
				myDomainCommand.Parameters.Add(new OleDbParameter("hostname", urlhostname));
				myDomainCommand.Parameters.Add(new OleDbParameter("zadd", zaddress));
				myDomainCommand.Parameters.Add(new OleDbParameter("isy", hidden));
				myDomainCommand.Parameters.Add(new OleDbParameter("id", ids));
				myDomainCommand.Parameters.Add(new OleDbParameter("domain", Convert.ToString(Session["domain"])));
				myDomainCommand.ExecuteNonQuery();
				myConnection.Close();
				myConnection.Dispose();
			}
			catch
			{
				myConnection.Close();
				myConnection.Dispose();
				Message.Text="错误：未能更新记录";
				// The early return keeps the item in edit mode so the entered values stay visible
				// with the error.
				return;
			}
			
			// Reached only after a successful update, which then leaves edit mode and shows the
			// saved values.
			MyDataList.EditItemIndex=-1;
			this.BindList();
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
