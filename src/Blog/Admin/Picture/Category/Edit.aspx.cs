/*
 * Admin form that renames a picture category and edits its description. On the first request
 * Page_Load loads the category named by the CategoryID query parameter into the two text boxes; on
 * the button click the category is loaded again, checked to belong to the session's blog, updated
 * from the text boxes, and the result reported by redirect.
 */
using System;
using System.Web.UI;
using MelraTor.MyBlog.Core.Blog;
using MelraTor.MyBlog.Core.Category;

namespace MelraTor.MyBlog.Blog.Admin.Picture.Category
{
	/// <summary>
	/// Admin：图片分类的修改
	/// </summary>
	public class Edit : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.RequiredFieldValidator valTitleRequired;
		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.RequiredFieldValidator valftbBodyRequired;
		protected System.Web.UI.WebControls.TextBox description;
		protected System.Web.UI.WebControls.Button editButton;
		protected CategoryDAO cDAO = new CategoryDAO();

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (Session["Blog"]!=null) 
			{
				if (!Page.IsPostBack) 
				{
					int CategoryID = Convert.ToInt32(Page.Request.QueryString["CategoryID"]);

					CategoryVO CategoryEntity = cDAO.Load(CategoryID);

					name.Text = CategoryEntity.Name;
					description.Text = CategoryEntity.Description;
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
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void editButton_Click(object sender, System.EventArgs e)
		{
			if (Session["Blog"]!=null) 
			{
				// CategoryID is read from the query string again on the click, since the postback
				// goes to the same URL and no ID is kept in the form.
				int CategoryID = Convert.ToInt32(Page.Request.QueryString["CategoryID"]);

				CategoryVO CategoryEntity = cDAO.Load(CategoryID);
				// A category owned by another blog ends on the error page without any update.
				if (CategoryEntity.BlogID != ((BlogVO)Session["Blog"]).BlogID) 
				{
					Page.Response.Redirect("/Error.aspx?flag=editpicturecategory");
					return;
				}

				CategoryEntity.Name = name.Text;
				CategoryEntity.Description = description.Text;

				// Only a return value above 0 counts as success.
				int back = cDAO.Update(CategoryEntity);

				if (back>0) Page.Response.Redirect("/Success.aspx?flag=editpicturecategory");
				else Page.Response.Redirect("/Error.aspx?flag=editpicturecategory");
			}
			else Page.Response.Redirect("/Login.aspx");
		}
	}
}
