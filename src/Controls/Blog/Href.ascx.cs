/*
 * Binds the link list of the blog named by BlogID in the query to the LinkCategory DataList. The
 * DataView from HrefDAO is bound as it comes, with no changes per row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MelraTor.MyBlog.Core.Href;

namespace MelraTor.MyBlog.Controls.Blog
{
	/// <summary>
	///		Href 的摘要说明。
	/// </summary>
	public class Href : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.DataList LinkCategory;
		protected HrefDAO hDAO = new HrefDAO();
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// A missing BlogID becomes 0 through Convert.ToInt32, and that 0 is passed straight to
			// LoadList.
			int BlogID = Convert.ToInt32(this.Page.Request.QueryString["BlogID"]);
			System.Data.DataView dv;
			dv = hDAO.LoadList(BlogID);
			LinkCategory.DataSource = dv;
			LinkCategory.DataBind();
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
