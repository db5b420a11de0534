/*
 * Edits the name and description of one essay category. On the first request Page_Load loads the
 * category named by the CategoryID query value into the text boxes. editButton_Click reloads that
 * category and stops with an error redirect when it belongs to a blog other than the session's.
 * Otherwise it copies the text boxes over the record, calls Update, and redirects depending on the
 * result.
 */
namespace MelraTor.MyBlog.Blog.Admin.Essay.Category
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using MelraTor.MyBlog.Core.Category;
	using MelraTor.MyBlog.Core.Blog;
	
	///	<summary>
	///		Edit 的摘要说明。
	///	</summary>
	public class Edit : Page
	{
		protected RequiredFieldValidator valTitleRequired;
		protected TextBox name;
		protected RequiredFieldValidator valftbBodyRequired;
		protected TextBox description;
		protected Button editButton;
		protected CategoryDAO cDAO = new CategoryDAO() ;
		
		private void Page_Load(object sender, EventArgs e)
		{
			if (Session["Blog"] != null) 
			{
				if(!this.IsPostBack)
				{
					// Filling the boxes only on the first request keeps a postback from
					// overwriting what the user typed with the stored values.
					int CategoryID = Convert.ToInt32(this.Request.QueryString["CategoryID"]) ;
					CategoryVO categoryVO = cDAO.Load(CategoryID) ;
					
					this.name.Text = categoryVO.Name ;
					this.description.Text = categoryVO.Description ;
				}
			} 
			else 
			{
				this.Response.Redirect("/Login.aspx") ;
			}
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
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		private void editButton_Click(object sender, EventArgs e)
		{
			if (Session["Blog"] != null) 
			{
				BlogVO blogVO = (BlogVO) Session["Blog"] ;
				
				// The ID is read from the query string again because it stays on the URL across
				// the postback. The record is reloaded here instead of being kept in the page.
				int CategoryID = Convert.ToInt32(this.Request.QueryString["CategoryID"]) ;
				CategoryVO categoryVO = cDAO.Load(CategoryID) ;
				// The category's BlogID must match the session blog's before anything is changed.
				if(categoryVO.BlogID != blogVO.BlogID)
				{
					this.Response.Redirect("/Error.aspx?flag=editessaycategory") ;
					// The return makes sure Update is skipped even if the redirect does not end
					// the request.
					return ;
				}
				
                // Only Name and Description change; the BlogID and kind stay as loaded.
                categoryVO.Name = this.name.Text ;
                categoryVO.Description = this.description.Text ;
	
                int res = cDAO.Update(categoryVO) ;
	
                if (res > 0)
				this.Response.Redirect("/Success.aspx?flag=editessaycategory")	;
				else
				this.Response.Redirect("/Error.aspx?flag=editessaycategory")	;
			} 
			else 
			{
				this.Response.Redirect("/Login.aspx") ;
			}
		}
	}
}
