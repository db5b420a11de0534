/*
 * Form for posting a new essay into the logged-in blog. Page_Load sends visitors without a "Blog"
 * session entry to the login page and sends blogs with no essay categories to an error page. On
 * the first request it configures the FreeTextBox editor and fills the category drop-down and the
 * category link list from one DataSet. addButton_Click builds an EssayVO from the form, inserts
 * it, and redirects to the success or error page depending on Insert's result.
 */
namespace MelraTor.MyBlog.Blog.Admin.Essay
{
	using System;
	using System.Data ;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using MelraTor.MyBlog.Core.Essay;
	using MelraTor.MyBlog.Core.Category;
	using MelraTor.MyBlog.Core.Blog;
	
	///	<summary>
	///		Add 的摘要说明。
	///	</summary>
	public class Add : Page
	{
		protected DataList essayCategory ;
		protected RequiredFieldValidator valTitleRequired;
		protected RequiredFieldValidator valftbBodyRequired;
		protected EssayDAO eDAO = new EssayDAO() ;
		protected CategoryDAO cDAO = new CategoryDAO() ;
		protected FreeTextBoxControls.FreeTextBox content;
		protected DropDownList categoryID;
		protected Button addButton;
		protected TextBox subject;
		
		private void Page_Load(object sender, EventArgs e)
		{
			if (Session["Blog"] != null) 
			{
				BlogVO blogVO = (BlogVO) Session["Blog"] ;
				
				// This check also runs on postbacks, before the click handler. Response.Redirect
				// ends the response, so a blog that has lost all its essay categories cannot
				// submit.
				int CategoryCount = this.cDAO.LoadCount(blogVO.BlogID,"e") ;
				if(CategoryCount == 0)
				{
					this.Response.Redirect("/Error.aspx?flag=noEssayCategory") ;
				}
				else 
				{
					if(!this.IsPostBack)
					{
						SetTextBox(blogVO.BlogID) ;
						BindData(blogVO.BlogID) ;
					}
				}
			} 
			else 
			{
				this.Response.Redirect("/Login.aspx") ;
			}
		}
		
		private void BindData(int BlogID)
		{
			// The drop-down is bound before the CategoryStr column is added. The DataList below
			// then reads the same table, which by then includes the added column.
			DataSet ds = cDAO.LoadList(BlogID,"e") ;
			this.categoryID.DataSource = ds.Tables[0].DefaultView ;
			this.categoryID.DataBind() ;
			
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
		
		private void SetTextBox(int BlogID)
		{
			this.content.ButtonPath = "/Images/FTB/MyBlog/";
			// Each blog has its own gallery folder; for example, BlogID 7 gives
			// /Images/localhost/7/.
			this.content.ImageGalleryPath = "/Images/localhost/" + BlogID + "/";

			// FreeTextBox's ToolbarGenerator parses this toolbar layout. The essay Edit page
			// repeats the same text, so keep the two in step.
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
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		private void addButton_Click(object sender, EventArgs e)
		{
			if (Session["Blog"] != null) 
			{
				BlogVO blogVO = (BlogVO) Session["Blog"] ;
				EssayVO essayVO = new EssayVO() ;
				essayVO.BlogID = blogVO.BlogID ;
				// The selected category's value must be numeric, or Convert.ToInt32 throws.
				essayVO.CategoryID = Convert.ToInt32(this.categoryID.SelectedValue) ;
				essayVO.Content = this.content.Text ;
				essayVO.Subject = this.subject.Text;
				// Time is stored as text in year-month-day, 24-hour form, using the server's local
				// clock.
				essayVO.Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") ;

				// Insert's result counts as success only when it is above zero; zero or less goes
				// to the error page.
				int res = eDAO.Insert(essayVO) ; 
				if(res > 0)
					this.Response.Redirect("/Success.aspx?flag=addessay")	;
				else 
					this.Response.Redirect("/Error.aspx?flag=addessay")	;
			} 
			else 
			{
				this.Response.Redirect("/Login.aspx") ;
			}
		}
	}
}
