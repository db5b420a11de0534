/*
 * Manages the Blog table: one row per account, holding its login name, salted password hash,
 * profile text and running counts of essays, articles and feedback. Each method opens and closes
 * the Connection inherited from DbObject on its own. The counter methods are called by other DAOs,
 * ArticleDAO among them, to adjust those totals. Insert checks that the name is unused, stores a
 * hash made by HashPassword and creates a picture folder named after the new BlogID under path.
 * Delete removes the row, the blog's rows through six other DAOs, and that folder. Check(username,
 * password) matches a login against the stored hash through CheckPassword.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace MelraTor.MyBlog.Core.Blog
{
	/// <summary>
	/// 描述 ：BlogDAO
	/// </summary>
	public class BlogDAO: DbObject
	{
		/// <summary>
		/// Web root used to build the per-blog folder path\Images\Pictures\&lt;BlogID&gt; in Insert
		/// and Delete. It stays null with the parameterless constructor, and a null string
		/// concatenates as empty.
		/// </summary>
		public string path;

		public BlogDAO()
		{
		}

		/// <summary>
		/// 主要是为了Insert时获得博客ID目录，使用该类的话也许会引起路径变化，所以新开BlogDAO废值重载方法
		/// </summary>
		/// <param name="webpath"></param>
		public BlogDAO(string webpath)
		{
			path = webpath;
		}
		#region Method
		/// <summary>
		/// 删除博客
		/// </summary>
		/// <param name="id">主键值</param>
		/// <returns>影响条数</returns>
		public int Delete(int id)
		{
			int Count = 0;
			Connection.Open();
			
			string SqlCommand = "delete from Blog where BlogID = " + id;
			SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
			Count = cmd.ExecuteNonQuery();
			Connection.Close();

			//删除该博客下的所有子记录
			if(Count > 0)
			{
				//分类信息DAO
				MelraTor.MyBlog.Core.Category.CategoryDAO categoryDAO = new MelraTor.MyBlog.Core.Category.CategoryDAO();
				//文章信息DAO
				MelraTor.MyBlog.Core.Article.ArticleDAO articleDAO = new MelraTor.MyBlog.Core.Article.ArticleDAO();
				//随笔信息DAO
				MelraTor.MyBlog.Core.Essay.EssayDAO essayDAO = new MelraTor.MyBlog.Core.Essay.EssayDAO();
				//留言信息DAO
				MelraTor.MyBlog.Core.FeedBack.FeedBackDAO feedBackDAO = new MelraTor.MyBlog.Core.FeedBack.FeedBackDAO();
				//链接信息DAO
				MelraTor.MyBlog.Core.Href.HrefDAO hrefDAO = new MelraTor.MyBlog.Core.Href.HrefDAO();
				//图片信息DAO
				MelraTor.MyBlog.Core.Picture.PictureDAO pictureDAO = new MelraTor.MyBlog.Core.Picture.PictureDAO();
				
				// Child rows are removed only when a Blog row was actually deleted. Each DeleteB
				// returns its own row count, so a blog with 3 categories, 5 articles and nothing
				// else returns 1 + 3 + 5 = 9.
				Count += categoryDAO.DeleteB(id);
				Count += articleDAO.DeleteB(id);
				Count += essayDAO.DeleteB(id);
				Count += feedBackDAO.DeleteB(id);
				Count += hrefDAO.DeleteB(id);
				Count += pictureDAO.DeleteB(id);
			}

			//删除账户下文件
			if(Count > 0)
			{
				// Count is already at least 1 whenever the rows were deleted, so this runs in the
				// same cases. Delete(true) removes the folder with every file and subfolder, and
				// DirectoryInfo.Delete throws if the folder does not exist.
				System.IO.DirectoryInfo dirInfo=new System.IO.DirectoryInfo(path+"\\Images\\Pictures\\"+id);
				dirInfo.Delete(true);
			}
			return Count;
		}
		/// <summary>
		/// 修改了随笔数量
		/// </summary>
		/// <param name="BlogID"></param>
		/// <returns></returns>
		public int InsertEssay(int BlogID)
		{
			int Count = 0;
			Connection.Open();
			
			// Raises essayCount in one UPDATE and returns 1 if the blog exists, 0 otherwise. The
			// other Insert and Delete counter methods below follow this pattern.
			string SqlCommand = "update Blog set essayCount = essayCount + 1 where BlogID = " + BlogID;
			SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
			Count = cmd.ExecuteNonQuery();
			Connection.Close();

			return Count;
		}
		/// <summary>
		/// 删除掉若干随笔时修改
		/// </summary>
		/// <param name="BlogID"></param>
		/// <param name="num"></param>
		/// <returns></returns>
		public int DeleteEssay(int BlogID,int num)
		{
			int Count = 0;
			Connection.Open();
			
			// num is subtracted in a single statement, so removing several essays needs one call;
			// num 3 lowers essayCount from 10 to 7.
			string SqlCommand = "update Blog set essayCount = essayCount - " + num + " where BlogID = " + BlogID;
			SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
			Count = cmd.ExecuteNonQuery();
			Connection.Close();

			return Count;
		}
		/// <summary>
		/// 修改了文章数量
		/// </summary>
		/// <param name="BlogID"></param>
		/// <returns></returns>
		public int InsertArticle(int BlogID)
		{
			int Count = 0;
			Connection.Open();
			
			string SqlCommand = "update Blog set articleCount = articleCount + 1 where BlogID = " + BlogID;
			SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
			Count = cmd.ExecuteNonQuery();
			Connection.Close();

			return Count;
		}
		/// <summary>
		/// 删除掉若干文章时修改
		/// </summary>
		/// <param name="BlogID"></param>
		/// <param name="num"></param>
		/// <returns></returns>
		public int DeleteArticle(int BlogID,int num)
		{
			int Count = 0;
			Connection.Open();
			
			// ArticleDAO.Delete passes 1 here for a single article.
			string SqlCommand = "update Blog set articleCount = articleCount - " + num + " where BlogID = " + BlogID;
			SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
			Count = cmd.ExecuteNonQuery();
			Connection.Close();

			return Count;
		}
		/// <summary>
		/// 修改了留言数量
		/// </summary>
		/// <param name="BlogID"></param>
		/// <returns></returns>
		public int InsertFeedBack(int BlogID)
		{
			int Count = 0;
			Connection.Open();
			
			string SqlCommand = "update Blog set feedBackCount = feedBackCount + 1 where BlogID = " + BlogID;
			SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
			Count = cmd.ExecuteNonQuery();
			Connection.Close();

			return Count;
		}
		/// <summary>
		/// 删除掉若干留言时修改
		/// </summary>
		/// <param name="BlogID"></param>
		/// <param name="num"></param>
		/// <returns></returns>
		public int DeleteFeedBack(int BlogID,int num)
		{
			int Count = 0;
			Connection.Open();
			
			// ArticleDAO.Delete passes the number of feedback rows that belonged to the deleted
			// article, read before those rows were removed.
			string SqlCommand = "update Blog set feedBackCount = feedBackCount - " + num + " where BlogID = " + BlogID;
			SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
			Count = cmd.ExecuteNonQuery();
			Connection.Close();

			return Count;
		}
		/// <summary>
		/// 插入博客
		/// </summary>
		/// <param name="blogVO"></param>
		/// <returns>影响条数</returns>
		public int Insert(BlogVO blogVO)
		{
			int Count = 0;
			// Check returns the BlogID owning the name, or 0 when none does, so 0 means the name
			// is free.
			if(Check(blogVO.Username)==0)
			{
				Connection.Open();

				string SqlCommand;

				// New blogs get EntryNum 10, Role 1 and zero counters. Role 1 is the value
				// LoadList, LoadTopList and LoadCount select on, so a new blog appears in those
				// lists at once.
				SqlCommand = "insert into Blog(Username,Password,[Name],Email,[Subject],Description,EntryNum,Role,EssayCount,ArticleCount,FeedBackCount) values(@Username,@Password,@Name,@Email,@Subject,@Description,10,1,0,0,0)";

				SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
				
				cmd.Parameters.Add(new SqlParameter("@Username",SqlDbType.NVarChar,50));
				cmd.Parameters.Add(new SqlParameter("@Password",SqlDbType.NVarChar,50));
				cmd.Parameters.Add(new SqlParameter("@Name",SqlDbType.NVarChar,50));
				cmd.Parameters.Add(new SqlParameter("@Email",SqlDbType.NVarChar,50));
				cmd.Parameters.Add(new SqlParameter("@Subject",SqlDbType.NVarChar,50));
				cmd.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,100));
				
				cmd.Parameters["@UserName"].Value = blogVO.Username;
				//只存口令的散列，blogVO 随之带回存入的散列
				cmd.Parameters["@Password"].Value = blogVO.Password = HashPassword(blogVO.Password);
				cmd.Parameters["@Name"].Value = blogVO.Name;
				cmd.Parameters["@Email"].Value = blogVO.Email;
				cmd.Parameters["@Subject"].Value = blogVO.Subject;
				cmd.Parameters["@Description"].Value = blogVO.Description;
				
				Count = cmd.ExecuteNonQuery();

				Connection.Close();
			}
			else
			{
				// -1 marks a taken name, distinct from 0 for an insert that affected no row.
				Count = -1;
			}



			//如果用户名没有重复且操作成功则创建目录
			if(Count > 0)
			{
				// Count is replaced by the new row's BlogID, looked up again by name. A successful
				// Insert returns that id, for example 42, and creates path\Images\Pictures\42.
				Count = Check(blogVO.Username);

				//创建用户目录
				System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(path+"\\Images\\Pictures\\"+Count);
				dirInfo.Create();
			}
			return Count;
		}
		/// <summary>
		/// 载入一条记录对象
		/// </summary>
		/// <param name="id">主键值</param>
		/// <returns>记录对象</returns>
		public BlogVO Load(int id)
		{
			BlogVO blogVO= new BlogVO();
			Connection.Open();
			// The finally block closes the connection even when the query or a conversion throws.
			// If no row matches, the BlogVO keeps BlogID 0 and null strings. Password here is the
			// stored hash.
			try
			{
				string SqlCommand = "select * from Blog where BlogID = " + id ;
				SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
				SqlDataReader dr = cmd.ExecuteReader();
			
				if (dr.Read())
				{				
					//载入博客内容
					blogVO.BlogID = Convert.ToInt32(dr["BlogID"].ToString());
					blogVO.Username = dr["Username"].ToString();
					blogVO.Password = dr["Password"].ToString();
					blogVO.Name = dr["Name"].ToString();
					blogVO.Email = dr["Email"].ToString();
					blogVO.Subject = dr["Subject"].ToString();
					blogVO.Description = dr["Description"].ToString();
					blogVO.EntryNum = Convert.ToInt32(dr["EntryNum"].ToString());
					blogVO.Role = Convert.ToInt32(dr["Role"].ToString());
					blogVO.EssayCount = Convert.ToInt32(dr["EssayCount"].ToString());
					blogVO.ArticleCount = Convert.ToInt32(dr["ArticleCount"].ToString());
					blogVO.FeedBackCount = Convert.ToInt32(dr["FeedBackCount"].ToString());
				}
				dr.Close();
			}
			finally
			{
				Connection.Close();
			}

			return blogVO;
		}
		/// <summary>
		/// 建立DataSet
		/// </summary>
		/// <returns></returns>
		public DataSet LoadList()
		{
			DataSet ds = new DataSet();
			Connection.Open();
			
			// Lists only blogs with role=1, in BlogID order, as table "Blog".
			string SqlCommand = "select * from Blog where role=1 order by BlogID";
			
			SqlDataAdapter myCommand = new SqlDataAdapter(SqlCommand,Connection);
			myCommand.Fill(ds,"Blog");
			Connection.Close();

			return ds;
		}
		/// <summary>
		/// 载入随笔数最多的若干博客列表
		/// </summary>
		/// <param name="num"></param>
		/// <returns></returns>
		public DataSet LoadTopList(int num)
		{
			DataSet ds = new DataSet();
			Connection.Open();

			// num is placed directly after top, so the result is the num role=1 blogs with the
			// most essays.
			string SqlCommand = "select top " + num + " * from Blog where role=1 order by EssayCount desc";

			SqlDataAdapter myCommand = new SqlDataAdapter(SqlCommand,Connection);
			myCommand.SelectCommand  = new SqlCommand(SqlCommand,Connection);
			myCommand.Fill(ds,"Blog");
			Connection.Close();

			return ds;
		}

		/// <summary>
		/// 获取记录条数
		/// </summary>
		/// <returns></returns>
		public int LoadCount()
		{
			int Count = 0;
			Connection.Open();
			
			// Counts the same role=1 rows that LoadList returns.
			string SqlCommand = "select count(*) as count from Blog where role=1";
			SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
			
			SqlDataReader dr = cmd.ExecuteReader();

			if(dr.Read())
				Count = Convert.ToInt32(dr["Count"].ToString());
				
			Connection.Close();

			return Count;
		}
		/// <summary>
		/// 检理该用户名是否合法（不重复）
		/// </summary>
		/// <param name="username"></param>
		/// <returns></returns>
		private int Check(string username)
		{
			int blogID = 0;
			Connection.Open();
			
			// Returns the BlogID from the first row read with this name, or 0 if there is none; a
			// null name is sent as an empty string.
			string SqlCommand = "select BlogID from Blog where Username = @Username" ;
			SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
			cmd.Parameters.Add(new SqlParameter("@Username",SqlDbType.NVarChar,50));
			cmd.Parameters["@Username"].Value = username ?? "";
			SqlDataReader dr = cmd.ExecuteReader();
			
			if (dr.Read())
			{
				blogID = Convert.ToInt32(dr["BlogID"].ToString());
			}

			dr.Close();
			Connection.Close();

			return blogID;
		}
		/// <summary>
		/// 检理该用户名是否合法（不重复）
		/// </summary>
		/// <param name="username"></param>
		/// <param name="id">此用户账户id</param>
		/// <returns></returns>
		private bool Check(string username,int id)
		{
			bool check = false;
			Connection.Open();
			
			// Excluding the blog's own id lets Update keep an unchanged name. The result is true
			// only when no other blog uses the name.
			SqlCommand cmd = new SqlCommand("select BlogID from Blog where Username = @Username and BlogID <> " + id,Connection);
			cmd.Parameters.Add(new SqlParameter("@Username",SqlDbType.NVarChar,50));
			cmd.Parameters["@Username"].Value = username ?? "";
			SqlDataReader dr = cmd.ExecuteReader();
			
			if(!dr.Read())
			{
				check = true;
			}

			dr.Close();
			Connection.Close();

			return check;
		}
		/// <summary>
		/// 检理登陆信息
		/// </summary>
		/// <param name="username"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		public int Check(string username ,string password)
		{
			int blogID = 0;
			Connection.Open();
			
			SqlCommand cmd = new SqlCommand("select BlogID,Password from Blog where Username = @Username",Connection);

			cmd.Parameters.Add(new SqlParameter("@Username",SqlDbType.NVarChar,50));
				
			cmd.Parameters["@Username"].Value = username;

			SqlDataReader dr = cmd.ExecuteReader();
			
			// The row is found by name alone and the password is checked against its stored hash,
			// so an unknown name and a wrong password both give 0.
			if (dr.Read() && CheckPassword(password,dr["Password"].ToString()))
			{
				blogID = Convert.ToInt32(dr["BlogID"].ToString());
			}

			dr.Close();
			Connection.Close();

			return blogID;
		}
		/// <summary>
		/// 更新博客
		/// </summary>
		/// <param name="blogVO">更新之后的记录</param>
		/// <returns>影响条数</returns>
		public int Update(BlogVO blogVO)
		{	
			int Count = 0;

			// Password, EntryNum, Role and the counters are not part of this update; the password
			// changes only through UpdatePwd. A name used by another blog gives -1, as in Insert.
			if(Check(blogVO.Username,blogVO.BlogID))
			{
				Connection.Open();

				string SqlCommand;
				
				SqlCommand = "update Blog set Username = @Username,Name = @Name,Email = @Email,Subject = @Subject,Description = @Description where BlogID = @BlogID";
			
				SqlCommand cmd = new SqlCommand(SqlCommand,Connection);

				cmd.Parameters.Add(new SqlParameter("@Username",SqlDbType.NVarChar,50));
				cmd.Parameters.Add(new SqlParameter("@Name",SqlDbType.NVarChar,50));
				cmd.Parameters.Add(new SqlParameter("@Email",SqlDbType.NVarChar,50));
				cmd.Parameters.Add(new SqlParameter("@Subject",SqlDbType.NVarChar,50));
				cmd.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,100));
				cmd.Parameters.Add(new SqlParameter("@BlogID",SqlDbType.Int,4));
				
				cmd.Parameters["@UserName"].Value = blogVO.Username;
				cmd.Parameters["@Name"].Value = blogVO.Name;
				cmd.Parameters["@Email"].Value = blogVO.Email;
				cmd.Parameters["@Subject"].Value = blogVO.Subject;
				cmd.Parameters["@Description"].Value = blogVO.Description;
				cmd.Parameters["@BlogID"].Value = blogVO.BlogID;

				Count = cmd.ExecuteNonQuery();
				
				Connection.Close();

			}
			else
			{
				Count = -1;
			}
			return Count;
		}
		/// <summary>
		/// 口令的散列：16 字节随机盐加 PBKDF2 (SHA-256) 的 16 字节，Base64 共 44 字符
		/// </summary>
		public static string HashPassword(string password)
		{
			// RandomNumberGenerator supplies cryptographic random bytes, so each call salts
			// differently and the same password yields a new string every time.
			byte[] salt = new byte[16];
			RandomNumberGenerator.Create().GetBytes(salt);
			return HashPassword(password,salt);
		}
		private static string HashPassword(string password,byte[] salt)
		{
			// The 32 bytes hold the salt in positions 0-15 and the first 16 derived bytes in
			// 16-31, after 10000 PBKDF2 iterations. A null password is hashed as an empty string.
			byte[] hash = new byte[32];
			salt.CopyTo(hash,0);
			new Rfc2898DeriveBytes(password ?? "",salt,10000,HashAlgorithmName.SHA256).GetBytes(16).CopyTo(hash,16);
			return Convert.ToBase64String(hash);
		}
		/// <summary>
		/// 口令是否与存入的散列相符
		/// </summary>
		public static bool CheckPassword(string password,string hash)
		{
			byte[] salt = new byte[16];
			// The salt is read back from the first 16 bytes of the stored value and the hash is
			// rebuilt with it, so equal strings mean the same password. A value that isn't Base64
			// makes FromBase64String throw, and one shorter than 16 bytes makes Array.Copy throw.
			Array.Copy(Convert.FromBase64String(hash),salt,16);
			return HashPassword(password,salt) == hash;
		}
		/// <summary>
		/// 修改博客密码（存入其散列）
		/// </summary>
		/// <param name="password"></param>
		/// <param name="id">此用户账户id</param>
		/// <returns></returns>
		public int UpdatePwd(string password,int id)
		{
			int Count = 0;
			Connection.Open();

			string SqlCommand;
				
			SqlCommand = "update Blog set Password = @Password where BlogID = " + id;
			
			SqlCommand cmd = new SqlCommand(SqlCommand,Connection);
			cmd.Parameters.Add(new SqlParameter("@Password",SqlDbType.NVarChar,50));
			// A fresh salt is made on every change. Returns 1 when id exists, 0 otherwise.
			cmd.Parameters["@Password"].Value = HashPassword(password);

			Count = cmd.ExecuteNonQuery();
				
			Connection.Close();

			return Count;
		}
		#endregion
	}
}
