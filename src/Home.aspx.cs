/*
 * Front page that lists the rows from EssayDAO.LoadTopList(20), each extended with its blog's
 * HTML-encoded username, and shows the noCount table instead when nothing comes back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace MelraTor.MyBlog
{
	/// <summary>
	/// _Default 的摘要说明。
	/// </summary>
	public class _Default : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox username;
		protected MelraTor.MyBlog.Core.Blog.BlogDAO bDAO = new MelraTor.MyBlog.Core.Blog.BlogDAO();
		protected MelraTor.MyBlog.Core.Essay.EssayDAO eDAO = new MelraTor.MyBlog.Core.Essay.EssayDAO();
		
		protected System.Web.UI.WebControls.DataList EssayList;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.HtmlControls.HtmlTable noCount;

		/// <summary>
		/// BindData runs only on the first request; a postback does not reload the list.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
				BindData();
		}

		private void BindData()
		{
			DataSet ds	 = eDAO.LoadTopList(20);
			// The added Username column is filled by one BlogDAO.Load per row, so 20 rows cost 20
			// extra lookups. The name is HTML-encoded before binding, so markup characters in it
			// reach the page as text.
			ds.Tables[0].Columns.Add("Username");

			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
				ds.Tables[0].Rows[i]["Username"] = HttpUtility.HtmlEncode(bDAO.Load(Convert.ToInt32(ds.Tables[0].Rows[i]["BlogID"])).Username);

			EssayList.DataSource = ds.Tables[0].DefaultView;
			EssayList.DataBind();
			// Exactly one of EssayList and noCount is visible after each bind.
			if(ds.Tables[0].Rows.Count == 0)
			{
				EssayList.Visible = false;
				noCount.Visible = true;
			}
			else
			{
				EssayList.Visible = true;
				noCount.Visible = false;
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
