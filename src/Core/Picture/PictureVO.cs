using System.Web;

namespace MelraTor.MyBlog.Core.Picture
{
	/// <summary>
	/// PictureVO 的摘要说明。
	/// </summary>
	public class PictureVO
	{
		private int pictureID;

		/// <summary>
		/// 主键ID
		/// </summary>
		public int PictureID
		{
			get{ return this.pictureID; }
			set{ this.pictureID = value; }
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

		private string imageUrl;
		
		/// <summary>
		/// 图片链接地址
		/// </summary>
		public string ImageUrl
		{
			get{ return this.imageUrl; }
			set{ this.imageUrl = value; }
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
