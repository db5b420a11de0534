namespace MelraTor.MyBlog.Core.Article
{
	/// <summary>
	/// 描述 ：ArticleVO
	/// </summary>
	public class ArticleVO
	{
		#region 类变量及属性

		public ArticleVO()
		{}
		/// <summary>
		/// 变量意义： 文章ID
		/// </summary>
		private int   articleID;

		/// <summary>
		/// 文章ID
		/// </summary>
		public int ArticleID
		{
			get{ return articleID; }
			set{ articleID = value; }
		}
	
		/// <summary>
		/// 变量意义： 主题
		/// </summary>
		private string  subject;

		/// <summary>
		/// 主题
		/// </summary>
		public string Subject
		{
			get{ return subject; }
			set{ subject = value; }
		}

		/// <summary>
		/// 变量意义： 内容
		/// </summary>
		private string  content;

		/// <summary>
		/// 内容
		/// </summary>
		public string Content
		{
			get{ return content; }
			set{ content = value; }
		}

		/// <summary>
		/// 变量意义： 时间
		/// </summary>
		private string  time;

		/// <summary>
		/// 时间
		/// </summary>
		public string Time
		{
			get{ return time; }
			set{ time = value; }
		}

		/// <summary>
		/// 变量意义： 浏览数
		/// </summary>
		private int   view;

		/// <summary>
		/// 浏览数
		/// </summary>
		public int View
		{
			get{ return view; }
			set{ view = value; }
		}

		/// <summary>
		/// 变量意义： 回复数
		/// </summary>
		private int   feedBack;

		/// <summary>
		/// 回复数
		/// </summary>
		public int FeedBack
		{
			get{ return feedBack; }
			set{ feedBack = value; }
		}

		/// <summary>
		/// 变量意义： 分类ID
		/// </summary>
		private int   categoryID;

		/// <summary>
		/// 分类ID
		/// </summary>
		public int CategoryID
		{
			get{ return categoryID; }
			set{ categoryID = value; }
		}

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


		
		#endregion
	}
}
