/*
 * Edits an article of the session blog, chosen by ArticleID in the query string. On the first
 * request it configures the editor and loads the article, rejecting it if its BlogID differs from
 * the session blog. It then fills subject and content and binds the category controls with the
 * article's category preselected. On submit the article is reloaded and checked again, the form
 * values and a new time are copied in, and Update's return picks the success or error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MelraTor.MyBlog.Core.Blog;
using MelraTor.MyBlog.Core.Article;
using MelraTor.MyBlog.Core.Category;

namespace MelraTor.MyBlog.Blog.Admin.Article
{
	/// <summary>
	/// Edit 的摘要说明。
	/// </summary>
	public class Edit : Page
	{
		protected DataList articleCategory;
		protected RequiredFieldValidator valTitleRequired;
		protected TextBox subject;
		protected RequiredFieldValidator valftbBodyRequired;
		protected FreeTextBoxControls.FreeTextBox content;
		protected DropDownList categoryID;
		protected Button editButton;
		
		protected CategoryDAO cDAO = new CategoryDAO();
		protected ArticleDAO aDAO = new ArticleDAO();
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["Blog"]!=null)
			{
				BlogVO blog = (BlogVO)Session["Blog"];
				if(!Page.IsPostBack)
				{
					SetTextBox();
				
					// Convert.ToInt32 gives 0 for a missing ArticleID and throws for non-numeric
					// text.
					int articleID = Convert.ToInt32(Page.Request.QueryString["ArticleID"]);
					ArticleVO avo = aDAO.Load(articleID);
					if(avo.BlogID!=blog.BlogID)
					{
						Page.Response.Redirect("/Error.aspx?flag=editarticle");
						return;
					}
					
					subject.Text = avo.Subject;				
					content.Text = avo.Content;
					
					// The article's own category ID is passed so BindData can preselect it in the
					// drop-down.
					BindData(blog.BlogID,avo.CategoryID);

				}
			}
			else
				Page.Response.Redirect("/Login.aspx");
		}
		private void BindData(int BlogID,int CategoryID)
		{
			DataSet ds = cDAO.LoadList(BlogID,"a");
			categoryID.DataSource = ds.Tables[0].DefaultView;
			categoryID.DataBind();
			
			// Marks the first item whose value text equals the ID; category 12 matches the item
			// "12". With no match nothing is marked and the drop-down shows its first item.
			for(int i=0;i<categoryID.Items.Count;i++)
			if(categoryID.Items[i].Value==CategoryID.ToString())
			{
				categoryID.Items[i].Selected = true;
				break;
			}
			
			// Added after the drop-down is bound, so only the side list sees the link column.
			ds.Tables[0].Columns.Add("CategoryStr");
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				// Same link format as Add.aspx: Article.aspx filtered by the category, with the
				// name HTML-encoded.
				ds.Tables[0].Rows[i]["CategoryStr"]="<a href=\"Article.aspx?CategoryID="+ds.Tables[0].Rows[i]["CategoryID"].ToString()+"\">"+HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["Name"].ToString())+"</a>";

			}
			articleCategory.DataSource = ds.Tables[0].DefaultView;
			articleCategory.DataBind();
			
		}
		
		/// <summary>
		/// Uses the same editor paths and toolbar string as Add.aspx, so both pages offer the same
		/// tools.
		/// </summary>
		private void SetTextBox()
		{
			content.ButtonPath="/Images/FTB/MyBlog/";
			content.ImageGalleryPath="/Images/localhost/";
			string strButton="ParagraphMenu, FontFacesMenu, FontSizesMenu, FontForeColorsMenu, FontForeColorPicker, FontBackColorsMenu, FontBackColorPicker, Bold, \r\n\t\t\tItalic, Underline, Strikethrough, Superscript, Subscript;InsertImageFromGallery, CreateLink, Unlink, RemoveFormat| \r\n\t\t\tJustifyLeft, JustifyRight, JustifyCenter, JustifyFull;BulletedList, NumberedList, Indent, Outdent, Cut, Copy, Paste, \r\n\t\t\tDelete;Undo, Redo, Print,ieSpellCheck, SymbolsMenu,  InsertRule, InsertDate, InsertTime, InsertTable,WordCount";
			content.Toolbars=FreeTextBoxControls.ToolbarGenerator.ToolbarsFromString(strButton);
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
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void editButton_Click(object sender, System.EventArgs e)
		{
			if(Session["Blog"]!=null)
			{
				BlogVO blog = (BlogVO)Session["Blog"];
				// The ID is read from the query again rather than kept from the first load, and
				// ownership is rechecked against it.
				int articleID = Convert.ToInt32(Page.Request.QueryString["ArticleID"]);
				ArticleVO avo = aDAO.Load(articleID);
				if(avo.BlogID!=blog.BlogID)
				{
					Page.Response.Redirect("/Error.aspx?flag=editarticle");
					return;
				}
					
				avo.BlogID = blog.BlogID;
				// The article may move to any category listed in the drop-down.
				avo.CategoryID = Convert.ToInt32(categoryID.SelectedValue);
				avo.Content = content.Text;
				avo.Subject = subject.Text;
				// Time is overwritten on every save, so it records the last edit, in the same
				// string format as Add.aspx.
				avo.Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
					
				int back = aDAO.Update(avo);
				if(back>0)
					Page.Response.Redirect("/Success.aspx?flag=editarticle");
				else
					Page.Response.Redirect("/Error.aspx?flag=editarticle");
			}
			else
				Page.Response.Redirect("/Login.aspx");
		}
	}
}
