/*
 * Builds the essay sidebar of the blog named by BlogID in the query: essay categories with their
 * essay counts, and months with their counts. Both lists get an added column of link markup,
 * filled per row and bound to a DataList. The links go to Essay.aspx, and the enoCount or
 * ednoCount table appears only when its list is empty.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MelraTor.MyBlog.Core.Essay;
using MelraTor.MyBlog.Core.Category;

namespace MelraTor.MyBlog.Controls.Blog
{
	/// <summary>
	///		Essay 的摘要说明。
	/// </summary>
	public class Essay : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.DataList essayCategory;
		protected System.Web.UI.WebControls.DataList essayDoc;
		protected System.Web.UI.HtmlControls.HtmlTable enoCount;
		protected System.Web.UI.HtmlControls.HtmlTable ednoCount;
		protected EssayDAO eDAO = new EssayDAO();
		protected CategoryDAO cDAO = new CategoryDAO();
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			int BlogID = Convert.ToInt32(this.Page.Request.QueryString["BlogID"]);
			DataSet ds;
			// "e" selects essay categories. CategoryStr holds each row's finished anchor, with the
			// name HTML-encoded.
			ds = cDAO.LoadList(BlogID,"e");
			ds.Tables[0].Columns.Add("CategoryStr");
			for (int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				// Each category row makes its own eDAO.LoadCount call for the number shown in
				// brackets.
				ds.Tables[0].Rows[i]["CategoryStr"] = "<a href=\"Essay.aspx?BlogID=" + BlogID 
					+ "&CategoryID=" + ds.Tables[0].Rows[i]["CategoryID"].ToString()
					+ "\">"+HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["Name"].ToString())
					+"&nbsp;("+eDAO.LoadCount(BlogID,Convert.ToInt32(ds.Tables[0].Rows[i]["CategoryID"].ToString()),"","")+")"
					+"</a>";
			}
			essayCategory.DataSource = ds.Tables[0].DefaultView;
			essayCategory.DataBind();
			if(ds.Tables[0].Rows.Count==0)
				enoCount.Visible=true;
			else enoCount.Visible=false;

			DataSet ds2;
			ds2 = eDAO.LoadMonth(BlogID);
			ds2.Tables[0].Columns.Add("Doc");
			for (int i=0;i<ds2.Tables[0].Rows.Count;i++)
			{
				// The year is the first four characters of Time, and the month is everything from
				// index 5 parsed as an integer, so "05" shows as 5. A shorter Time throws in
				// Substring.
				ds2.Tables[0].Rows[i]["Doc"] = "<a href=\"Essay.aspx?BlogID=" + BlogID 
					+ "&Doc=" + ds2.Tables[0].Rows[i]["Time"].ToString()
					+ "\">"+ds2.Tables[0].Rows[i]["Time"].ToString().Substring(0,4)+"年"+Convert.ToInt32(ds2.Tables[0].Rows[i]["Time"].ToString().Substring(5))
					+"月&nbsp;("+ds2.Tables[0].Rows[i]["Count"].ToString()+")"
					+"</a>";
			}
			essayDoc.DataSource = ds2.Tables[0].DefaultView;
			essayDoc.DataBind();
			if(ds2.Tables[0].Rows.Count==0)
				ednoCount.Visible=true;
			else ednoCount.Visible=false;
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
