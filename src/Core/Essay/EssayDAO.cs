/*
 * Stores essays in the Essay table and keeps the owning blog's counters in step through BlogDAO.
 * EssayVO carries one row, and each EssayDAO method opens the inherited Connection, runs its
 * statements and closes it. Insert starts the view and feedback counters at 0 and raises the
 * blog's essay count. Delete removes an essay, lowers the blog's essay and feedback counts, and
 * deletes the essay's feedback. The list and count methods add a filter only for a nonzero ID or a
 * non-empty text. The archive methods read the month or day from the first 7 or 10 characters of
 * the Time text.
 */
namespace MelraTor.MyBlog.Core.Essay
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using MelraTor.MyBlog.Core.Blog;
	using MelraTor.MyBlog.Core.FeedBack;

	/// <summary>
	/// One Essay row; Time is kept as the text that ToString gives for the column.
	/// </summary>
	public class EssayVO {
		private int essayID;
		private string subject;
		private string content;
		private string time;
		private int view;
		private int feedBack;
		private int categoryID;
		private int blogID;

		public EssayVO() {
		}

		public int EssayID {
			get {return essayID;}
			set {essayID = value;}
		}

		public string Subject {
			get {return subject;}
			set {subject = value;}
		}

		public string Content {
			get {return content;}
			set {content = value;}
		}

		public string Time {
			get {return time;}
			set {time = value;}
		}

		public int View {
			get {return view;}
			set {view = value;}
		}

		public int FeedBack {
			get {return feedBack;}
			set {feedBack = value;}
		}

		public int CategoryID {
			get {return categoryID;}
			set {categoryID = value;}
		}

		public int BlogID {
			get {return blogID;}
			set {blogID = value;}
		}
	}

	public class EssayDAO : DbObject{
		public EssayDAO() {
		}

		/// <summary>
		/// Returns an object with EssayID 0 when no row matches.
		/// </summary>
		public EssayVO Load(int id) {
			Connection.Open();
			String sql = "select * from Essay where EssayID = " + id ;
			SqlCommand cmd = new SqlCommand(sql,Connection);
			SqlDataReader dr = cmd.ExecuteReader();
			EssayVO essayVO = new EssayVO();
			if(dr.Read()){
				essayVO.EssayID = Convert.ToInt32(dr["EssayID"].ToString());
				essayVO.BlogID = Convert.ToInt32(dr["BlogID"].ToString());
				essayVO.Subject = dr["Subject"].ToString();
				essayVO.Content = dr["Content"].ToString();
				essayVO.Time = dr["Time"].ToString();
				essayVO.View = Convert.ToInt32(dr["View"].ToString());
				essayVO.FeedBack = Convert.ToInt32(dr["FeedBack"].ToString());
				essayVO.CategoryID = Convert.ToInt32(dr["CategoryID"].ToString());
			}

			dr.Close();
			Connection.Close();

			return essayVO;
		}

		/// <summary>
		/// View and FeedBack are written as literal zeros. The return value adds the rows inserted
		/// to the result of BlogDAO.InsertEssay, for example 1 + 1 = 2; the new EssayID is not
		/// returned. The blog counter is raised while this connection is still open.
		/// </summary>
		public int Insert(EssayVO essayVO) {
			int result = 0;

			Connection.Open();

			String sql = "insert into Essay([Subject],Content,[Time],[View],FeedBack,CategoryID,BlogID) values(@Subject,@Content,@Time,0,0," + essayVO.CategoryID + ","+ essayVO.BlogID + ")";
			SqlCommand cmd = new SqlCommand(sql, Connection);
			cmd.Parameters.AddWithValue("@Subject", essayVO.Subject ?? "");
			cmd.Parameters.AddWithValue("@Content", essayVO.Content ?? "");
			cmd.Parameters.AddWithValue("@Time", essayVO.Time ?? "");
			result = cmd.ExecuteNonQuery();

			if (result > 0) {
				BlogDAO b = new BlogDAO();
				result += b.InsertEssay(essayVO.BlogID);
			}

			Connection.Close();

			return result;
		}

		/// <summary>
		/// Rewrites only the subject, content and time; the category, blog and counters are left
		/// unchanged.
		/// </summary>
		public int Update(EssayVO essayVO) {
			int result = 0;

			Connection.Open();

			String sql = "update Essay set [Subject] = @Subject,Content = @Content,[Time] = @Time where EssayID = " + essayVO.EssayID;
			SqlCommand cmd = new SqlCommand(sql, Connection);
			cmd.Parameters.AddWithValue("@Subject", essayVO.Subject ?? "");
			cmd.Parameters.AddWithValue("@Content", essayVO.Content ?? "");
			cmd.Parameters.AddWithValue("@Time", essayVO.Time ?? "");
			result = cmd.ExecuteNonQuery();

			Connection.Close();

			return result;
		}

		/// <summary>
		/// Adds one to the view counter on each call; returns the rows affected, which is 0 for an
		/// unknown ID.
		/// </summary>
		public int View(int id) {
			int result = 0;

			Connection.Open();

			String sql = "update Essay set [View] = [View] + 1 where EssayID = " + id;
			SqlCommand cmd = new SqlCommand(sql, Connection);
			result = cmd.ExecuteNonQuery();

			Connection.Close();

			return result;
		}

		public int FeedBack(int id) {
			int result = 0;

			Connection.Open();

			String sql = "update Essay set FeedBack = FeedBack + 1 where EssayID = " + id;
			SqlCommand cmd = new SqlCommand(sql, Connection);
			result = cmd.ExecuteNonQuery();

			Connection.Close();

			return result;
		}

		/// <summary>
		/// The counterpart of FeedBack: lowers the feedback counter by one.
		/// </summary>
		public int DFeedBack(int id) {
			int result = 0;

			Connection.Open();

			String sql = "update Essay set FeedBack = FeedBack - 1 where EssayID = " + id;
			SqlCommand cmd = new SqlCommand(sql, Connection);
			result = cmd.ExecuteNonQuery();

			Connection.Close();

			return result;
		}

		/// <summary>
		/// The essay is loaded first because its BlogID and CategoryID are needed after the row is
		/// gone. The blog's essay count drops by exactly one. The feedback count is evaluated as an
		/// argument before DeleteFeedBack runs, and before f.Delete removes those feedback rows.
		/// </summary>
		public int Delete(int id) {
			EssayVO essayVO = this.Load(id);

			int result = 0;

			Connection.Open();

			String sql = "delete from Essay where EssayID = " + id;
			SqlCommand cmd = new SqlCommand(sql, Connection);
			result = cmd.ExecuteNonQuery();

			Connection.Close();

			if (result > 0) {
				BlogDAO b = new BlogDAO();
				FeedBackDAO f = new FeedBackDAO();
				result += b.DeleteEssay(essayVO.BlogID, 1);
				result += b.DeleteFeedBack(essayVO.BlogID, f.LoadCount(essayVO.BlogID, essayVO.CategoryID, id, "e", ""));
				result += f.Delete(id, "e");
			}

			return result;
		}

		/// <summary>
		/// Bulk delete with no counter changes; CategoryDAO.Delete adjusts the blog's essay and
		/// feedback counts before calling this.
		/// </summary>
		public int DeleteC(int CategoryID) {
			int result = 0;

			Connection.Open();

			String sql = "delete from Essay where CategoryID = " + CategoryID;
			SqlCommand cmd = new SqlCommand(sql, Connection);
			result = cmd.ExecuteNonQuery();

			Connection.Close();

			return result;
		}

		public int DeleteB(int BlogID) {
			int result = 0;

			Connection.Open();

			String sql = "delete from Essay where BlogID = " + BlogID;
			SqlCommand cmd = new SqlCommand(sql, Connection);
			result = cmd.ExecuteNonQuery();

			Connection.Close();

			return result;
		}

		/// <summary>
		/// A BlogID or CategoryID of 0 and an empty key or time each mean "no filter". The key
		/// matches any part of the subject or content, and time matches any part of the Time text.
		/// Parameters are added under the same conditions as their clauses, so the statement and
		/// parameter list agree. startPage is a row offset, and the newest essays come first.
		/// </summary>
		public DataSet LoadList(int BlogID, int CategoryID, int startPage, int pageSize, String key, string time) {
			DataSet ds = new DataSet();

			Connection.Open();

			String sql = "select * from Essay where 1=1";
			if (BlogID != 0) sql += " and BlogID = " + BlogID;
			if (CategoryID != 0) sql += " and CategoryID = " + CategoryID;
			if (key != "") sql+= " and (Subject like '%' + @Key + '%' or Content like '%' + @Key + '%')";
			if (time != "") sql+= " and [time] like '%' + @Time + '%'";
			sql+= " order by EssayID desc";
				
			SqlDataAdapter adapter = new SqlDataAdapter(sql, Connection);
			if (key != "") adapter.SelectCommand.Parameters.AddWithValue("@Key", key ?? "");
			if (time != "") adapter.SelectCommand.Parameters.AddWithValue("@Time", time ?? "");
			adapter.Fill(ds, startPage, pageSize, "Essay"); 

			Connection.Close();

			return ds;
		}

		/// <summary>
		/// Applies the same filters as the paged LoadList, so the two together give the total for
		/// paging.
		/// </summary>
		public int LoadCount(int BlogID, int CategoryID, String key, string time) {
			int result = 0;

			Connection.Open();
			String sql = "select count(*) as count from Essay where 1=1";
			if (BlogID != 0) sql += " and BlogID = " + BlogID;
			if (CategoryID != 0) sql += " and CategoryID = " + CategoryID;
			if (key != "") sql+= " and (Subject like '%' + @Key + '%' or Content like '%' + @Key + '%')";
			if (time != "") sql+= " and [time] like '%' + @Time + '%'";

			SqlCommand cmd = new SqlCommand(sql, Connection);
			if (key != "") cmd.Parameters.AddWithValue("@Key", key ?? "");
			if (time != "") cmd.Parameters.AddWithValue("@Time", time ?? "");

			SqlDataReader dr = cmd.ExecuteReader();
			if (dr.Read()) {
				result = Convert.ToInt32(dr["Count"].ToString());
			}

			Connection.Close();

			return result;
		}

		/// <summary>
		/// The num newest essays across all blogs, since no BlogID filter is applied.
		/// </summary>
		public DataSet LoadTopList(int num) {
			DataSet ds = new DataSet();

			Connection.Open();

			String sql = "select top "+ num +" * from Essay order by EssayID desc";
				
			SqlDataAdapter adapter = new SqlDataAdapter(sql, Connection);
			adapter.Fill(ds, "TopEssay"); 

			Connection.Close();

			return ds;
		}

		public DataSet LoadTopViewList(int num) {
			DataSet ds = new DataSet();

			Connection.Open();

			// Ranks essays from all blogs by view count, highest first.
			String sql = "select top "+ num +" * from Essay order by [view] desc";
				
			SqlDataAdapter adapter = new SqlDataAdapter(sql, Connection);
			adapter.Fill(ds, "TopView"); 

			Connection.Close();

			return ds;
		}

		public DataSet LoadTopFeedBackList(int num) {
			DataSet ds = new DataSet();

			Connection.Open();

			// Ranks essays from all blogs by feedback count, highest first.
			String sql = "select top "+ num +" * from Essay order by feedback desc";
				
			SqlDataAdapter adapter = new SqlDataAdapter(sql, Connection);
			adapter.Fill(ds, "TopFeedBack"); 

			Connection.Close();

			return ds;
		}

		/// <summary>
		/// One row per distinct first seven characters of Time, with the number of essays for each,
		/// ordered descending as text.
		/// </summary>
		public DataSet LoadMonth(int BlogID) {
			DataSet ds = new DataSet();

			Connection.Open();

			String sql = "select left([time],7) as [time],Count(*) as count from Essay where BlogID = @BlogID group by left([time],7) order by left([time],7) desc" ;
	
			SqlDataAdapter adapter = new SqlDataAdapter(sql, Connection);
			SqlCommand cmd = new SqlCommand(sql, Connection);
			cmd.Parameters.AddWithValue("@BlogID", BlogID);
			// The adapter's command is replaced so that the query runs with the @BlogID parameter
			// bound.
			adapter.SelectCommand = cmd;
			adapter.Fill(ds, "EssayDoc"); 

			Connection.Close();

			return ds;
		}

		/// <summary>
		/// Returns the distinct day numbers on which the blog has essays in that month, in
		/// ascending order; unused slots stay 0. Essays on the 3rd, 3rd and 17th give [3, 17, 0,
		/// …]. Thirty-one slots hold every possible distinct day.
		/// </summary>
		public int[] LoadDayArray(int BlogID, int intYear, int intMonth) {
			int[] result = new int[31];

			Connection.Open();

			String sql = "select Convert(datetime,[time]) as intDate from Essay where year(Convert(datetime,[time])) = " + intYear + " and month(Convert(datetime,[time])) = " + intMonth + " and BlogID = " + BlogID + " order by intDate";
			SqlCommand cmd = new SqlCommand(sql, Connection);
			SqlDataReader dr = cmd.ExecuteReader();

			int i = 0;
			// Rows come back ordered by date, so essays of one day are next to each other and each
			// day is stored once.
			while (dr.Read()) {
				if (i == 0) {
					result[i] = dr.GetDateTime(0).Day;
					i++;
				}
				else if (dr.GetDateTime(0).Day != result[i-1]) {
					result[i] = dr.GetDateTime(0).Day;
					i++;
				}
			}

			Connection.Close();

			return result;
		}

		/// <summary>
		/// Builds two tables: the distinct first ten characters of Time ("EssayTime") and the
		/// blog's essays tagged with the same prefix ("Essay"). The relation "myRelation" links
		/// them, so each date row reaches its essays as child rows. Only a view over the date table
		/// is returned, and the essays are reached through the relation.
		/// </summary>
		public DataView LoadList(int BlogID) {
			DataSet ds = new DataSet();

			Connection.Open();

			String sql1 = "select distinct(left([Time],10)) Times from Essay where BlogID = " + BlogID + " order by left([Time],10) desc";
			// The in-subquery restricts essays to dates listed in EssayTime, which the relation
			// added below requires for every child row.
			String sql2 = "select *,left([Time],10) Times from Essay where BlogID = " + BlogID + " and left(Time,10) in (select distinct(left([Time],10)) Times from Essay where BlogID = " + BlogID + " ) order by [Time] desc";
			SqlDataAdapter adapter1 = new SqlDataAdapter(sql1,Connection);
			adapter1.Fill(ds, "EssayTime");
			DataView dv= new DataView(ds.Tables["EssayTime"]);
			SqlDataAdapter adapter2 = new SqlDataAdapter(sql2,Connection);
			adapter2.Fill(ds, "Essay");
			ds.Tables["Essay"].Columns.Add("Username");
			BlogDAO b = new BlogDAO();
			// Every row gets the blog's Username; the blog record is loaded again for each row,
			// and the value is the same each time.
			for (int i = 0; i < ds.Tables["Essay"].Rows.Count; i++) ds.Tables["Essay"].Rows[i]["Username"] = b.Load(BlogID).Username;
			ds.Relations.Add("myRelation", ds.Tables["EssayTime"].Columns["Times"], ds.Tables["Essay"].Columns["Times"]);
			Connection.Close();

			return dv;
		}
	}
}
