using System.Web;

namespace MelraTor.MyBlog.Core.Href
{
	/// <summary>
	/// HrefVO 的摘要说明。
	/// </summary>
	public class HrefVO
	{
		private int hrefID;

		/// <summary>
		/// 主键ID
		/// </summary>
		public int HrefID
		{
			get{ return this.hrefID; }
			set{ this.hrefID = value; }
		}

		private string name;

		/// <summary>
		/// 名称
		/// </summary>
		public string Name
		{
			get{ return this.name; }
			set{ this.name = value; }
		}

		private string url;
		
		/// <summary>
		/// 链接地址
		/// </summary>
		public string Url
		{
			get{ return this.url; }
			set{ this.url = value; }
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

		private int blogID;
		
		/// <summary>
		/// 网志ID
		/// </summary>
		public int BlogID
		{
			get{ return this.blogID; }
			set{ this.blogID = value; }
		}

	}
}
