/*
 * Builds the article sidebar of the blog named by BlogID in the query: article categories with
 * their article counts, and months with their counts. Each DataSet gets an added HTML column that
 * is filled row by row and then bound to its DataList. The matching table, anoCount or adnoCount,
 * is shown only when its list has no rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MelraTor.MyBlog.Core.Category;
using MelraTor.MyBlog.Core.Article;

namespace MelraTor.MyBlog.Controls.Blog
{
	/// <summary>
	///		Article 的摘要说明。
	/// </summary>
	public class Article : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.DataList articleCategory;
		protected System.Web.UI.WebControls.DataList articleDoc;
		protected System.Web.UI.HtmlControls.HtmlTable anoCount;
		protected System.Web.UI.HtmlControls.HtmlTable adnoCount;
		protected CategoryDAO cDAO = new CategoryDAO();
		protected ArticleDAO aDAO = new ArticleDAO();
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			int BlogID = Convert.ToInt32(this.Page.Request.QueryString["BlogID"]);
			DataSet ds;
			// "a" selects article categories. The added CategoryStr column holds the finished link
			// markup for the DataList.
			ds = cDAO.LoadList(BlogID,"a");
			ds.Tables[0].Columns.Add("CategoryStr");
			for (int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				// The category name is HTML-encoded. Each row runs its own aDAO.LoadCount query,
				// so N categories cost N extra database calls.
				ds.Tables[0].Rows[i]["CategoryStr"] = "<a href=\"Default.aspx?BlogID=" + BlogID 
					+ "&CategoryID=" + ds.Tables[0].Rows[i]["CategoryID"].ToString()
					+ "\">"+HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["Name"].ToString())
					+"&nbsp;("+aDAO.LoadCount(BlogID,Convert.ToInt32(ds.Tables[0].Rows[i]["CategoryID"].ToString()),"","")+")"
					+"</a>";
			}
			articleCategory.DataSource = ds.Tables[0].DefaultView;
			articleCategory.DataBind();
			// The anoCount table acts as the empty-list placeholder, shown only when there are no
			// categories.
			if(ds.Tables[0].Rows.Count==0)
				anoCount.Visible=true;
			else anoCount.Visible=false;

			DataSet ds2;
			ds2 = aDAO.LoadMonth(BlogID);
			ds2.Tables[0].Columns.Add("Doc");
			for (int i=0;i<ds2.Tables[0].Rows.Count;i++)
			{
				// Time is split positionally: the first four characters are the year, and
				// everything from index 5 is parsed as an integer, so a month part "03" prints as
				// 3. A Time shorter than five characters makes Substring(5) throw.
				ds2.Tables[0].Rows[i]["Doc"] = "<a href=\"Default.aspx?BlogID=" + BlogID 
					+ "&Doc=" + ds2.Tables[0].Rows[i]["Time"].ToString()
					+ "\">"+ds2.Tables[0].Rows[i]["Time"].ToString().Substring(0,4)+"年"+Convert.ToInt32(ds2.Tables[0].Rows[i]["Time"].ToString().Substring(5))
					+"月&nbsp;("+ds2.Tables[0].Rows[i]["Count"].ToString()+")"
					+"</a>";
			}
			articleDoc.DataSource = ds2.Tables[0].DefaultView;
			articleDoc.DataBind();
			if(ds2.Tables[0].Rows.Count==0)
				adnoCount.Visible=true;
			else adnoCount.Visible=false;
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
