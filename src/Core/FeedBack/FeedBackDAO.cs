/*
 * Reads, writes and counts rows of the FeedBack table. Every method opens the inherited Connection
 * on entry and closes it before returning. Insert and the single-row Delete also update other
 * tables after the FeedBack row changes: they call the Essay or Article DAO, chosen by the row's
 * Category, and then the Blog DAO. Those calls' return values are added to the affected-row count.
 * The bulk deletes, lists and counts touch only FeedBack, and in their filters a 0 ID or an empty
 * string means "no filter".
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Data;

namespace MelraTor.MyBlog.Core.FeedBack
{
	/// <summary>
	/// FeedBackDAO 的摘要说明。
	/// </summary>
	public class FeedBackDAO : DbObject
	{
		/// <summary>
		/// 读取一条记录。
		/// </summary>
		/// <param name="id">数据库ID</param>
		/// <returns>数据库记录</returns>
		public FeedBackVO Load(int id)
		{
			// The object is returned even when no row matches, with its integers at 0 and its
			// strings null, so a missing row shows up as FeedBackID 0.
			FeedBackVO feedBackVO	 = new FeedBackVO();
			Connection.Open();
			try
			{
				string  selectCmd = "select * from FeedBack where FeedBackID = " + id;
				SqlCommand	cmd	  = new SqlCommand(selectCmd,Connection);
				SqlDataReader reader = cmd.ExecuteReader();

				if(reader.Read())
				{
					feedBackVO.FeedBackID	 = Convert.ToInt32(reader["FeedBackID"].ToString());
					feedBackVO.BlogID		 = Convert.ToInt32(reader["BlogID"].ToString());
					feedBackVO.Subject		 = reader["Subject"].ToString();
					feedBackVO.Content		 = reader["Content"].ToString();
					feedBackVO.ContentID	 = Convert.ToInt32(reader["ContentID"].ToString());
					feedBackVO.Category		 = reader["Category"].ToString();
					feedBackVO.Time			 = reader["Time"].ToString();
					feedBackVO.CategoryID	 = Convert.ToInt32(reader["CategoryID"].ToString());
					feedBackVO.Username		 = reader["Username"].ToString();
					feedBackVO.Url			 = reader["Url"].ToString();
				}
				reader.Close();
			}
			finally
			{
				Connection.Close();
			}
			
			return feedBackVO;
		}

		/// <summary>
		/// 插入一条记录。
		/// </summary>
		/// <param name="feedBackVO">实体对象feedBackVO</param>
		/// <returns>返回0代表执行失败，返回正整数代表成功。</returns>
		public int Insert(FeedBackVO feedBackVO)
		{
			int result		= 0;
			Connection.Open();
			try
			{
				string insertCmd = "insert into FeedBack(Subject,Content,[Time],ContentID,Category,CategoryID,BlogID,Username,Url) "
					+ "values(@Subject,@Content,@Time,@ContentID,@Category,@CategoryID,@BlogID,@Username,@Url)";
				SqlCommand cmd	 = new SqlCommand(insertCmd,Connection);
				// A null string property is sent as "" so every parameter carries a value; the
				// integer properties go in as they are, 0 included.
				cmd.Parameters.AddWithValue("@Subject",		feedBackVO.Subject == null ? "" : feedBackVO.Subject);
				cmd.Parameters.AddWithValue("@Content",		feedBackVO.Content == null ? "" : feedBackVO.Content);
				cmd.Parameters.AddWithValue("@Time",		feedBackVO.Time == null ? "" : feedBackVO.Time);
				cmd.Parameters.AddWithValue("@ContentID",	feedBackVO.ContentID);
				cmd.Parameters.AddWithValue("@Category",	feedBackVO.Category == null ? "" : feedBackVO.Category);
				cmd.Parameters.AddWithValue("@CategoryID",	feedBackVO.CategoryID);
				cmd.Parameters.AddWithValue("@BlogID",		feedBackVO.BlogID);
				cmd.Parameters.AddWithValue("@Username",	feedBackVO.Username == null ? "" : feedBackVO.Username);
				cmd.Parameters.AddWithValue("@Url",			feedBackVO.Url == null ? "" : feedBackVO.Url);
				result			= cmd.ExecuteNonQuery();
			}
			finally
			{
				Connection.Close();
			}
			// Follow-up calls run only when the insert affected a row, and only after this method
			// has closed its Connection.
			if(result > 0)
			{
				// Category "e" goes to EssayDAO.FeedBack and "a" to ArticleDAO.FeedBack, both
				// keyed by ContentID. Any other value, null included, skips this step but still
				// reaches the Blog call. Example: if each call returns 1, an "e" feedback yields 3
				// and an "x" one yields 2.
				switch(feedBackVO.Category)
				{
					case "e":
						MelraTor.MyBlog.Core.Essay.EssayDAO eDAO = new MelraTor.MyBlog.Core.Essay.EssayDAO();
						result = result + eDAO.FeedBack(feedBackVO.ContentID);
						break;
					case "a":
						MelraTor.MyBlog.Core.Article.ArticleDAO aDAO = new MelraTor.MyBlog.Core.Article.ArticleDAO();
						result = result + aDAO.FeedBack(feedBackVO.ContentID);
						break;
				}
				MelraTor.MyBlog.Core.Blog.BlogDAO bDAO = new MelraTor.MyBlog.Core.Blog.BlogDAO();
				result = result + bDAO.InsertFeedBack(feedBackVO.BlogID);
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
			int result		= 0;
			// The row is loaded before Connection.Open because Load opens and closes the same
			// Connection itself, and SqlConnection.Open throws on a connection that is already
			// open. Its Category, ContentID and BlogID are still needed after the row is gone. For
			// an unknown id, Load yields an empty object, the delete affects 0 rows and no
			// follow-up call runs.
			FeedBackVO feedbackVO	= Load(id);
			Connection.Open();
			string deleteCmd = "delete from FeedBack where FeedBackID = " + id;
			SqlCommand cmd	 = new SqlCommand(deleteCmd,Connection);
			result			= cmd.ExecuteNonQuery();
			Connection.Close();
			// Mirrors Insert: DFeedBack on the Essay or Article DAO by Category, then
			// BlogDAO.DeleteFeedBack with the BlogID and 1, each adding its return value to
			// result.
			if(result > 0)
			{
				switch(feedbackVO.Category)
				{
					case "e":
						MelraTor.MyBlog.Core.Essay.EssayDAO eDAO = new MelraTor.MyBlog.Core.Essay.EssayDAO();
						result = result + eDAO.DFeedBack(feedbackVO.ContentID); 
						break;
					case "a":
						MelraTor.MyBlog.Core.Article.ArticleDAO aDAO = new MelraTor.MyBlog.Core.Article.ArticleDAO();
						result = result + aDAO.DFeedBack(feedbackVO.ContentID);
						break;
				}
				MelraTor.MyBlog.Core.Blog.BlogDAO bDAO = new MelraTor.MyBlog.Core.Blog.BlogDAO();
				result = result + bDAO.DeleteFeedBack(feedbackVO.BlogID,1);
			}
		
			return result;
		}

		/// <summary>
		/// 删除一条记录。
		/// </summary>
		/// <param name="contentID">删除文章ID</param>
		/// <param name="Category">文章类型</param>
		/// <returns>返回0代表执行失败，返回正整数代表成功。</returns>
		public int Delete(int contentID,string Category)
		{
			// Removes every feedback row for one content item of one category in a single
			// statement, and makes no follow-up calls to the Essay, Article or Blog DAOs. A null
			// Category is sent as "", which matches only rows whose Category is empty.
			int result		= 0;
			Connection.Open();
			string deleteCmd = "delete from FeedBack where contentID = " 
				+ contentID + " and Category = @Category";
			SqlCommand cmd	 = new SqlCommand(deleteCmd,Connection);
			cmd.Parameters.AddWithValue("@Category", Category == null ? "" : Category);
			result			= cmd.ExecuteNonQuery();
			Connection.Close();
		
			return result;
		}

		/// <summary>
		/// 删除分类支持数据
		/// </summary>
		/// <param name="CategoryID">分类ID</param>
		/// <returns>返回0代表执行失败，返回正整数代表成功。</returns>
		public int DeleteC(int CategoryID)
		{
			// Bulk delete by CategoryID with no follow-up calls; returns the number of rows
			// removed, 0 when none matched.
			int result		= 0;
			Connection.Open();
			string deleteCmd = "delete from FeedBack where CategoryID = " + CategoryID;
			SqlCommand cmd	 = new SqlCommand(deleteCmd,Connection);
			result			= cmd.ExecuteNonQuery();
			Connection.Close();
		
			return result;
		}

		/// <summary>
		/// 删除用户支持数据
		/// </summary>
		/// <param name="blogID">用户ID</param>
		/// <returns>返回0代表执行失败，返回正整数代表成功。</returns>
		public int DeleteB(int blogID)
		{
			int result		= 0;
			Connection.Open();
			string deleteCmd = "delete from FeedBack where blogID = " + blogID;
			SqlCommand cmd	 = new SqlCommand(deleteCmd,Connection);
			result			= cmd.ExecuteNonQuery();
			Connection.Close();
		
			return result;
		}

		/// <summary>
		/// 根据动态条件获取数据集对象。
		/// </summary>
		/// <param name="BlogID">网志ID</param>
		/// <param name="ContentID">文章ID</param>
		/// <param name="Category">分类名称</param>
		/// <param name="key">关键字</param>
		/// <returns>数据集DataSet。</returns>
		public DataSet LoadList(int BlogID,int ContentID,string Category,string key)
		{
			DataSet ds = new DataSet();
			Connection.Open();

            //条件组合
			string selectCmd = "select * from FeedBack where 1=1";
			// The "where 1=1" prefix lets each optional filter start with " and". A null Category
			// or key is not equal to "", so it still adds its filter: Category then matches "" and
			// the key becomes "%%".
			if(BlogID != 0)		selectCmd = selectCmd + " and BlogID = " + BlogID;
			if(ContentID != 0)	selectCmd = selectCmd + " and ContentID = " + ContentID;
			if(Category != "")	selectCmd = selectCmd + " and Category = @Category";

			// Example: BlogID 3, ContentID 0, Category "e" and key "abc" append " and BlogID = 3
			// and Category = @Category and (Subject like @Key or Content like @Key)", with @Key
			// bound to "%abc%".
			if(key != "")		selectCmd = selectCmd + " and (Subject like @Key or Content like @Key)";

			selectCmd	= selectCmd + " order by FeedBackID desc";

			SqlDataAdapter da = new SqlDataAdapter(selectCmd,Connection);
			// Parameters are added under the same tests that put their placeholders into the text,
			// so both must change together.
			if(Category != "")	da.SelectCommand.Parameters.AddWithValue("@Category", Category == null ? "" : Category);
			if(key != "")		da.SelectCommand.Parameters.AddWithValue("@Key", "%" + key + "%");
			da.Fill(ds,"FeedBack");
			Connection.Close();
			return ds;
		}

		/// <summary>
		/// 重载方法，根据BlogID分页获取数据集对象。
		/// </summary>
		/// <param name="BlogID">网志ID</param>
		/// <param name="startPage">起始记录</param>
		/// <param name="pageSize">记录数</param>
		/// <returns>数据集DataSet。</returns>
		public DataSet LoadList(int BlogID,int startPage,int pageSize)
		{
			DataSet ds	 = new DataSet();
			Connection.Open();
			string selectCmd	 = "select * from FeedBack where BlogID = " + BlogID + " order by [time] desc";
			SqlDataAdapter da	 = new SqlDataAdapter(selectCmd,Connection);
			// startPage is a zero-based record offset, not a page number. Fill skips that many
			// rows on the client and keeps at most pageSize, so 20 and 10 return rows 21 to 30 in
			// descending time order.
			da.Fill(ds,startPage,pageSize,"FeedBack");
			Connection.Close();
			return ds;
		}
		
		/// <summary>
		/// 重载方法，根据BlogID获取Count属性。
		/// </summary>
		/// <param name="BlogID">网志ID</param>
		/// <returns>返回网志评论总数。</returns>
		public int LoadCount(int BlogID)
		{
			int result		= 0;
			Connection.Open();
			string selectCmd = "select count(*) as count from FeedBack where BlogID = " + BlogID;
			SqlCommand cmd	 = new SqlCommand(selectCmd,Connection);
			SqlDataReader reader = cmd.ExecuteReader();
			// "Count" finds the column aliased "count" because the reader's name lookup falls back
			// to a case-insensitive match.
			if(reader.Read())
				result = Convert.ToInt32(reader["Count"].ToString());		
			Connection.Close();

			return result;
		}

		/// <summary>
		/// 重载方法，根据动态条件获取Count属性。
		/// </summary>
		/// <param name="BlogID">网志ID</param>
		/// <param name="CategoryID">分类类别ID</param>
		/// <param name="ContentID">文章ID</param>
		/// <param name="Category">分类类别</param>
		/// <returns>返回自定义条件下的网志评论总数。</returns>
		public int LoadCount(int BlogID,int CategoryID,int ContentID,string Category,string key)
		{
			int result		= 0;
			Connection.Open();

			// Same filter rules as the four-argument LoadList, plus a CategoryID filter that
			// LoadList lacks, so with a nonzero CategoryID the count and that list can cover
			// different rows.
			string selectCmd = "select count(*) as count from FeedBack where 1=1";
			if(BlogID != 0)			selectCmd	= selectCmd + " and BlogID = " + BlogID;
			if(CategoryID != 0)		selectCmd	= selectCmd + " and CategoryID = " + CategoryID;
			if(ContentID != 0)		selectCmd	= selectCmd + " and ContentID = " + ContentID;
			if(Category != "")		selectCmd	= selectCmd + " and Category = @Category";
			if(key != "")			selectCmd	= selectCmd + " and (Subject like @Key or Content like @Key)";

			SqlCommand cmd	 = new SqlCommand(selectCmd,Connection);
			if(Category != "")		cmd.Parameters.AddWithValue("@Category", Category == null ? "" : Category);
			if(key != "")			cmd.Parameters.AddWithValue("@Key", "%" + key + "%");
			SqlDataReader reader = cmd.ExecuteReader();
			if(reader.Read())
				result = Convert.ToInt32(reader["Count"].ToString());		
			Connection.Close();

			return result;
		}

		
	}
}
