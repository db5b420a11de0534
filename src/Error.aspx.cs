/*
 * Shows the failure page that other pages redirect to, with a flag naming the failed action and an
 * optional opStr detail message. Page_Load turns the flag into a fixed heading. It points the back
 * link either at the browser history or, for the empty-category flags, at that section's category
 * add page. The detail message goes into its own label.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace MelraTor.MyBlog
{
	public class Error : System.Web.UI.Page
	{		
		/// <summary>
		/// Receives the HTML-encoded detail message, or the generic database-failure text when the
		/// query string gives none.
		/// </summary>
		protected System.Web.UI.WebControls.Label OpStr;
		/// <summary>
		/// Its target is set per flag in Page_Load; an unmatched flag leaves it unchanged by this
		/// code.
		/// </summary>
		protected System.Web.UI.WebControls.HyperLink back;
		protected System.Web.UI.WebControls.Label flagstr;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Both values come straight from the query string and either may be null; for example,
			// Login redirects here with flag=login and its own message as opStr.
			string flag=this.Page.Request.QueryString["flag"];
			string opStr=this.Page.Request.QueryString["opStr"];
			string flagStr=null;
			// Each known flag sets a heading. Every flag except the four no*Category ones sends
			// the visitor back with javascript:history.back(), returning them to the form they
			// just submitted. Those four instead link to the category add page of the section that
			// has no categories yet.
			switch(flag)
			{
				case "login":
					flagStr="登录失败";
					back.NavigateUrl="javascript:history.back()";
					break;

				case "register":
					flagStr="博客注册失败";
					back.NavigateUrl="javascript:history.back()";
					break;
				
				case "deleteBlog":
					flagStr="博客删除失败";
					back.NavigateUrl="javascript:history.back()";
					break;

				case "editpass":
					flagStr="密码修改失败";
					back.NavigateUrl="javascript:history.back()";
					break;
				
				case "editinfo":
					flagStr="账户信息修改失败";
					back.NavigateUrl="javascript:history.back()";
					break;
 
				case "addessaycategory":
					flagStr="随笔分类添加失败";
					back.NavigateUrl="javascript:history.back()";
					break;

				case "editessaycategory":
					flagStr="随笔分类修改失败";
					back.NavigateUrl="javascript:history.back()";
					break;

				case "delessaycategory":
					flagStr="随笔分类删除失败";
					back.NavigateUrl="javascript:history.back()";
					break;
					
				case "noEssayCategory":
					flagStr="当前没有任何分类";
					back.NavigateUrl="/Blog/Admin/Essay/Category/Add.aspx";
					break;

				case "addessay":
					flagStr="随笔添加失败";
					back.NavigateUrl="javascript:history.back()";
					break;

				case "editessay":
					flagStr="随笔修改失败";
					back.NavigateUrl="javascript:history.back()";
					break;

				case "delessay":
					flagStr="随笔删除失败";
					back.NavigateUrl="javascript:history.back()";
					break;

				case "addarticlecategory":
					flagStr="文章分类添加失败";
					back.NavigateUrl="javascript:history.back()";					
					break;

				case "editarticlecategory":
					flagStr="文章分类修改失败";
					back.NavigateUrl="javascript:history.back()";										
					break;

				case "delarticlecategory":
					flagStr="文章分类删除失败";
					back.NavigateUrl="javascript:history.back()";										
					break;

				case "noArticleCategory":
					flagStr="当前没有任何分类";
					back.NavigateUrl="/Blog/Admin/Article/Category/Add.aspx";					
					break;

				case "addarticle":
					flagStr="文章添加失败";
					back.NavigateUrl="javascript:history.back()";										
					break;

				case "editarticle":
					flagStr="文章修改失败";
					back.NavigateUrl="javascript:history.back()";										
					break;

				case "delarticle":
					flagStr="文章删除失败";
					back.NavigateUrl="javascript:history.back()";										
					break;

				case "addhrefcategory":
					flagStr="链接分类添加失败";
					back.NavigateUrl="javascript:history.back()";										
					break;

				case "edithrefcategory":
					flagStr="链接分类修改失败";
					back.NavigateUrl="javascript:history.back()";					
					break;

				case "delhrefcategory":
					flagStr="链接分类删除失败";
					back.NavigateUrl="javascript:history.back()";										
					break;

				case "noHrefCategory":
					flagStr="当前没有任何分类";
					back.NavigateUrl="/Blog/Admin/Href/Category/Add.aspx";					
					break;

				case "addhref":
					flagStr="链接添加失败";
					back.NavigateUrl="javascript:history.back()";										
					break;

				case "edithref":
					flagStr="链接修改失败";
					back.NavigateUrl="javascript:history.back()";										
					break;

				case "delhref":
					flagStr="链接删除失败";
					back.NavigateUrl="javascript:history.back()";										
					break;

				case "addpicturecategory":
					flagStr="相册添加失败";
					back.NavigateUrl="javascript:history.back()";										
					break;

				case "editpicturecategory":
					flagStr="相册修改失败";
					back.NavigateUrl="javascript:history.back()";										
					break;

				case "delpicturecategory":
					flagStr="相册删除失败";
					back.NavigateUrl="javascript:history.back()";										
					break;

				case "noPictureCategory":
					flagStr="当前没有任何分类";
					back.NavigateUrl="/Blog/Admin/Picture/Category/Add.aspx";					
					break;
				case "addpicture":
					flagStr="照片添加失败";
					back.NavigateUrl="javascript:history.back()";										
					break;

				case "editpicture":
					flagStr="照片修改失败";
					back.NavigateUrl="javascript:history.back()";										
					break;

				case "delpicture":
					flagStr="照片删除失败";
					back.NavigateUrl="javascript:history.back()";										
					break;

				case "delfeedback":
					flagStr="评论删除失败";
					back.NavigateUrl="javascript:history.back()";										
					break;
			}
			// A missing or unknown flag matches no case, so flagStr stays null and the heading
			// label ends up empty.
			this.flagstr.Text=flagStr;
			if(opStr==null||opStr=="")
				opStr="数据库操作失败";
			// Only opStr is encoded, since it is free text taken from the query string while the
			// headings are fixed strings. Encoding makes any markup in it appear as literal
			// characters; for example, <b> is shown as text rather than making the message bold.
			this.OpStr.Text=HttpUtility.HtmlEncode(opStr);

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
