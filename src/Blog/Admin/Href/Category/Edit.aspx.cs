/*
 * Edits the name and description of one link category, chosen by the CategoryID query parameter.
 * On the first request, Page_Load fills the two text boxes from the stored category.
 * editButton_Click loads the category again and sends the user to the error page when it belongs
 * to another blog. Otherwise it writes the form values back through cDAO.Update and redirects with
 * flag=edithrefcategory.
 */
using System;
using MelraTor.MyBlog.Core.Blog;
using MelraTor.MyBlog.Core.Category;

namespace MelraTor.MyBlog.Blog.Admin.Href.Category
{
    public class Edit : System.Web.UI.Page
    {
        protected CategoryDAO cDAO = new CategoryDAO();

        private void Page_Load(object sender, System.EventArgs e) 
        {
            if(Session["Blog"] != null)
            {
                // Filling only on the first request keeps a postback from overwriting what the
                // user typed before editButton_Click reads it.
                if(!Page.IsPostBack)
                {
                    int CategoryID = Convert.ToInt32(Page.Request.QueryString["CategoryID"]);
                    CategoryVO vo = cDAO.Load(CategoryID);
                    name.Text = vo.Name;
                    description.Text = vo.Description;
                }
            }
            else
                Page.Response.Redirect("/Login.aspx");
        }
        #region WebForm 设计器生成的代码
        protected System.Web.UI.WebControls.RequiredFieldValidator valTitleRequired;
        protected System.Web.UI.WebControls.TextBox name;
        protected System.Web.UI.WebControls.RequiredFieldValidator valftbBodyRequired;
        protected System.Web.UI.WebControls.TextBox description;
        protected System.Web.UI.WebControls.Button editButton;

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
            this.editButton.Click += new System.EventHandler(this.editButton_Click);
            Load += new System.EventHandler(Page_Load);
        }
        #endregion

        private void editButton_Click(object sender, System.EventArgs e)
        {
            if(Session["Blog"] != null)
            {
                BlogVO blogvo = (BlogVO)Session["Blog"];
                int CategoryID = Convert.ToInt32(Page.Request.QueryString["CategoryID"]);
                // Reloading the stored record and changing only Name and Description keeps its
                // BlogID and other fields as stored.
                CategoryVO vo = cDAO.Load(CategoryID);
                // The category must belong to the session blog; the return stops the update after
                // the error redirect.
                if(vo.BlogID != blogvo.BlogID)
                {
                    Page.Response.Redirect("/Error.aspx?flag=edithrefcategory");
                    return;
                }
                vo.Name = name.Text;
                vo.Description = description.Text;
                // Only a positive result from Update counts as success.
                int count = cDAO.Update(vo);	
                if(count > 0)
                    Page.Response.Redirect("/Success.aspx?flag=edithrefcategory");
		            else
		                Page.Response.Redirect("/Error.aspx?flag=edithrefcategory");			    
		        }
		        else
		            Page.Response.Redirect("/Login.aspx");			    
        }
    }
}
