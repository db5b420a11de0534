/*
 * Lists blogs from BlogDAO.LoadTopList(20). It numbers the rows from 1 in an added ID column and
 * puts a link to each blog's home page in an added blogName column.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MelraTor.MyBlog.Core.Blog;

namespace MelraTor.MyBlog.Controls
{
	/// <summary>
	///		TopBlog 的摘要说明。
	/// </summary>
	public class TopBlog : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.DataList blogList;
		protected BlogDAO bDAO = new BlogDAO();

		private void Page_Load(object sender, System.EventArgs e)
		{
			DataSet ds = bDAO.LoadTopList(20);
			ds.Tables[0].Columns.Add("ID");
			ds.Tables[0].Columns.Add("blogName");
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				// The rank is the row position plus 1, so the order is exactly the order the DAO
				// returned.
				ds.Tables[0].Rows[i]["ID"] = i+1;
				string blogName = ds.Tables[0].Rows[i]["Subject"].ToString();
				// ToString on a DBNull cell gives an empty string, not null, so the empty check is
				// what sends untitled blogs to Name.
				if(blogName==null || blogName=="")
					blogName = ds.Tables[0].Rows[i]["Name"].ToString();
				ds.Tables[0].Rows[i]["blogName"] = "<a href=\"/Blog/Blog.aspx?BlogID=" + ds.Tables[0].Rows[i]["blogID"].ToString()
					+ "\">"+HttpUtility.HtmlEncode(blogName)+"</a>";
			}
			blogList.DataSource = ds.Tables[0].DefaultView;
			blogList.DataBind();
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
			this.ID = "blogList";
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
