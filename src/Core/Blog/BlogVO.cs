namespace MelraTor.MyBlog.Core.Blog
{
	/// <summary>
	/// 描述 ：BlogVO
	/// </summary>
	public class BlogVO
	{
		#region 类变量及属性

		public BlogVO()
		{}
		/// <summary>
		/// 变量意义： 博客ID
		/// </summary>
		private int   blogID;

		/// <summary>
		/// 博客ID
		/// </summary>
		public int BlogID
		{
			get{ return blogID; }
			set{ blogID = value; }
		}
	
		/// <summary>
		/// 变量意义： 登陆名
		/// </summary>
		private string  username;

		/// <summary>
		/// 登陆名
		/// </summary>
		public string Username
		{
			get{ return username; }
			set{ username = value; }
		}

		/// <summary>
		/// 变量意义： 密码
		/// </summary>
		private string  password;

		/// <summary>
		/// 密码
		/// </summary>
		public string Password
		{
			get{ return password; }
			set{ password = value; }
		}

		/// <summary>
		/// 变量意义： 姓名
		/// </summary>
		private string  name;

		/// <summary>
		/// 姓名
		/// </summary>
		public string Name
		{
			get{ return name; }
			set{ name = value; }
		}

		/// <summary>
		/// 变量意义： 电子邮件
		/// </summary>
		private string  email;

		/// <summary>
		/// 电子邮件
		/// </summary>
		public string Email
		{
			get{ return email; }
			set{ email = value; }
		}

		/// <summary>
		/// 变量意义： 标题
		/// </summary>
		private string  subject;

		/// <summary>
		/// 标题
		/// </summary>
		public string Subject
		{
			get{ return subject; }
			set{ subject = value; }
		}

		/// <summary>
		/// 变量意义： 描述
		/// </summary>
		private string  description;

		/// <summary>
		/// 描述
		/// </summary>
		public string Description
		{
			get{ return description; }
			set{ description = value; }
		}

		/// <summary>
		/// 变量意义： 取文章条数
		/// </summary>
		private int   entryNum;

		/// <summary>
		/// 取文章条数
		/// </summary>
		public int EntryNum
		{
			get{ return entryNum; }
			set{ entryNum = value; }
		}

		/// <summary>
		/// 变量意义： 文章数量
		/// </summary>
		private int   articleCount;

		/// <summary>
		/// 文章数量
		/// </summary>
		public int ArticleCount
		{
			get{ return articleCount; }
			set{ articleCount = value; }
		}

		/// <summary>
		/// 变量意义： 随笔数量
		/// </summary>
		private int   essayCount;

		/// <summary>
		/// 随笔数量
		/// </summary>
		public int EssayCount
		{
			get{ return essayCount; }
			set{ essayCount = value; }
		}

		/// <summary>
		/// 变量意义： 权限
		/// </summary>
		private int   role;

		/// <summary>
		/// 权限
		/// </summary>
		public int Role
		{
			get{ return role; }
			set{ role = value; }
		}

		/// <summary>
		/// 变量意义： 留言数量
		/// </summary>
		private int   feedBackCount;

		/// <summary>
		/// 留言数量
		/// </summary>
		public int FeedBackCount
		{
			get{ return feedBackCount; }
			set{ feedBackCount  = value; }
		}

		
		#endregion
	}
}
