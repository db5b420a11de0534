/*
 * Deletes one link category named by the CategoryID query parameter and redirects with
 * flag=delhrefcategory. The request needs a session blog, a Role other than 0, a category owned by
 * that blog, and a Key parameter equal to Session["Key"]. Category.aspx puts that value into each
 * delete link.
 */
using System;
using MelraTor.MyBlog.Core.Blog;
using MelraTor.MyBlog.Core.Category;

namespace MelraTor.MyBlog.Blog.Admin.Href.Category
{
    public class Remove : System.Web.UI.Page
    {
        protected CategoryDAO cDAO = new CategoryDAO();

        private void Page_Load(object sender, System.EventArgs e) 
        {
            if(Session["Blog"] != null)
            {
                BlogVO vo = (BlogVO)Session["Blog"];
                // A Role of 0 is sent to /Admin/Blog.aspx, and nothing is deleted.
                if(vo.Role == 0)
                    Page.Response.Redirect("/Admin/Blog.aspx");
                else
                {
                    int CategoryID = Convert.ToInt32(Page.Request.QueryString["CategoryID"]);
                    // Either another blog's category or a Key mismatch leads to the error page;
                    // the return skips the delete.
                    if(cDAO.Load(CategoryID).BlogID != vo.BlogID || Page.Request.QueryString["Key"] != (string)Session["Key"])
                    {
                        Page.Response.Redirect("/Error.aspx?flag=delhrefcategory");
                        return;
                    }
                    // Only a positive result from Delete is reported as success.
                    int count = cDAO.Delete(CategoryID);
                    if(count > 0)
                        Page.Response.Redirect("/Success.aspx?flag=delhrefcategory");
                    else
                        Page.Response.Redirect("/Error.aspx?flag=delhrefcategory");
                }
            }
            else
                Page.Response.Redirect("/Login.aspx");
        }

        #region WebForm 设计器生成的代码
        protected override void OnInit(EventArgs e)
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
            Load += new System.EventHandler(Page_Load);
        }
        #endregion
    }
}
