/*
 * Base class for the DAO classes. The constructor reads the sqlConnection app setting and builds
 * an unopened SqlConnection from it, and both are exposed to subclasses.
 */
using System.Data.SqlClient;
using System.Configuration;

namespace MelraTor.MyBlog.Core
{
	/// <summary>
	/// DbObject 是所有 Dao 数据作业类的基类
	/// </summary>
	public class DbObject
	{
		protected SqlConnection Connection;
		private string connectionString;
		public DbObject()
		{
			connectionString = ConfigurationSettings.AppSettings["sqlConnection"];
			// Each new DAO instance gets its own connection object, so a page that creates several
			// DAOs holds several connections.
			this.Connection = new SqlConnection(this.connectionString);
		}
		protected string ConnectionString
		{
			get{return connectionString;}
		}
	}
}
