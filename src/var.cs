using System;
using System.Configuration;

namespace sitemessage.dns
{
	/// <summary>
	/// var 的摘要说明：各页面共用的数据库连接字符串，取自 Web.config 的 appSettings 键 strconn。
	/// </summary>
	public class var
	{
		public static string strconn=ConfigurationSettings.AppSettings["strconn"];
	}
}
