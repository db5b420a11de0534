/*
 * Ranking page. The id query value picks between EssayDAO.LoadTopViewList and LoadTopFeedBackList,
 * each called with 40, and sets a matching title. The rows are shown with their blog usernames
 * HTML-encoded, or the noCount table is shown when none come back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace MelraTor.MyBlog.Main
{
	/// <summary>
	/// TopList 的摘要说明。
	/// </summary>
	public class TopList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataList EssayList;
		protected System.Web.UI.WebControls.Label lbl_title;
		protected System.Web.UI.HtmlControls.HtmlTable noCount;
		protected MelraTor.MyBlog.Core.Essay.EssayDAO eDAO = new MelraTor.MyBlog.Core.Essay.EssayDAO();
		protected MelraTor.MyBlog.Core.Blog.BlogDAO bDAO = new MelraTor.MyBlog.Core.Blog.BlogDAO();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			string id = this.Page.Request.QueryString["id"];
			// A missing or empty id selects the view ranking; any other value the comment ranking,
			// a value that is not a number counting as 1.
			if(id == null || id == "")
			{
				this.lbl_title.Text = "阅读排行";
				BindData(0);
			}
			else
			{
				this.lbl_title.Text = "评论排行";
				int n;
				BindData(int.TryParse(id,out n) ? n : 1);
			}
		}

		private void BindData(int id)
		{
			DataSet ds;

			// Only 0 takes the view ranking; any other number, negatives included, takes the
			// feedback ranking, and the number itself goes no further.
			if(id == 0)
				ds = eDAO.LoadTopViewList(40);
			else
				ds = eDAO.LoadTopFeedBackList(40);

			ds.Tables[0].Columns.Add("Username");

			// One BlogDAO.Load per row, so 40 rows mean 40 extra lookups.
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
