/*
 * Loads one essay, chosen by the essayID query value, into the protected eVO field on every
 * request, postbacks included, so the page markup can read it.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace MelraTor.MyBlog.Main
{
	/// <summary>
	/// View 的摘要说明。
	/// </summary>
	public class View : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label username;
		protected MelraTor.MyBlog.Core.Essay.EssayDAO eDAO = new MelraTor.MyBlog.Core.Essay.EssayDAO();
		protected MelraTor.MyBlog.Core.Essay.EssayVO eVO = new MelraTor.MyBlog.Core.Essay.EssayVO();
		protected System.Web.UI.WebControls.DataList feedbackList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Convert.ToInt32 turns a missing essayID into 0 and throws FormatException on text
			// that is not a whole number.
			int essayID = Convert.ToInt32(this.Page.Request.QueryString["essayID"]);
			eVO = eDAO.Load(essayID);
			// 在此处放置用户代码以初始化页面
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
