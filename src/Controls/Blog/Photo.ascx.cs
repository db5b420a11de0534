/*
 * Lists the photo categories of the blog named by BlogID in the query, each as a link to
 * Photo.aspx with its picture count. The link markup goes into an added Category column before
 * binding to PhotoCategory.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MelraTor.MyBlog.Core.Category;
using MelraTor.MyBlog.Core.Picture;

namespace MelraTor.MyBlog.Controls.Blog
{
	/// <summary>
	///		Photo 的摘要说明。
	/// </summary>
	public class Photo : System.Web.UI.UserControl
	{

		protected System.Web.UI.WebControls.DataList PhotoCategory;
		protected CategoryDAO cDAO = new CategoryDAO();
		protected PictureDAO pDAO = new PictureDAO();
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			int BlogID = Convert.ToInt32(this.Page.Request.QueryString["BlogID"]);
			DataSet ds;
			// "p" selects photo categories. Unlike the article and essay sidebars, this control
			// has no empty-list placeholder.
			ds = cDAO.LoadList(BlogID,"p");
			ds.Tables[0].Columns.Add("Category");
			for (int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				// The name is HTML-encoded, and each row runs its own pDAO.LoadCount query for the
				// bracketed count.
				ds.Tables[0].Rows[i]["Category"] = "<a href=\"Photo.aspx?BlogID=" + BlogID 
					+ "&CategoryID=" + ds.Tables[0].Rows[i]["CategoryID"].ToString()
					+ "\">"+HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["Name"].ToString())
					+"&nbsp;("+pDAO.LoadCount(BlogID,Convert.ToInt32(ds.Tables[0].Rows[i]["CategoryID"].ToString()))+")"
					+"</a>";
			}
			PhotoCategory.DataSource = ds.Tables[0].DefaultView;
			PhotoCategory.DataBind();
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
