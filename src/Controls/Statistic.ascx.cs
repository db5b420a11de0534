/*
 * Shows four site-wide totals: blogs, essays, articles and feedback. Each total comes from its
 * DAO's LoadCount call, and all four are queried again on every load with no caching.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MelraTor.MyBlog.Core.Blog;
using MelraTor.MyBlog.Core.Essay;
using MelraTor.MyBlog.Core.Picture;
using MelraTor.MyBlog.Core.Article;
using MelraTor.MyBlog.Core.FeedBack;

namespace MelraTor.MyBlog.Controls
{
	/// <summary>
	///		Statistic 的摘要说明。
	/// </summary>
	public class Statistic : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label blogCount;
		protected System.Web.UI.WebControls.Label essayCount;
		protected System.Web.UI.WebControls.Label articleCount;
		protected System.Web.UI.WebControls.Label feedBackCount;
		protected BlogDAO bDAO = new BlogDAO();
		protected EssayDAO eDAO = new EssayDAO();
		protected ArticleDAO aDAO = new ArticleDAO();
		protected FeedBackDAO fDAO = new FeedBackDAO();

		private void Page_Load(object sender, System.EventArgs e)
		{
			blogCount.Text = bDAO.LoadCount().ToString();
			// The zeros and empty strings take the places where the blog sidebars pass a blog ID
			// and a category ID. What 0 and "" select is decided inside each DAO.
			essayCount.Text = eDAO.LoadCount(0,0,"","").ToString();
			articleCount.Text = aDAO.LoadCount(0,0,"","").ToString();
			feedBackCount.Text = fDAO.LoadCount(0,0,0,"","").ToString();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
