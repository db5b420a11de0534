/*
 * Stores and maintains a blog's categories in the Category table, where a category is identified
 * by its blog, its name and a one-letter type held in the Type column. CategoryVO carries one row,
 * and each CategoryDAO method opens the inherited Connection, runs its statements and closes it
 * before returning. Insert and Update first look for another category with the same name and type
 * in the same blog, and return -1 if they find one. Delete removes the category row first. Then,
 * depending on the type, it removes the category's links, pictures, articles or essays and their
 * feedback, and lowers the blog's counters through BlogDAO.
 */
namespace MelraTor.MyBlog.Core.Category
{
	using System;
	using System.Data;
	using System.Web;
	using System.Data.SqlClient;
	using System.IO;
	using MelraTor.MyBlog.Core.Blog;
	using MelraTor.MyBlog.Core.FeedBack;
	using MelraTor.MyBlog.Core.Href;
	using MelraTor.MyBlog.Core.Picture;
	using MelraTor.MyBlog.Core.Article;
	using MelraTor.MyBlog.Core.Essay;

	/// <summary>
	/// One Category row; the Category property holds the Type column, which Delete and Insert
	/// switch on ("h", "p", "a", "e").
	/// </summary>
	public class CategoryVO {
		private int categoryID;
		private int blogID;
		private string name;
		private string category;
		private string description;

		public CategoryVO() {
		}

		public int CategoryID {
			get {return categoryID;} 
			set {categoryID = value;} 
		}

		public int BlogID {
			get {return blogID;} 
			set {blogID = value;} 
		}

		public string Name {
			get {return name;}
			set {name = value;}
		}

		public string Category {
			get {return category;}
			set {category = value;}
		}

		public string Description {
			get {return description;}
			set {description = value;}
		}
	}

	public class CategoryDAO : DbObject {
		/// <summary>
		/// Web root under which picture folders are created and removed as
		/// Images\Pictures\{BlogID}\{CategoryID}; it is set only by the string constructor and read
		/// only for type "p".
		/// </summary>
		public string path;


		public CategoryDAO() {
		}

		public CategoryDAO(string webpath) {
			this.path = webpath;
		}

		/// <summary>
		/// If no row matches, the returned object keeps its defaults (CategoryID 0, null strings),
		/// so callers can test CategoryID against 0.
		/// </summary>
		public CategoryVO Load(int id) {
			Connection.Open();
			String sql = "select * from Category where CategoryID = " + id ;
			SqlCommand cmd = new SqlCommand(sql,Connection);
			SqlDataReader dr = cmd.ExecuteReader();
			CategoryVO categoryVO = new CategoryVO();
			if(dr.Read()){
				categoryVO.CategoryID = Convert.ToInt32(dr["CategoryID"].ToString());
				categoryVO.BlogID = Convert.ToInt32(dr["BlogID"].ToString());
				categoryVO.Name = dr["Name"].ToString();
				categoryVO.Category = dr["Type"].ToString();
				categoryVO.Description = dr["Description"].ToString();
			}

			dr.Close();
			Connection.Close();

			return categoryVO;
		}

		/// <summary>
		/// Returns the ID of a category in the given blog with the same name and type, or 0 when
		/// there is none; a null name or type is compared as an empty string. Insert uses it both
		/// to reject duplicates and to find the ID of a row it has just added.
		/// </summary>
		private int Check(String name, int blogid, String category) {
			int ret = 0;
			Connection.Open();
			String sql = @"select CategoryID from Category where [Name] = @Name and BlogID = " + blogid + @" and Type = @Type";
			SqlCommand cmd = new SqlCommand(sql, Connection);
			cmd.Parameters.AddWithValue("@Name", name ?? "");
			cmd.Parameters.AddWithValue("@Type", category ?? "");
			SqlDataReader dr = cmd.ExecuteReader();

			if (dr.Read()) {
				ret = Convert.ToInt32(dr["CategoryID"].ToString());
			}

			dr.Close();
			Connection.Close();

			return ret;
		}

		/// <summary>
		/// True when no other category in the same blog has this name and type; excluding the row's
		/// own CategoryID lets an update keep its current name. The check uses the BlogID and
		/// Category values carried by the object, so these should match the stored row.
		/// </summary>
		private bool Check(CategoryVO categoryVO) {
			bool result = false;

			Connection.Open();

			String sql = @"select CategoryID from Category where [Name] = @Name and BlogID = " + categoryVO.BlogID + @"  and Type = @Type and CategoryID <> " + categoryVO.CategoryID;

			SqlCommand cmd = new SqlCommand(sql, Connection);
			cmd.Parameters.AddWithValue("@Name", categoryVO.Name ?? "");
			cmd.Parameters.AddWithValue("@Type", categoryVO.Category ?? "");
			SqlDataReader dr = cmd.ExecuteReader();

			if (!dr.Read()) result = true;

			dr.Close();
			Connection.Close();

			return result;

		}

		/// <summary>
		/// Returns -1 for a duplicate, 0 if nothing was inserted, and otherwise the new CategoryID
		/// rather than a row count. For example, adding "Travel" with type "p" to blog 3, where the
		/// row gets ID 12, returns 12 and creates path\Images\Pictures\3\12.
		/// </summary>
		public int Insert(CategoryVO categoryVO) {
			int result = 0;

			if (this.Check(categoryVO.Name, categoryVO.BlogID, categoryVO.Category)==0) {
				Connection.Open();
				String sql = "insert into Category(BlogID,[Name],Type,Description) values(@BlogID,@Name,@Type,@Description)";

				SqlCommand cmd = new SqlCommand(sql,Connection);
				cmd.Parameters.Add(new SqlParameter("@BlogID", SqlDbType.Int, 4));
				cmd.Parameters.Add(new SqlParameter("@Name", SqlDbType.NVarChar, 50));
				cmd.Parameters.Add(new SqlParameter("@Type", SqlDbType.NVarChar, 10));
				cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 500));

				cmd.Parameters["@BlogID"].Value = categoryVO.BlogID;
				cmd.Parameters["@Name"].Value = categoryVO.Name;
				cmd.Parameters["@Type"].Value = categoryVO.Category;
				cmd.Parameters["@Description"].Value = categoryVO.Description;

				result = cmd.ExecuteNonQuery();
				Connection.Close();
			}
			else {
				result = -1;
			}

			if (result > 0) {
				// The affected-row count is replaced by the new row's ID, which is looked up again
				// by name, blog and type because the insert statement does not return it.
				result = Check(categoryVO.Name, categoryVO.BlogID, categoryVO.Category);
				if (categoryVO.Category == "p") {
					DirectoryInfo dir = new DirectoryInfo(this.path + "\\Images\\Pictures\\" + categoryVO.BlogID + @"\" + result);
					dir.Create();
				}
			}

			return result;

		}

		/// <summary>
		/// Only the name and description are written; the blog and type of a category stay as they
		/// were. Returns -1 on a name clash, otherwise the number of rows affected.
		/// </summary>
		public int Update(CategoryVO categoryVO) {
			int result = 0;

			if (this.Check(categoryVO)) {
				Connection.Open();

				String sql = "update Category set [Name] = @Name,Description = @Description where CategoryID = @CategoryID";

				SqlCommand cmd = new SqlCommand(sql, Connection);
				cmd.Parameters.Add(new SqlParameter("@Name", SqlDbType.NVarChar, 50));
				cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 500));
				cmd.Parameters.Add(new SqlParameter("@CategoryID", SqlDbType.Int, 4));

				cmd.Parameters["@Name"].Value = categoryVO.Name;
				cmd.Parameters["@Description"].Value = categoryVO.Description;
				cmd.Parameters["@CategoryID"].Value = categoryVO.CategoryID;

				result = cmd.ExecuteNonQuery();
				Connection.Close();
			}
			else {
				result = -1;
			}

			return result;
		}

		/// <summary>
		/// The row is loaded before it is deleted because its type and BlogID are needed
		/// afterwards. The result adds the category rows removed to the counts returned by every
		/// dependent call, and stays 0 when no category has this ID.
		/// </summary>
		public int Delete(int id) {
			CategoryVO categoryVO = this.Load(id);

			int result = 0;

			Connection.Open();

			String sql = "delete from Category where CategoryID = " + id;

			SqlCommand cmd = new SqlCommand(sql, Connection);
			result = cmd.ExecuteNonQuery();

			Connection.Close();

			if (result > 0) {
				int j;
				BlogDAO b = new BlogDAO();
				FeedBackDAO f = new FeedBackDAO();

				// Any other type removes only the category row.
				switch (categoryVO.Category) {
					case "h": {
						HrefDAO h = new HrefDAO();
						result += h.DeleteC(id);
						break;
					}
					case "p": {
						PictureDAO p = new PictureDAO();
						result += p.DeleteC(id);
						if (result > 0) {
							DirectoryInfo dir = new DirectoryInfo(this.path + "\\Images\\Pictures\\" + categoryVO.BlogID + @"\" + id);
							// The recursive delete also removes the picture files inside the
							// folder.
							dir.Delete(true);
						}
						break;
					}
					case "a": {
						ArticleDAO a = new ArticleDAO();
						// The blog's article counter is lowered by the number of entries in the
						// category before they are deleted, since the count cannot be taken afterwards.
						j = a.LoadCount(0, id, "", "");
						result += b.DeleteArticle(categoryVO.BlogID, j);
						result += a.DeleteC(id);
						// The "a" argument limits the feedback count to article feedback; it is
						// taken before f.DeleteC removes those rows.
						j = f.LoadCount(0, id, 0, "a", "");
						result += b.DeleteFeedBack(categoryVO.BlogID, j);
						result += f.DeleteC(id);
						break;
					}
					case "e": {
						EssayDAO e = new EssayDAO();
						j = e.LoadCount(0, id, "", "");
						result += b.DeleteEssay(categoryVO.BlogID, j);
						result += e.DeleteC(id);
						j = f.LoadCount(0, id, 0, "e", "");
						result += b.DeleteFeedBack(categoryVO.BlogID, j);
						result += f.DeleteC(id);
						break;
					}
				}
			}
			
			return result;
		}

		/// <summary>
		/// Removes every category of a blog in one statement, without touching entries, feedback,
		/// counters or picture folders.
		/// </summary>
		public int DeleteB(int BlogID) {
			int result = 0;

			Connection.Open();

			String sql = "delete from Category where BlogID = " + BlogID;

			SqlCommand cmd = new SqlCommand(sql, Connection);
			result = cmd.ExecuteNonQuery();

			Connection.Close();

			return result;
		}

		/// <summary>
		/// All categories of one blog and type, ordered by ID, in a table named "Category".
		/// </summary>
		public DataSet LoadList(int BlogID, string Category) {
			DataSet ds = new DataSet();

			Connection.Open();
			
			String sql = "select * from Category where BlogID = " + BlogID + @" and Type = @Type order by CategoryID";

			SqlDataAdapter adapter = new SqlDataAdapter(sql,Connection);
			adapter.SelectCommand.Parameters.AddWithValue("@Type", Category ?? "");
			adapter.Fill(ds, "Category");

			Connection.Close();

			return ds;
		}

		public DataSet LoadList(int BlogID, string Category, int startPage, int pageSize) {
			DataSet ds = new DataSet();

			Connection.Open();
			
			String sql = "select * from Category where BlogID = " + BlogID + @" and Type = @Type order by CategoryID";

			SqlDataAdapter adapter = new SqlDataAdapter(sql,Connection);
			adapter.SelectCommand.Parameters.AddWithValue("@Type", Category ?? "");
			// startPage is passed as Fill's start-record index, so it is a row offset: the third
			// page of ten rows needs startPage 20.
			adapter.Fill(ds, startPage, pageSize, "Category");

			Connection.Close();

			return ds;
		}

		/// <summary>
		/// Counts the categories of one blog and type, for use with the paged LoadList.
		/// </summary>
		public int LoadCount(int BlogID, string Category) {
			int ret = 0;

			Connection.Open();
			
			String sql = "select Count(*) as count from Category where BlogID = " + BlogID + " and Type = @Type";
			SqlCommand cmd = new SqlCommand(sql, Connection);
			cmd.Parameters.AddWithValue("@Type", Category ?? "");
			SqlDataReader dr = cmd.ExecuteReader();
			if(dr.Read()) {
				ret = Convert.ToInt32(dr["count"].ToString());
			}

			Connection.Close();

			return ret;
		}
	}
}
