/*
 * Deletes a picture category when opened with CategoryID and Key query parameters, then redirects
 * to the success or error page. Blogs with Role 0 are sent to /Admin/Blog.aspx, and the delete
 * happens only if the category belongs to the session's blog and Key equals Session["Key"], as
 * placed in the Remove links of Category.aspx.
 */
using System;
using MelraTor.MyBlog.Core.Blog;
using MelraTor.MyBlog.Core.Category;

namespace MelraTor.MyBlog.Blog.Admin.Picture.Category
{
	/// <summary>
	/// Admin：图片分类的删除
	/// </summary>
	public class Remove : System.Web.UI.Page
	{
		protected CategoryDAO cDAO = new CategoryDAO();
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (Session["Blog"]!=null) 
			{
				BlogVO BlogEntity = (BlogVO)Session["Blog"];

				if (BlogEntity.Role==0) Page.Response.Redirect("/Admin/Blog.aspx");
				else 
				{
					int CategoryID = Convert.ToInt32(Page.Request.QueryString["CategoryID"]);
					if (cDAO.Load(CategoryID).BlogID != BlogEntity.BlogID || Page.Request.QueryString["Key"] != (string)Session["Key"]) 
					{
						Page.Response.Redirect("/Error.aspx?flag=delpicturecategory");
						return;
					}

					// path receives the site's physical root before Delete is called.
					cDAO.path = Server.MapPath("/");
					int back = cDAO.Delete(CategoryID);

					if (back>0) Page.Response.Redirect("/Success.aspx?flag=delpicturecategory");
					else Page.Response.Redirect("/Error.aspx?flag=delpicturecategory");
				}
			}
			else Page.Response.Redirect("/Login.aspx");
		}

		#region Web Form 设计器生成的代码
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
