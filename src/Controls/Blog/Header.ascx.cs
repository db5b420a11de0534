/*
 * Fills the header of the blog named by BlogID in the query: its title, which falls back to Name
 * when Subject is empty, its description, its essay, article and feedback counts, and a link to
 * its home page. The power label shows a link to Admin/Default.aspx only when Session["Blog"]
 * holds a BlogVO with the same BlogID; every other case gets a link to /Login.aspx.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MelraTor.MyBlog.Core.Blog;

namespace MelraTor.MyBlog.Controls.Blog
{
	/// <summary>
	///		Header 的摘要说明。
	/// </summary>
	public class Header : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label power;
		protected System.Web.UI.WebControls.Label essayCount;
		protected System.Web.UI.WebControls.Label articleCount;
		protected System.Web.UI.WebControls.Label subject;
		protected System.Web.UI.WebControls.Label description;
		protected System.Web.UI.WebControls.Label feedBackCount;
		protected System.Web.UI.WebControls.Label myIndex;
		protected BlogDAO bDAO = new BlogDAO();
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			int BlogID = Convert.ToInt32(this.Page.Request.QueryString["BlogID"]);
			BlogVO vo = bDAO.Load(BlogID);
			// The fallback changes only the freshly loaded vo, which is used for display alone.
			if(vo.Subject==null || vo.Subject=="")
				vo.Subject=vo.Name;
			subject.Text = HttpUtility.HtmlEncode(vo.Subject);
			description.Text = HttpUtility.HtmlEncode(vo.Description);
			essayCount.Text = vo.EssayCount.ToString();
			articleCount.Text = vo.ArticleCount.ToString();
			feedBackCount.Text = vo.FeedBackCount.ToString();
			myIndex.Text = "<A href=\"/Blog/Blog.aspx?BlogID="+BlogID
				+"\">我的首页</A>";
			// The session value is cast to BlogVO, so any other type stored under "Blog" throws
			// InvalidCastException.
			if(Session["Blog"]!=null)
			{
				BlogVO vo2 = (BlogVO)Session["Blog"];
				// A visitor viewing someone else's blog sees the login link even when the session
				// holds a blog.
				if(vo2.BlogID==BlogID)
					power.Text = "<a href=\"Admin/Default.aspx\">管理</a>";
				else power.Text = "<a href=\"/Login.aspx\">登录</a>";
			}
			else power.Text = "<a href=\"/Login.aspx\">登录</a>";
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
