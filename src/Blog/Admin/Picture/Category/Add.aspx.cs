/*
 * Creates a picture category, a CategoryVO with Category "p", for the blog in session. Page_Load
 * only sends users without a session blog to /Login.aspx. addButton_Click sets the DAO's path,
 * copies the name and description from the form, inserts, and redirects to the Success or Error
 * page with flag=addpicturecategory.
 */
using System;
using MelraTor.MyBlog.Core.Blog;
using MelraTor.MyBlog.Core.Category;

namespace MelraTor.MyBlog.Blog.Admin.Picture.Category
{
    public class Add : System.Web.UI.Page
    {
        protected CategoryDAO cDAO = new CategoryDAO();
        protected System.Web.UI.WebControls.RequiredFieldValidator valTitleRequired;
        protected System.Web.UI.WebControls.TextBox name;
        protected System.Web.UI.WebControls.RequiredFieldValidator valftbBodyRequired;
        protected System.Web.UI.WebControls.TextBox description;
        protected System.Web.UI.WebControls.Button addButton;

        private void Page_Load(object sender, System.EventArgs e) 
        {
            if(Session["Blog"] == null)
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
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            Load += new System.EventHandler(Page_Load);
        }
        #endregion

        private void addButton_Click(object sender, System.EventArgs e)
        {
            if(Session["Blog"] != null)
            {
                BlogVO blogvo = (BlogVO)Session["Blog"];
                // path is set to the physical directory of the site root, Server.MapPath("/"),
                // before Insert; the link-category Add page does not set it.
                cDAO.path = Server.MapPath("/");
                CategoryVO vo = new CategoryVO();
                // "p" marks a picture category, as opposed to the "h" used for link categories.
                vo.Category = "p";
                vo.BlogID = blogvo.BlogID;
                vo.Name = name.Text;
                vo.Description = description.Text;
                // Only a positive result from Insert counts as success.
                int count = cDAO.Insert(vo);	
                if(count > 0)
                    Page.Response.Redirect("/Success.aspx?flag=addpicturecategory");
					else
					    Page.Response.Redirect("/Error.aspx?flag=addpicturecategory");			    
		    }
		    else
		        Page.Response.Redirect("/Login.aspx");			    
        }
    }
}
