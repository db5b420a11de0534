/*
 * Edits an existing essay of the logged-in blog. On the first request Page_Load loads the essay
 * named by the EssayID query value, fills the subject and editor, configures the editor, and binds
 * the categories. BindData fills the drop-down with the essay's current category selected and
 * builds the sidebar links. editButton_Click reloads the essay and redirects to an error page when
 * it belongs to a blog other than the session's. Otherwise it overwrites the essay's category,
 * content, subject and time from the form and calls Update.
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
	///		Edit 的摘要说明。
	///	</summary>
	public class Edit : Page
	{
		protected DataList essayCategory ;
		protected RequiredFieldValidator valTitleRequired;
		protected TextBox subject;
		protected RequiredFieldValidator valftbBodyRequired;
		protected CategoryDAO cDAO = new CategoryDAO() ;
		protected EssayDAO eDAO = new EssayDAO() ;
		protected FreeTextBoxControls.FreeTextBox content;
		protected DropDownList categoryID;
		protected Button editButton;
		
		private void Page_Load(object sender, EventArgs e)
		{
			if (Session["Blog"] != null) 
			{
				BlogVO blogVO = (BlogVO) Session["Blog"] ;
				if(!this.IsPostBack)
				{
					// These loads run only on the first request, so a postback keeps the user's
					// edits instead of reloading the stored text.
					int EssayID = Convert.ToInt32(this.Request.QueryString["EssayID"]) ;
					EssayVO essayVO = eDAO.Load(EssayID) ;
					
					this.subject.Text = essayVO.Subject ;
					this.content.Text = essayVO.Content ;
					this.SetTextBox() ;
					
					this.BindData(blogVO.BlogID,essayVO.CategoryID) ;
				}
			} 
			else 
			{
				this.Response.Redirect("/Login.aspx") ;
			}
		}
		
		private void BindData(int BlogID,int CategoryID)
		{
			DataSet ds = cDAO.LoadList(BlogID,"e") ;
			
			this.categoryID.DataSource = ds.Tables[0].DefaultView ;
			this.categoryID.DataBind() ;
			// The loop finds the item whose value equals CategoryID as text; for example, category
			// 5 matches the value "5". It stops at the first match. With no match, the drop-down
			// keeps its default selection.
			for(int i = 0 ; i < this.categoryID.Items.Count ; i ++)
			{
				if(this.categoryID.Items[i].Value == CategoryID.ToString())
				{
					this.categoryID.Items[i].Selected = true ;
					break ;
				}
			}
			
			// The CategoryStr column is added after the drop-down is bound; the name is
			// HTML-encoded inside each link.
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
		
		private void SetTextBox()
		{
			this.content.ButtonPath = "/Images/FTB/MyBlog/";
			// The gallery folder comes from the session blog's ID, as in the Add page.
			this.content.ImageGalleryPath = "/Images/localhost/" + ((BlogVO) Session["Blog"]).BlogID + "/";

			// This layout is the same toolbar text used on the essay Add page.
			string toolbarsString = 
				@"ParagraphMenu, FontFacesMenu, FontSizesMenu, FontForeColorsMenu, FontForeColorPicker, FontBackColorsMenu, FontBackColorPicker, Bold, 
			Italic, Underline, Strikethrough, Superscript, Subscript;InsertImageFromGallery, CreateLink, Unlink, RemoveFormat| 
			JustifyLeft, JustifyRight, JustifyCenter, JustifyFull;BulletedList, NumberedList, Indent, Outdent, Cut, Copy, Paste, 
			Delete;Undo, Redo, Print,ieSpellCheck, SymbolsMenu,  InsertRule, InsertDate, InsertTime, InsertTable,WordCount";

			this.content.Toolbars = FreeTextBoxControls.ToolbarGenerator.ToolbarsFromString(toolbarsString);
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
			this.ID = "EditPage";
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		private void editButton_Click(object sender, EventArgs e)
		{
			if (Session["Blog"] != null) 
			{
				BlogVO blogVO = (BlogVO) Session["Blog"] ;
				
				// The EssayID is taken from the query string again and the essay is reloaded,
				// because no record is kept in the page between requests.
				int EssayID = Convert.ToInt32(this.Request.QueryString["EssayID"]) ;
				EssayVO essayVO = eDAO.Load(EssayID) ;
				// An essay whose BlogID differs from the session blog's is never updated.
				if(essayVO.BlogID != blogVO.BlogID)
				{
					this.Response.Redirect("/Error.aspx?flag=editessay") ;
					return ;
				}
				
				essayVO.BlogID = blogVO.BlogID ;
				essayVO.CategoryID = Convert.ToInt32(this.categoryID.SelectedValue) ;
				essayVO.Content = this.content.Text ;
				essayVO.Subject = this.subject.Text;
				// Time is replaced with the moment of this edit, so the stored time becomes the
				// last edit time.
				essayVO.Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") ;

				// Only a positive return from Update counts as success.
				int res = eDAO.Update(essayVO) ; 
				if(res > 0)
					this.Response.Redirect("/Success.aspx?flag=editessay")	;
				else 
					this.Response.Redirect("/Error.aspx?flag=editessay")	;
			} 
			else 
			{
				this.Response.Redirect("/Login.aspx") ;
			}
		}
	}
}
