/*
 * Read-only admin view of one essay with a sidebar of essay category links. Page_Load redirects
 * visitors without a "Blog" session entry to login. On every request, postbacks included, it loads
 * the essay named by the EssayID query value, fills the title, subject and content, and binds the
 * category links.
 */
namespace MelraTor.MyBlog.Blog.Admin.Essay
{
	using System;
	using System.Data ;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using MelraTor.MyBlog.Core.Category;
	using MelraTor.MyBlog.Core.Essay;
	using MelraTor.MyBlog.Core.Blog;
	
	///	<summary>
	///		View 的摘要说明。
	///	</summary>
	public class View : Page
	{
		protected DataList essayCategory ;
		protected Literal title;
		protected Label subject;
		protected EssayDAO eDAO = new EssayDAO() ;
		protected CategoryDAO cDAO = new CategoryDAO() ;
		protected Label content;
		
		private void Page_Load(object sender, EventArgs e)
		{
			if (Session["Blog"] != null) 
			{
				BlogVO blogVO = (BlogVO) Session["Blog"] ;

				// A missing EssayID becomes 0 through Convert.ToInt32; non-numeric text throws
				// FormatException.
				int EssayID = Convert.ToInt32(this.Request.QueryString["EssayID"]) ;
				EssayVO essayVO = eDAO.Load(EssayID) ;
				
				this.title.Text = essayVO.Subject ;
				this.subject.Text = essayVO.Subject ;
				// The Label writes the stored content unencoded, so the essay's HTML formatting
				// renders as markup.
				this.content.Text = essayVO.Content ;
				
				this.BindData(blogVO.BlogID) ;
			} 
			else 
			{
				this.Response.Redirect("/Login.aspx") ;
			}
		}
		
		private void BindData(int BlogID)
		{
			// The category names are HTML-encoded inside each link, while the CategoryID is
			// inserted as it comes from the table.
			DataSet ds = cDAO.LoadList(BlogID,"e") ;
			ds.Tables[0].Columns.Add("CategoryStr") ;
			for(int i = 0 ; i < ds.Tables[0].Rows.Count ; i++)
			{
				ds.Tables[0].Rows[i]["CategoryStr"] = 
								"<a href=\"Essay.aspx?CategoryID=" + ds.Tables[0].Rows[i]["CategoryID"].ToString() + "\">" +
								HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["Name"].ToString()) + "</a>" ;
			}
			this.essayCategory.DataSource = ds.Tables[0].DefaultView ;
			this.essayCategory.DataBind() ;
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
