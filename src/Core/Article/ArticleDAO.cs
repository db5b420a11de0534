/*
 * Reads and writes rows of the Article table, and keeps the per-blog counters in the Blog table
 * and the article's feedback rows in step when articles are added or removed. Every method opens
 * the Connection it inherits from DbObject, runs its statements and closes it again before
 * returning, so calls into other DAOs are made only after that Close. Delete and Insert chain into
 * BlogDAO and FeedBackDAO and add those affected-row counts to their own. LoadList and LoadCount
 * apply the same optional filters, so a page of results and its total agree.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace MelraTor.MyBlog.Core.Article
{
	/// <summary>
	/// 描述 ：ArticleDAO
	/// </summary>
	public class ArticleDAO: DbObject
	{
		#region Method
		/// <summary>
		/// 删除文章
		/// </summary>
		/// <param name="id">主键值</param>
		/// <returns>影响条数</returns>
		public int Delete(int id)
		{
			// Load runs before the delete because BlogID and CategoryID can no longer be read once
			// the row is gone. It also has to finish before Connection.Open below, since Load
			// opens and closes this same connection itself. If no article has this id, Load
			// returns an ArticleVO with zero ids, the delete affects 0 rows and the follow-up
			// block is skipped.
			ArticleVO articleVO = Load(id);

			int Count = 0;
			Connection.Open();
			
			string SqlCommand = "delete from Article where ArticleID = " + id;
			SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
			Count = cmd.ExecuteNonQuery();
			Connection.Close();

			//删除相关该文章的信息
			if(Count > 0)
			{
				//更变博客信息 数量变化
				MelraTor.MyBlog.Core.Blog.BlogDAO blogDAO = new MelraTor.MyBlog.Core.Blog.BlogDAO();
				//留言信息DAO
				MelraTor.MyBlog.Core.FeedBack.FeedBackDAO feedBackDAO = new MelraTor.MyBlog.Core.FeedBack.FeedBackDAO();

				//修改博客文章数量 减 1 ,修改博客留言数量 减 该信息留言数量
				Count += blogDAO.DeleteArticle(articleVO.BlogID,1);
				// The feedback count must be read here, before feedBackDAO.Delete removes those
				// rows, or zero would be subtracted from the blog total. Count ends as the sum of
				// every step: one article, two Blog updates and, say, 4 feedback rows give 1 + 1 +
				// 1 + 4 = 7.
				Count += blogDAO.DeleteFeedBack(articleVO.BlogID,feedBackDAO.LoadCount(articleVO.BlogID,articleVO.CategoryID,id,"a",""));

				//删除该文章的所有留言
				Count += feedBackDAO.Delete(id,"a");
			}
			return Count;
		}
		/// <summary>
		/// 根据分类删除文章
		/// </summary>
		/// <param name="CategoryID">分类ID</param>
		/// <returns>影响条数</returns>
		public int DeleteC(int CategoryID)
		{
			int Count = 0;
			Connection.Open();
			
			// Removes only the Article rows of this category. Unlike Delete, it leaves Blog
			// counters and feedback rows unchanged and returns just the number of rows deleted.
			string SqlCommand = "delete from Article where CategoryID = " + CategoryID;
			SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
			Count = cmd.ExecuteNonQuery();
			Connection.Close();
			return Count;
		}
		/// <summary>
		/// 根据博客ID删除文章
		/// </summary>
		/// <param name="BlogID">博客ID</param>
		/// <returns></returns>
		public int DeleteB(int BlogID)
		{
			int Count = 0;
			Connection.Open();
			
			// Same as DeleteC but selects by BlogID. BlogDAO.Delete calls it once the Blog row
			// itself has been removed.
			string SqlCommand = "delete from Article where BlogID = " + BlogID;
			SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
			Count = cmd.ExecuteNonQuery();
			Connection.Close();
			return Count;
		}
		/// <summary>
		/// 插入文章
		/// </summary>
		/// <param name="articleVO"></param>
		/// <returns>影响条数</returns>
		public int Insert(ArticleVO articleVO)
		{
			int Count = 0;
			Connection.Open();

			string SqlCommand;

			// View and FeedBack start at 0. CategoryID and BlogID are written into the statement
			// as integers, while the three text fields go through parameters.
			SqlCommand = "insert into Article([Subject],Content,[Time],[View],FeedBack,CategoryID,BlogID) values(@Subject,@Content,@Time,0,0," + articleVO.CategoryID + "," + articleVO.BlogID + ")";

			SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
			// A SqlParameter whose Value is null counts as not supplied, so ?? turns a missing
			// Subject, Content or Time into an empty string.
			cmd.Parameters.Add(new SqlParameter("@Subject",articleVO.Subject ?? ""));
			cmd.Parameters.Add(new SqlParameter("@Content",articleVO.Content ?? ""));
			cmd.Parameters.Add(new SqlParameter("@Time",articleVO.Time ?? ""));
			Count = cmd.ExecuteNonQuery();

			Connection.Close();

			//更变相关信息
			if(Count > 0)
			{
				//修改博客信息，增加文章数量
				MelraTor.MyBlog.Core.Blog.BlogDAO blogDAO = new MelraTor.MyBlog.Core.Blog.BlogDAO();
				// On success the result is 2: one inserted article plus one Blog row whose
				// articleCount went up by one.
				Count += blogDAO.InsertArticle(articleVO.BlogID);
			}

			return Count;
		}
		/// <summary>
		/// 载入一条记录对象
		/// </summary>
		/// <param name="id">主键值</param>
		/// <returns>记录对象</returns>
		public ArticleVO Load(int id)
		{
			Connection.Open();
			
			string SqlCommand = "select * from Article where ArticleID = " + id ;
			SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
			SqlDataReader dr = cmd.ExecuteReader();
			
			ArticleVO articleVO= new ArticleVO();
			// If no row matches, the ArticleVO keeps its defaults: ArticleID 0, the other ids 0
			// and null strings.
			if (dr.Read())
			{				
				//载入文章内容
				articleVO.ArticleID = Convert.ToInt32(dr["ArticleID"].ToString());
				articleVO.BlogID = Convert.ToInt32(dr["BlogID"].ToString());
				articleVO.Subject = dr["Subject"].ToString();
				articleVO.Content = dr["Content"].ToString();
				articleVO.Time = dr["Time"].ToString();
				articleVO.View = Convert.ToInt32(dr["View"].ToString());
				articleVO.FeedBack = Convert.ToInt32(dr["FeedBack"].ToString());
				articleVO.CategoryID = Convert.ToInt32(dr["CategoryID"].ToString());
			}
			dr.Close();
			Connection.Close();

			return articleVO;
		}
		/// <summary>
		/// 载入文章列表
		/// </summary>
		/// <param name="BlogID"></param>
		/// <param name="CategoryID"></param>
		/// <param name="startPage">开始数据项</param>
		/// <param name="pageSize">共返回多少条数据项</param>
		/// <param name="key">载入条件的关键字</param>
		/// <param name="time">搜索按月</param>
		/// <returns>DataSet</returns>
		public DataSet LoadList(int BlogID,int CategoryID,int startPage,int pageSize,string key, string time)
		{
			Connection.Open();
			DataSet ds = new DataSet();
			
			// "where 1=1" lets each optional filter below be appended as " and ..." without
			// tracking which condition comes first. A BlogID or CategoryID of 0, or an empty key
			// or time, each mean that filter is left out.
			string SqlCommand = "select * from Article where 1=1";
			
			if(BlogID != 0)
				SqlCommand = SqlCommand + " and BlogID = " + BlogID;

			if(CategoryID != 0)
				SqlCommand = SqlCommand + " and CategoryID = " + CategoryID;
			
			if(key != "")
				SqlCommand = SqlCommand + " and (Subject like @Key or Content like @Key)";
			
			if(time != "")
				SqlCommand = SqlCommand + " and [time] like @Time";

			SqlCommand = SqlCommand + " order by ArticleID desc";
			
			SqlDataAdapter myCommand = new SqlDataAdapter(SqlCommand,Connection);
			// Key and time are wrapped in % so they match anywhere inside the text; key "net"
			// finds a subject "dotnet tips".
			myCommand.SelectCommand.Parameters.Add(new SqlParameter("@Key","%" + key + "%"));
			myCommand.SelectCommand.Parameters.Add(new SqlParameter("@Time","%" + time + "%"));
			// startPage is the zero-based index of the first row to keep, not a page number. With
			// startPage 20 and pageSize 10, the adapter skips the first 20 rows of the
			// newest-first order and fills "Article" with the next 10.
			myCommand.Fill(ds,startPage,pageSize,"Article");
			Connection.Close();

			return ds;
		}
		/// <summary>
		/// 载入文章月
		/// </summary>
		/// <param name="BlogID"></param>
		public DataSet LoadMonth(int BlogID)
		{
			DataSet ds = new DataSet();
			Connection.Open();

			// Groups by the first seven characters of the Time text. If Time starts with a
			// four-digit year, a dash and a two-digit month, each group is one month with its
			// article count, newest first by string order. The result table is named "ArticleDoc".
			string SqlCommand = "select left([time],7) as [time],Count(*) as count from Article where BlogID = @BlogID group by left([time],7) order by left([time],7) desc";

			SqlDataAdapter myCommand = new SqlDataAdapter(SqlCommand,Connection);
			myCommand.SelectCommand  = new SqlCommand(SqlCommand,Connection);
			myCommand.SelectCommand.Parameters.Add(new SqlParameter("@BlogID",BlogID));
			myCommand.Fill(ds,"ArticleDoc");
			Connection.Close();

			return ds;
		}
		/// <summary>
		/// 增加浏览数量
		/// </summary>
		/// <param name="id">文章ID值</param>
		/// <returns>影响条数</returns>
		public int View(int id)
		{
			int Count = 0;
			Connection.Open();
			
			// The increment happens inside the UPDATE, so no read is needed first. The result is 1
			// when the article exists and 0 otherwise; FeedBack and DFeedBack below work the same
			// way on the FeedBack column.
			string SqlCommand = "update Article set [View] = [View] + 1 where ArticleID = " + id;
			SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
			Count = cmd.ExecuteNonQuery();
			Connection.Close();

			return Count;
		}
		/// <summary>
		/// 增加回复数量
		/// </summary>
		/// <param name="id">文章ID值</param>
		/// <returns>影响条数</returns>
		public int FeedBack(int id)
		{
			int Count = 0;
			Connection.Open();
			
			string SqlCommand = "update Article set FeedBack = FeedBack + 1 where ArticleID = " + id;
			SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
			Count = cmd.ExecuteNonQuery();
			Connection.Close();

			return Count;
		}
		/// <summary>
		/// 减少回复数量
		/// </summary>
		/// <param name="id">文章ID值</param>
		/// <returns>影响条数</returns>
		public int DFeedBack(int id)
		{
			int Count = 0;
			Connection.Open();
			
			string SqlCommand = "update Article set FeedBack = FeedBack - 1 where ArticleID = " + id;
			SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
			Count = cmd.ExecuteNonQuery();
			Connection.Close();

			return Count;
		}

		/// <summary>
		/// 获取记录条数
		/// </summary>
		/// <param name="BlogID"></param>
		/// <param name="CategoryID"></param>
		/// <param name="key">载入条件的关键字</param>
		/// <param name="time">搜索按月</param>
		/// <returns>int</returns> 
		public int LoadCount(int BlogID,int CategoryID,string key, string time)
		{
			int Count = 0;
			Connection.Open();
			// Uses the same filters as LoadList, so with equal arguments this gives the total that
			// LoadList pages through. count(*) always returns one row, so Count is 0 only when no
			// articles match.
			string SqlCommand = "select count(*) as count from Article where 1=1";

			if(BlogID != 0)
				SqlCommand = SqlCommand + " and BlogID = " + BlogID;

			if(CategoryID != 0)
				SqlCommand = SqlCommand + " and CategoryID = " + CategoryID;

			if(key != "")
				SqlCommand = SqlCommand + " and (Subject like @Key or Content like @Key)";

			if(time != "")
				SqlCommand = SqlCommand + " and [time] like @Time";

			SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
			cmd.Parameters.Add(new SqlParameter("@Key","%" + key + "%"));
			cmd.Parameters.Add(new SqlParameter("@Time","%" + time + "%"));
			
			SqlDataReader dr = cmd.ExecuteReader();

			if(dr.Read())
				Count = Convert.ToInt32(dr["Count"].ToString());
				
			Connection.Close();

			return Count;
		}
		/// <summary>
		/// 更新文章
		/// </summary>
		/// <param name="articleVO">更新之后的记录</param>
		/// <returns>影响条数</returns>
		public int Update(ArticleVO articleVO)
		{
			int Count = 0;

			Connection.Open();

			// Only Subject, Content and Time change; View, FeedBack, CategoryID, BlogID and the
			// Blog counters keep their values. Returns 0 when no article has articleVO.ArticleID.
			string SqlCommand = "update Article set [Subject] = @Subject,Content = @Content,[Time] = @Time where ArticleID = " + articleVO.ArticleID;

			SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
			cmd.Parameters.Add(new SqlParameter("@Subject",articleVO.Subject ?? ""));
			cmd.Parameters.Add(new SqlParameter("@Content",articleVO.Content ?? ""));
			cmd.Parameters.Add(new SqlParameter("@Time",articleVO.Time ?? ""));
			Count = cmd.ExecuteNonQuery();

			Connection.Close();

			return Count;
		}
		#endregion
	}
}
