/*
 * Lists the blogs that BlogDAO.LoadList returns and lets an admin delete one from the grid.
 * Page_Load sends any session without an "Admin" entry to the login page. It binds only on the
 * first request, so postbacks keep the rows from view state. BindData turns the Name and Username
 * cells into HTML before binding. Delete takes the clicked row's blog ID from the grid's DataKeys
 * and redirects by the sign of the DAO's return.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MelraTor.MyBlog.Core.Blog;

namespace MelraTor.MyBlog.Admin
{
	/// <summary>
	/// Blog 的摘要说明。
	/// </summary>
	public class Blog : Page
	{
		protected DataGrid BlogList;		
		
		protected int back=0;
		protected string opStr=null;
		protected BlogDAO bDAO=new BlogDAO();
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["Admin"]!=null)
			{
				if(!Page.IsPostBack)
					BindData();
			}
			else
				Page.Response.Redirect("/Login.aspx");
		}
  private void BindData()
   {
    DataSet ds=bDAO.LoadList();
    
    for(int i=0;i<ds.Tables[0].Rows.Count;i++)
     {
      // Name becomes a link that opens the blog's public page in a new window. The name text is
      // HTML-encoded and the BlogID is inserted as loaded.
      ds.Tables[0].Rows[i]["Name"]="<a href=\"/Blog/Blog.aspx?BlogID="+ds.Tables[0].Rows[i]["BlogID"]+"\" target=\"_blank\">"
                                    +HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["Name"].ToString()) +"</a>";
      ds.Tables[0].Rows[i]["Username"]=HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["Username"].ToString());
     }
    
    BlogList.DataSource = ds.Tables["Blog"].DefaultView;
    BlogList.DataBind();
   }
  
		protected void Delete(Object sender,DataGridCommandEventArgs e)
		{
			if(Session["Admin"]!=null)
			{
				// BlogDAO receives the site's physical root path before Delete runs.
				bDAO.path=Server.MapPath("/");
				int id=(int)BlogList.DataKeys[e.Item.ItemIndex];
				back=bDAO.Delete(id);
				// A positive return is taken as success. Zero or less leads to the error page,
				// which gets the message in its query string.
				if(back>0)
					Page.Response.Redirect("/Success.aspx?flag=deleteBlog");
				else
				{
					opStr="Blog删除失败！数据库操作失败！";
					Page.Response.Redirect("/Error.aspx?flag=deleteBlog&opStr="+opStr);
				}
			}
			else
				Page.Response.Redirect("/Login.aspx");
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
