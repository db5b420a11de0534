/*
 * Lists a blog's essays a page at a time. The filter comes from one of three query-string choices
 * in priority order: a day (year, month, day), a category (CategoryID), or an archive period
 * (Doc); with none, the newest essays are shown. Page_Load sets the titles and, on first load,
 * takes the record count and binds page one. ChangePage recomputes the same filter and rebinds the
 * page the pager selected. The day and Doc filters both reach the DAO as the same Time string.
 */
namespace MelraTor.MyBlog.Blog{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Core.Category;
	using Core.Blog;
	using Core.Essay;
	using Core.Picture;
	using Core.Href;
	using Wuqi.Webdiyer;

	/// <summary>
	/// Essay 的摘要说明。
	/// </summary>
	public class Essay : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal pageTitle;
		protected System.Web.UI.WebControls.Label title;
		protected System.Web.UI.WebControls.DataList EssayList;
		protected EssayDAO eDAO = new EssayDAO();
		protected CategoryDAO cDAO = new CategoryDAO();
		protected BlogDAO bDAO = new BlogDAO();
		protected Wuqi.Webdiyer.AspNetPager pager;

		private void Page_Load(object sender, System.EventArgs e)
		{
			int BlogID = Convert.ToInt32(this.Page.Request.QueryString["BlogID"]);
			string year = this.Page.Request.QueryString["year"];
			string month = this.Page.Request.QueryString["month"];
			string day = this.Page.Request.QueryString["day"];
			string CategoryID = this.Page.Request.QueryString["CategoryID"];
			string Time = this.Page.Request.QueryString["Doc"];
			string TimeStr = "";
			int cID = 0;

			BlogVO blogVO = bDAO.Load(BlogID);
			if(blogVO.Subject==null||blogVO.Subject=="")blogVO.Subject=blogVO.Name;

			pageTitle.Text = HttpUtility.HtmlEncode(blogVO.Subject);

			// When year is present, month and day are used without a null check. Links must
			// therefore supply all three, as the date links on the blog home page do.
			if(year!=""&&year!=null)
			{
				title.Text = HttpUtility.HtmlEncode(year)+"年"+HttpUtility.HtmlEncode(month)+"月"+HttpUtility.HtmlEncode(day)+"日";
				// Any month or day whose length is not two gets a leading zero. Month "3" becomes
				// "03" while day "15" stays, giving TimeStr year-03-15; an empty value becomes
				// "0".
				if(month.Length!=2) month="0"+month;
				if(day.Length!=2) day="0"+day;
				TimeStr = year+"-"+month+"-"+day;
			}
			else if(CategoryID!=""&&CategoryID!=null)
			{
				CategoryVO cVO = cDAO.Load(Convert.ToInt32(CategoryID));
				title.Text = HttpUtility.HtmlEncode(cVO.Name)+"<br>"+HttpUtility.HtmlEncode(cVO.Description);
				cID = cVO.CategoryID;
			}
			else if(Time!=""&&Time!=null)
			{
				title.Text = HttpUtility.HtmlEncode(Time)+"&nbsp;档案";
				TimeStr = Time;
			}
			else
			{
				title.Text = "最新随笔";
			}
			if(!this.Page.IsPostBack)
			{
				// The count and the list use the same filter arguments, so the pager's pages match
				// what BindData returns. The search key argument is empty here.
				this.pager.RecordCount = this.eDAO.LoadCount(BlogID,cID,"",TimeStr);
				BindData(BlogID,cID,TimeStr);
			}
		}

		private void BindData(int BlogID,int CategoryID,string Time)
		{
			//绑定数据
			DataSet dSet = eDAO.LoadList(BlogID,CategoryID,pager.PageSize*(pager.CurrentPageIndex-1),pager.PageSize,"",Time);
			dSet.Tables[0].Columns.Add("Username");
			for(int i=0;i<dSet.Tables[0].Rows.Count;i++)
			{
				// The owner is reloaded for each row, and every row gets the same HTML-encoded
				// Username.
				dSet.Tables[0].Rows[i]["Username"] = HttpUtility.HtmlEncode(bDAO.Load(BlogID).Username);
			}
			EssayList.DataSource = dSet.Tables[0].DefaultView;
			EssayList.DataBind();
		}

		protected void ChangePage(Object src, Wuqi.Webdiyer.PageChangedEventArgs e) 
		{
			int BlogID = Convert.ToInt32(this.Page.Request.QueryString["BlogID"]);
			string year = this.Page.Request.QueryString["year"];
			string month = this.Page.Request.QueryString["month"];
			string day = this.Page.Request.QueryString["day"];
			string CategoryID = this.Page.Request.QueryString["CategoryID"];
			string Time = this.Page.Request.QueryString["Doc"];
			string TimeStr = "";
			int cID=0;

			// Must match Page_Load's priority and padding exactly. Otherwise a later page would
			// come from a different set than the one the count was taken for.
			if(year!=""&&year!=null)
			{
				if(month.Length!=2) month="0"+month;
				if(day.Length!=2) day="0"+day;
				TimeStr = year+"-"+month+"-"+day;
			}
			else if(CategoryID!=""&&CategoryID!=null)
			{
				CategoryVO cVO = cDAO.Load(Convert.ToInt32(CategoryID));
				cID = cVO.CategoryID;
			}
			else if(Time!=""&&Time!=null)
			{
				TimeStr = Time;
			}
			// Set CurrentPageIndex to the page the user selected. 
			pager.CurrentPageIndex = e.NewPageIndex;
			// Rebind data.
			BindData(BlogID,cID,TimeStr);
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
