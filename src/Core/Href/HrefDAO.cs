/*
 * Reads, writes and counts rows of the Href table, opening the inherited Connection in each method
 * and closing it before returning. Insert and Update bind typed parameters, while IDs are appended
 * to the SQL text as integers. Besides flat and paged lists, LoadList(int) returns the blog's link
 * categories joined to their links through a DataRelation, for nested display.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Data;

namespace MelraTor.MyBlog.Core.Href
{
	/// <summary>
	/// HrefDAO 的摘要说明。
	/// </summary>
	public class HrefDAO : DbObject
	{
		/// <summary>
		/// 读取一条记录。
		/// </summary>
		/// <param name="id">数据库ID</param>
		/// <returns>数据库记录</returns>
		public HrefVO Load(int id)
		{
			// When no row matches, the returned object keeps HrefID 0 and null strings.
			HrefVO hrefVO	     = new HrefVO();
			Connection.Open();
			try
			{
				string  selectCmd	 = "select * from Href where HrefID = " + id;
				SqlCommand	cmd		 = new SqlCommand(selectCmd,Connection);
				SqlDataReader reader = cmd.ExecuteReader();

				if(reader.Read())
				{
					hrefVO.HrefID	 = Convert.ToInt32(reader["HrefID"].ToString());
					hrefVO.BlogID	 = Convert.ToInt32(reader["BlogID"].ToString());
					hrefVO.CategoryID= Convert.ToInt32(reader["CategoryID"].ToString());
					hrefVO.Name		 = reader["Name"].ToString();
					hrefVO.Url		 = reader["Url"].ToString();
				}
				reader.Close();
			}
			finally
			{
				Connection.Close();
			}
			
			return hrefVO;
		}

		/// <summary>
		/// 插入一条记录。
		/// </summary>
		/// <param name="hrefVO">实体对象hrefVO</param>
		/// <returns>返回0代表执行失败，返回正整数代表成功。</returns>
		public int Insert(HrefVO hrefVO)
		{
			int result	= 0;
			Connection.Open();

			string insertCmd = "insert into Href(Name,Url,BlogID,CategoryID) values(@Name,@Url,@BlogID,@CategoryID)";
			SqlCommand cmd	 = new SqlCommand(insertCmd,Connection);
			// The declared NVarChar sizes limit how many characters of Name (50) and Url (200) are
			// sent with the command.
			cmd.Parameters.Add(new SqlParameter("@Name",SqlDbType.NVarChar,50));
			cmd.Parameters.Add(new SqlParameter("@Url",SqlDbType.NVarChar,200));			
			cmd.Parameters.Add(new SqlParameter("@BlogID",SqlDbType.Int,4));
			cmd.Parameters.Add(new SqlParameter("@CategoryID",SqlDbType.Int,4));
			cmd.Parameters["@Name"].Value			= hrefVO.Name;
			cmd.Parameters["@Url"].Value			= hrefVO.Url;
			cmd.Parameters["@BlogID"].Value			= hrefVO.BlogID;
			cmd.Parameters["@CategoryID"].Value		= hrefVO.CategoryID;
			result	= cmd.ExecuteNonQuery();
			Connection.Close();
		
			return result;
		}

		/// <summary>
		/// 修改一条记录。
		/// </summary>
		/// <param name="hrefVO">实体对象hrefVO</param>
		/// <returns>返回0代表执行失败，返回正整数代表成功。</returns>
		public int Update(HrefVO hrefVO)
		{
			int result		= 0;
			Connection.Open();

			// Only Name and Url change; BlogID and CategoryID stay as inserted, and an unknown
			// HrefID affects 0 rows.
			string updateCmd	= "update Href set "
								  + "Name = @Name,Url = @Url where HrefID = @HrefID";

			SqlCommand cmd		= new SqlCommand(updateCmd,Connection);
			cmd.Parameters.Add(new SqlParameter("@Name",SqlDbType.NVarChar,50));
			cmd.Parameters.Add(new SqlParameter("@Url",SqlDbType.NVarChar,200));
			cmd.Parameters.Add(new SqlParameter("@HrefID",SqlDbType.Int,4));
			cmd.Parameters["@Name"].Value			= hrefVO.Name;
			cmd.Parameters["@Url"].Value			= hrefVO.Url;
			cmd.Parameters["@HrefID"].Value			= hrefVO.HrefID;
			result	= cmd.ExecuteNonQuery();
			Connection.Close();
		
			return result;
		}

		/// <summary>
		/// 删除一条记录。
		/// </summary>
		/// <param name="id">数据库ID</param>
		/// <returns>返回0代表执行失败，返回正整数代表成功。</returns>
		public int Delete(int id)
		{
			int result			= 0;
			Connection.Open();
			string deleteCmd	= "delete from Href where HrefID = " + id;
			SqlCommand cmd		= new SqlCommand(deleteCmd,Connection);
			result				= cmd.ExecuteNonQuery();
			Connection.Close();

			return result;
		}

		/// <summary>
		/// 删除分类属性
		/// </summary>
		/// <param name="CategoryID">分类ID</param>
		/// <returns>返回0代表执行失败，返回正整数代表成功。</returns>
		public int DeleteC(int CategoryID)
		{
			int result		= 0;
			Connection.Open();
			// Removes every link in the category in one statement and returns the number of rows
			// removed.
			string deleteCmd = "delete from Href where CategoryID = " + CategoryID;
			SqlCommand cmd	 = new SqlCommand(deleteCmd,Connection);
			result			= cmd.ExecuteNonQuery();
			Connection.Close();
		
			return result;
		}

		/// <summary>
		/// 删除网志属性
		/// </summary>
		/// <param name="BlogID">网志ID</param>
		/// <returns>返回0代表执行失败，返回正整数代表成功。</returns>
		public int DeleteB(int BlogID)
		{
			int result		= 0;
			Connection.Open();
			string deleteCmd = "delete from Href where BlogID = " + BlogID;
			SqlCommand cmd	 = new SqlCommand(deleteCmd,Connection);
			result			= cmd.ExecuteNonQuery();
			Connection.Close();
		
			return result;
		}

		/// <summary>
		/// 根据指定条件获取数据集对象。
		/// </summary>
		/// <param name="BlogID">网志ID</param>
		/// <param name="CategoryID">分类ID</param>
		/// <returns>数据集DataSet。</returns>
		public DataSet LoadList(int BlogID,int CategoryID)
		{
			DataSet ds			= new DataSet();
			Connection.Open();
			// A zero for either ID drops that filter, so LoadList(0, 0) returns every Href row,
			// highest HrefID first.
			string selectCmd	= "select * from Href where 1=1";
			if(BlogID != 0)			selectCmd	= selectCmd + " and BlogID = " + BlogID;
			if(CategoryID != 0)		selectCmd	= selectCmd + " and CategoryID = " + CategoryID;
			selectCmd		= selectCmd + " order by HrefID desc";
			SqlDataAdapter da	= new SqlDataAdapter(selectCmd,Connection);
			da.Fill(ds,"Href");
			Connection.Close();
			return ds;
		}
		/// <summary>
		/// 根据BlogID获取数据集对象。
		/// </summary>
		/// <param name="BlogID">网志ID</param>
		/// <returns>数据集DataSet。</returns>
		public DataView LoadList(int BlogID)
		{
			DataSet ds	 = new DataSet();
			Connection.Open();

			// The parent table holds this blog's Category rows with Type 'h', with Name renamed to
			// Cname. The Href query keeps only links whose CategoryID is among those same
			// categories.
			string categoryCmd = "select CategoryID,Name as Cname from Category where BlogID = " + BlogID
				+ " and Type = 'h' order by CategoryID";
			string hrefCmd = "select * from Href where BlogID = " + BlogID 
				+ " and CategoryID in (select CategoryID from Category where BlogID = " + BlogID
				+ " and Type = 'h') order by HrefID";

			SqlDataAdapter da1	 = new SqlDataAdapter(categoryCmd,Connection);			
			da1.Fill(ds,"Category");
			// The returned view wraps the Category table; the Href rows are reached from each
			// category row through the relation added below.
			DataView dv	 = new DataView(ds.Tables["Category"]);
			SqlDataAdapter da2	 = new SqlDataAdapter(hrefCmd,Connection);
			da2.Fill(ds,"Href");
			// The subquery above matters here: this Relations.Add overload also creates a
			// foreign-key constraint, which throws if any Href row has a CategoryID with no parent
			// row. Bound controls can call CreateChildView("hrefRelation") on each category row to
			// list its links.
			ds.Relations.Add("hrefRelation",ds.Tables["Category"].Columns["CategoryID"],
				ds.Tables["Href"].Columns["CategoryID"]);
			Connection.Close();
			return dv;
		}

		/// <summary>
		/// 重载方法，根据动态条件获取数据集对象。
		/// </summary>
		/// <param name="BlogID">网志ID</param>
		/// <param name="CategoryID">分类ID</param>
		/// <returns>数据集DataSet。</returns>
		public DataSet LoadList(int BlogID,int CategoryID,int startPage,int pageSize)
		{
			DataSet ds			= new DataSet();
			Connection.Open();

			// BlogID always filters, so 0 selects only rows stored with BlogID 0, while CategoryID
			// 0 means all categories. Fill skips startPage rows and keeps at most pageSize.
			string selectCmd = "select * from Href where BlogID = " + BlogID;
			if(CategoryID != 0)	selectCmd	= selectCmd + " and CategoryID = " + CategoryID;

			SqlDataAdapter da	= new SqlDataAdapter(selectCmd,Connection);
			da.Fill(ds,startPage,pageSize,"Href");
			Connection.Close();
			return ds;
		}
		
		/// <summary>
		/// 根据BlogID获取Count属性。
		/// </summary>
		/// <param name="BlogID">网志ID</param>
		/// <param name="CategoryID">分类ID</param>
		/// <returns>Count属性。</returns>
		public int LoadCount(int BlogID,int CategoryID)
		{
			Connection.Open();
			// Same filter rules as the paged LoadList, so the count covers the rows it pages
			// through.
			string selectCmd		= "select count(*) as count from Href where BlogID = " + BlogID;
			if(CategoryID != 0) selectCmd	= selectCmd + " and CategoryID = " + CategoryID;

			SqlCommand cmd			= new SqlCommand(selectCmd,Connection);
			SqlDataReader reader	= cmd.ExecuteReader();

			int count	 = 0;
			if(reader.Read())
				count = Convert.ToInt32(reader["Count"].ToString());		
			Connection.Close();

			return count;
		}

	}
}
