/*
 * Renders a blog's home page for the BlogID in the query string. It loads the blog to set the page
 * title, then binds the list of essay dates and turns each date item into a link to that day's
 * essays on Essay.aspx.
 */
namespace MelraTor.MyBlog.Blog{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Core.Category;
	using Core.Blog;
	using Core.Article;
	using Core.Essay;
	using Core.Picture;
	using Core.Href;
	using Wuqi.Webdiyer;

	/// <summary>
	/// Blog 的摘要说明。
	/// </summary>
	public class Blog : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal pageTitle;
		protected System.Web.UI.WebControls.DataList PhotoCategory;
		protected System.Web.UI.WebControls.DataList LinkCategory;
		protected System.Web.UI.WebControls.DataList LinkList;
		protected System.Web.UI.WebControls.DataList EssayDate;
		protected System.Web.UI.WebControls.DataList EssayList;
		protected EssayDAO eDAO = new EssayDAO();
		protected BlogDAO bDAO = new BlogDAO();

		private void Page_Load(object sender, System.EventArgs e)
		{
			string BlogID = this.Page.Request.QueryString["BlogID"];
			// Convert.ToInt32 gives 0 for a missing BlogID and throws FormatException for
			// non-numeric text.
			int bID = Convert.ToInt32(BlogID);
			BlogVO blogVO = bDAO.Load(bID);
			// Falls back to the blog's Name when Subject is null or empty, so the title shows the
			// Name instead.
			if(blogVO.Subject==null||blogVO.Subject=="")blogVO.Subject=blogVO.Name;
			pageTitle.Text = HttpUtility.HtmlEncode(blogVO.Subject);
			BindData(bID);
		}

		private void BindData(int BlogID)
		{
			//绑定随笔
			DataView dView = eDAO.LoadList(BlogID);
			EssayDate.DataSource = dView;
			EssayDate.DataBind();
			// ItemIndex is used to index dView.Table.Rows, the underlying table. The view must
			// therefore present rows in table order for each link to match its item.
			foreach(DataListItem item in EssayDate.Items)
			{
				HyperLink hl = (HyperLink)item.FindControl("times");
				System.DateTime dt = DateTime.Parse(dView.Table.Rows[item.ItemIndex]["times"].ToString());
				// Month and day go into the link unpadded, e.g. month 3 rather than 03. Essay.aspx
				// pads them to two digits before filtering.
				hl.NavigateUrl = "Essay.aspx?BlogID="+BlogID+"&year="+dt.Year.ToString()+"&month="+dt.Month.ToString()+"&day="+dt.Day.ToString();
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
