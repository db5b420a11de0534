/*
 * Shows the success page that other pages redirect to, with a flag naming the completed action.
 * Page_Load turns the flag into a heading and a link to the next page, usually the management list
 * of the section just changed. For login and registration the link leads to the user's own blog
 * or, for an administrator, to the administration page. The editpass and editinfo flags also drop
 * the login from the session, so their link points back to the login page.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MelraTor.MyBlog.Core.Blog;


namespace MelraTor.MyBlog
{
	public class Success : System.Web.UI.Page
	{
		#region 页面控件
		
		/// <summary>
		/// Heading for the completed action; it stays empty when the flag is missing or unknown.
		/// </summary>
		protected System.Web.UI.WebControls.Label flagstr;
		/// <summary>
		/// Receives raw HTML for the onward link, which is built at the end of Page_Load.
		/// </summary>
		protected System.Web.UI.WebControls.Label redirect;
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			string flag=this.Page.Request.QueryString["flag"];
			string flagStr=null;
			string redirectStr=null;
			string backStr=null;
			// This is null when the user is an administrator or is not logged in; only the login
			// and register branches read it.
			BlogVO bVO=(BlogVO)Session["Blog"];
			switch(flag)
			{
				case "login":
					flagStr="登录成功";					
					// The Admin check comes first so that an administrator, whose object is stored
					// under Admin rather than Blog, never reaches the bVO dereference.
					if(Session["Admin"]!=null)
					{
						redirectStr="/Admin/Blog.aspx";
						backStr="管理首页";
					}
					else
					{
						redirectStr="/Blog/Blog.aspx?BlogID="+bVO.BlogID;
						backStr="我的首页";
					}
					break;

				case "register":
					flagStr="博客注册成功";					
					// Register has already copied the new ID onto the object it stored under Blog,
					// so bVO.BlogID here is the new blog's ID.
					redirectStr="/Blog/Blog.aspx?BlogID="+bVO.BlogID;
					backStr="我的首页";
					break;

				case "deleteBlog":
					flagStr="博客删除成功";					
					redirectStr="/Admin/Blog.aspx";
					backStr="管理首页";
					break;
				// A password change ends the login by clearing whichever key holds the account.
				// After that EnterMyBlog would send the user to the login page, which matches the
				// link offered here.
				case "editpass":
					flagStr="密码修改成功，请重新登录";					
					//销毁处于某种状态的Session;	
					if(Session["Admin"]!=null)
						Session["Admin"]=null;
					else
						Session["Blog"]=null;
					redirectStr="/Login.aspx";
					backStr="登录页面";
					break;
				// Only the Blog entry is cleared in this case, so an administrator's Admin entry
				// is left as it is.
				case "editinfo":
					flagStr="账户信息修改成功";					
					//销毁处于某种状态的Session;
					Session["Blog"]=null;
					redirectStr="/Login.aspx";
					backStr="登录页面";
					break;
 
				case "addessaycategory":
					flagStr="随笔分类添加成功";					
					redirectStr="/Blog/Admin/Essay/Category/Category.aspx";
					backStr="分类管理";
					break;

				case "editessaycategory":
					flagStr="随笔分类修改成功";					
					redirectStr="/Blog/Admin/Essay/Category/Category.aspx";
					backStr="分类管理";
					break;

				case "delessaycategory":
					flagStr="随笔分类删除成功";		
					redirectStr="/Blog/Admin/Essay/Category/Category.aspx";
					backStr="分类管理";
					break;

				case "addessay":
					flagStr="随笔添加成功";		
					redirectStr="/Blog/Admin/Essay/Essay.aspx";
					backStr="随笔管理";
					break;

				case "editessay":
					flagStr="随笔修改成功";		
					redirectStr="/Blog/Admin/Essay/Essay.aspx";	
					backStr="随笔管理";				
					break;

				case "delessay":
					flagStr="随笔删除成功";		
					redirectStr="/Blog/Admin/Essay/Essay.aspx";	
					backStr="随笔管理";					
					break;

				case "addarticlecategory":
					flagStr="文章分类添加成功";		
					redirectStr="/Blog/Admin/Article/Category/Category.aspx";	
					backStr="分类管理";					
					break;

				case "editarticlecategory":
					flagStr="文章分类修改成功";		
					redirectStr="/Blog/Admin/Article/Category/Category.aspx";		
					backStr="分类管理";						
					break;

				case "delarticlecategory":
					flagStr="文章分类删除成功";		
					redirectStr="/Blog/Admin/Article/Category/Category.aspx";
					backStr="分类管理";					
					break;

				case "addarticle":
					flagStr="文章添加成功";		
					redirectStr="/Blog/Admin/Article/Article.aspx";	
					backStr="文章管理";					
					break;

				case "editarticle":
					flagStr="文章修改成功";		
					redirectStr="/Blog/Admin/Article/Article.aspx";
					backStr="文章管理";					
					break;

				case "delarticle":
					flagStr="文章删除成功";		
					redirectStr="/Blog/Admin/Article/Article.aspx";	
					backStr="文章管理";					
					break;

				case "addhrefcategory":
					flagStr="链接分类添加成功";		
					redirectStr="/Blog/Admin/Href/Category/Category.aspx";	
					backStr="分类管理";					
					break;

				case "edithrefcategory":
					flagStr="链接分类修改成功";		
					redirectStr="/Blog/Admin/Href/Category/Category.aspx";		
					backStr="分类管理";					
					break;

				case "delhrefcategory":
					flagStr="链接分类删除成功";		
					redirectStr="/Blog/Admin/Href/Category/Category.aspx";
					backStr="分类管理";					
					break;

				case "addhref":
					flagStr="链接添加成功";		
					redirectStr="/Blog/Admin/Href/Href.aspx";	
					backStr="链接管理";					
					break;

				case "edithref":
					flagStr="链接修改成功";		
					redirectStr="/Blog/Admin/Href/Href.aspx";	
					backStr="链接管理";					
					break;

				case "delhref":
					flagStr="链接删除成功";		
					redirectStr="/Blog/Admin/Href/Href.aspx";	
					backStr="链接管理";					
					break;

				case "addpicturecategory":
					flagStr="相册添加成功";		
					redirectStr="/Blog/Admin/Picture/Category/Category.aspx";	
					backStr="相册管理";					
					break;

				case "editpicturecategory":
					flagStr="相册修改成功";		
					redirectStr="/Blog/Admin/Picture/Category/Category.aspx";	
					backStr="相册管理";					
					break;

				case "delpicturecategory":
					flagStr="相册删除成功";		
					redirectStr="/Blog/Admin/Picture/Category/Category.aspx";	
					backStr="相册管理";					
					break;
				case "addpicture":
					flagStr="照片添加成功";		
					redirectStr="/Blog/Admin/Picture/Picture.aspx";	
					backStr="照片管理";					
					break;

				case "editpicture":
					flagStr="照片修改成功";		
					redirectStr="/Blog/Admin/Picture/Picture.aspx";	
					backStr="照片管理";					
					break;

				case "delpicture":
					flagStr="照片删除成功";		
					redirectStr="/Blog/Admin/Picture/Picture.aspx";	
					backStr="照片管理";					
					break;

				case "delfeedback":
					flagStr="评论删除成功";		
					redirectStr="/Blog/Admin/FeedBack/FeedBack.aspx";	
					break;
							
			}
			this.flagstr.Text=flagStr;
			// The link is built as literal HTML. For example, a blogger with BlogID 7 who has just
			// logged in gets <a href="/Blog/Blog.aspx?BlogID=7"> followed by link text ending in
			// 我的首页.
			this.redirect.Text="<a href=\""+redirectStr+"\">请点击这里返回"+backStr+"</a>";
		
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
