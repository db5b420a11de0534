using System.Web;

namespace MelraTor.MyBlog.Core.FeedBack
{
	/// <summary>
	/// FeedBackVO 的摘要说明。
	/// </summary>
	public class FeedBackVO
	{
		private int feedBackID;

		/// <summary>
		/// 主键ID
		/// </summary>
		public int FeedBackID
		{
			get{ return this.feedBackID; }
			set{ this.feedBackID = value; }
		}

		private string subject;

		/// <summary>
		/// 标题
		/// </summary>
		public string Subject
		{
			get{ return this.subject; }
			set{ this.subject = value; }
		}

		private string content;
		
		/// <summary>
		/// 内容
		/// </summary>
		public string Content
		{
			get{ return this.content; }
			set{ this.content = value; }
		}

		/// <summary>
		/// The DAOs match "e" and "a" to adjust essay or article comment counts.
		/// </summary>
		private string category;
		
		/// <summary>
		/// 所属类别
		/// </summary>
		public string Category
		{
			get{ return this.category; }
			set{ this.category = value; }
		}

		/// <summary>
		/// Held as text, not a DateTime; sorting by time happens in the database.
		/// </summary>
		private string time;
		
		/// <summary>
		/// 评论时间
		/// </summary>
		public string Time
		{
			get{ return this.time; }
			set{ this.time = value; }
		}

		private int contentID;
		
		/// <summary>
		/// 文章ID
		/// </summary>
		public int ContentID
		{
			get{ return this.contentID; }
			set{ this.contentID = value; }
		}

		private int blogID;
		
		/// <summary>
		/// 网志ID
		/// </summary>
		public int BlogID
		{
			get{ return this.blogID; }
			set{ this.blogID = value; }
		}

		private int categoryID;

		/// <summary>
		/// 分类ID
		/// </summary>
		public int CategoryID
		{
			get{ return this.categoryID; }
			set{ this.categoryID = value; }
		}

		private string username;
		
		/// <summary>
		/// 评论者用户名
		/// </summary>
		public string Username
		{
			get{ return this.username; }
			set{ this.username = value; }
		}

		private string url;
		
		/// <summary>
		/// 评论者链接
		/// </summary>
		public string Url
		{
			get{ return this.url; }
			set{ this.url = value; }
		}
		

	

	}
}
