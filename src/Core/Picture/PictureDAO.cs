/*
 * Reads, writes and counts rows of the Picture table. Each method opens the inherited Connection
 * and closes it in a finally block, so the connection is released even when a command throws.
 * Lists are paged with the highest PictureID first, and deletes by category or blog remove all
 * matching rows in one statement.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Data;

namespace MelraTor.MyBlog.Core.Picture
{
	/// <summary>
	/// PictureDAO 的摘要说明。
	/// </summary>
	public class PictureDAO : DbObject
	{
		/// <summary>
		/// 读取一条记录。
		/// </summary>
		/// <param name="id">数据库ID</param>
		/// <returns>数据库记录</returns>
		public PictureVO Load(int id)
		{
			// When no row matches, the returned object keeps PictureID 0 and null strings.
			PictureVO pictureVO	 = new PictureVO();
			Connection.Open();
			try
			{
				string  selectCmd = "select * from Picture where PictureID = " + id;
				SqlCommand	cmd	  = new SqlCommand(selectCmd,Connection);
				SqlDataReader reader = cmd.ExecuteReader();

				if(reader.Read())
				{
					pictureVO.PictureID	 = Convert.ToInt32(reader["PictureID"].ToString());
					pictureVO.BlogID	 = Convert.ToInt32(reader["BlogID"].ToString());
					pictureVO.CategoryID = Convert.ToInt32(reader["CategoryID"].ToString());
					pictureVO.Subject	 = reader["Subject"].ToString();
					pictureVO.ImageUrl	 = reader["ImageUrl"].ToString();
				}
				reader.Close();
			}
			finally
			{
				Connection.Close();
			}
			
			return pictureVO;
		}

		/// <summary>
		/// 插入一条记录。
		/// </summary>
		/// <param name="pictureVO">实体对象pictureVO</param>
		/// <returns>返回0代表执行失败，返回正整数代表成功。</returns>
		public int Insert(PictureVO pictureVO)
		{
			int result = 0;
			Connection.Open();
			try
			{
				string insertCmd = "insert into Picture(Subject,ImageUrl,BlogID,CategoryID) values(@Subject,@ImageUrl,@BlogID,@CategoryID)";
				SqlCommand cmd	 = new SqlCommand(insertCmd,Connection);
				// The declared sizes cap Subject at 50 and ImageUrl at 200 characters as sent;
				// BlogID and CategoryID go in as given, 0 included.
				cmd.Parameters.Add(new SqlParameter("@Subject",SqlDbType.NVarChar,50));
				cmd.Parameters.Add(new SqlParameter("@ImageUrl",SqlDbType.NVarChar,200));
				cmd.Parameters.Add(new SqlParameter("@BlogID",SqlDbType.Int,4));
				cmd.Parameters.Add(new SqlParameter("@CategoryID",SqlDbType.Int,4));
			
				cmd.Parameters["@Subject"].Value		= pictureVO.Subject;
				cmd.Parameters["@ImageUrl"].Value		= pictureVO.ImageUrl;
				cmd.Parameters["@BlogID"].Value			= pictureVO.BlogID;
				cmd.Parameters["@CategoryID"].Value		= pictureVO.CategoryID;

				result	= cmd.ExecuteNonQuery();
			}
			finally
			{
				Connection.Close();
			}
		
			return result;
		}

		/// <summary>
		/// 修改一条记录。
		/// </summary>
		/// <param name="pictureVO">实体对象pictureVO</param>
		/// <returns>返回0代表执行失败，返回正整数代表成功。</returns>
		public int Update(PictureVO pictureVO)
		{
			int result = 0;
			Connection.Open();
			try
			{
				// Only Subject and ImageUrl change; the picture keeps its blog and category, and
				// an unknown PictureID yields 0.
				string updateCmd = "update Picture set "
					+ "Subject = @Subject,ImageUrl = @ImageUrl "
					+ "where PictureID = @PictureID";

				SqlCommand cmd	 = new SqlCommand(updateCmd,Connection);
				cmd.Parameters.Add(new SqlParameter("@Subject",SqlDbType.NVarChar,50));
				cmd.Parameters.Add(new SqlParameter("@ImageUrl",SqlDbType.NVarChar,200));
				cmd.Parameters.Add(new SqlParameter("@PictureID",SqlDbType.Int,4));
			
				cmd.Parameters["@Subject"].Value	= pictureVO.Subject;
				cmd.Parameters["@ImageUrl"].Value	= pictureVO.ImageUrl;
				cmd.Parameters["@PictureID"].Value	= pictureVO.PictureID;
				result	= cmd.ExecuteNonQuery();
			}
			finally
			{
				Connection.Close();
			}
		
			return result;
		}

		/// <summary>
		/// 删除一条记录。
		/// </summary>
		/// <param name="id">数据库ID</param>
		/// <returns>返回0代表执行失败，返回正整数代表成功。</returns>
		public int Delete(int id)
		{
			int result = 0;
			Connection.Open();
			try
			{
				string deleteCmd = "delete from Picture where PictureID = " + id;
				SqlCommand cmd	 = new SqlCommand(deleteCmd,Connection);
				result			= cmd.ExecuteNonQuery();
			}
			finally
			{
				Connection.Close();
			}
		
			return result;
		}

		/// <summary>
		/// 删除分类支持数据
		/// </summary>
		/// <param name="CategoryID">分类ID</param>
		/// <returns>返回0代表执行失败，返回正整数代表成功。</returns>
		public int DeleteC(int CategoryID)
		{
			int result = 0;
			Connection.Open();
			try
			{
				// Removes every picture in the category; returns the row count, 0 if none matched.
				string deleteCmd = "delete from Picture where CategoryID = " + CategoryID;
				SqlCommand cmd	 = new SqlCommand(deleteCmd,Connection);
				result			= cmd.ExecuteNonQuery();
			}
			finally
			{
				Connection.Close();
			}
		
			return result;
		}

		/// <summary>
		/// 删除网志支持数据
		/// </summary>
		/// <param name="BlogID">网志ID</param>
		/// <returns>返回0代表执行失败，返回正整数代表成功。</returns>
		public int DeleteB(int BlogID)
		{
			int result = 0;
			Connection.Open();
			try
			{
				string deleteCmd = "delete from Picture where BlogID = " + BlogID;
				SqlCommand cmd	 = new SqlCommand(deleteCmd,Connection);
				result			= cmd.ExecuteNonQuery();
			}
			finally
			{
				Connection.Close();
			}
		
			return result;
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
			try
			{
				// BlogID always filters, while CategoryID 0 means all categories. Example:
				// startPage 20 with pageSize 10 skips the 20 highest-ID matches and returns the
				// next 10, because the offset counts records, not pages.
				string selectCmd = "select * from Picture where BlogID = " + BlogID;
				if(CategoryID != 0) selectCmd = selectCmd + " and CategoryID = " + CategoryID;
				selectCmd	= selectCmd + " order by PictureID desc";

				SqlDataAdapter	da = new SqlDataAdapter(selectCmd,Connection);
		
				da.Fill(ds,startPage,pageSize,"Picture");
			}
			finally
			{
				Connection.Close();
			}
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
			int count				= 0;
			Connection.Open();
			try
			{
				// Uses the same filters as LoadList, so the count covers the rows it pages
				// through.
				string selectCmd		= "select count(*) as count from Picture where BlogID = " + BlogID;
				if(CategoryID != 0)		selectCmd	= selectCmd + " and CategoryID = " + CategoryID;
				SqlCommand cmd			= new SqlCommand(selectCmd,Connection);
				SqlDataReader reader	= cmd.ExecuteReader();

				if(reader.Read())
					count = Convert.ToInt32(reader["count"].ToString());
				reader.Close();
			}
			finally
			{
				Connection.Close();
			}

			return count;
		}
	}
}
