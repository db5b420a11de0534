/*
 * Adds a link to one of the signed-in blog's link categories, the categories stored with Category
 * "h". Page_Load sends the user to the error page when the blog has no such category. Otherwise,
 * on the first request, it fills the category dropdown and the category side list. addButton_Click
 * repeats the session and category checks, builds an HrefVO from the form, inserts it, and
 * redirects to the Success or Error page with flag=addhref.
 */
using System;
using System.Web;
using System.Data;
using MelraTor.MyBlog.Core.Blog;
using MelraTor.MyBlog.Core.Category;
using MelraTor.MyBlog.Core.Href;

namespace MelraTor.MyBlog.Blog.Admin.Href
{
    public class Add : System.Web.UI.Page
    {
        protected CategoryDAO cDAO = new CategoryDAO();
        protected HrefDAO hDAO = new HrefDAO();

        private void Page_Load(object sender, System.EventArgs e) 
        {
            if(Session["Blog"] != null)
            {
                BlogVO vo = (BlogVO)Session["Blog"];
                // The count is checked on every request, postbacks included, so a blog with no
                // link categories never reaches the form.
                int count = cDAO.LoadCount(vo.BlogID,"h");
                if(count == 0)
					Page.Response.Redirect("/Error.aspx?flag=noHrefCategory");
                else if(!Page.IsPostBack)
                    BindData(vo.BlogID);
            }
            else
                Page.Response.Redirect("/Login.aspx");
        }

        private void BindData(int BlogID)
        {
             // One DataSet feeds both the dropdown and the side list; the dropdown is bound before
             // the CategoryStr column is added.
             DataSet ds = cDAO.LoadList(BlogID,"h");
            categoryID.DataSource = ds.Tables[0].DefaultView;
            categoryID.DataBind();

            ds.Tables[0].Columns.Add("CategoryStr");
            for(int i = 0;i < ds.Tables[0].Rows.Count;i++)
            {
                // Each category becomes a link to Href.aspx filtered by its CategoryID, with the
                // name HTML-encoded.
                ds.Tables[0].Rows[i]["CategoryStr"] = "<a href=\"Href.aspx?CategoryID=" + ds.Tables[0].Rows[i]["CategoryID"].ToString() + "\">" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["Name"].ToString()) + "</a>";
            }
            hrefCategory.DataSource = ds.Tables[0].DefaultView;
            hrefCategory.DataBind();
        }

        #region WebForm 设计器生成的代码
        protected System.Web.UI.WebControls.DataList hrefCategory;
        protected System.Web.UI.WebControls.RequiredFieldValidator valTitleRequired;
        protected System.Web.UI.WebControls.TextBox name;
        protected System.Web.UI.WebControls.RequiredFieldValidator valftbBodyRequired;
        protected System.Web.UI.WebControls.TextBox url;
        protected System.Web.UI.WebControls.DropDownList categoryID;
        protected System.Web.UI.WebControls.Button addButton;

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
                // The count is checked again at click time, so a blog whose link categories were
                // all removed after the form was shown gets the error page instead of an insert.
                int count1 = cDAO.LoadCount(blogvo.BlogID,"h");
                if(count1 == 0)
					Page.Response.Redirect("/Error.aspx?flag=noHrefCategory");
					else
					{
                        HrefVO vo = new HrefVO();
                        vo.BlogID = blogvo.BlogID;
                        // The category comes from the dropdown value, which BindData filled from
                        // this blog's "h" categories.
                        vo.CategoryID = Convert.ToInt32(categoryID.SelectedValue);
                        vo.Url = url.Text;
                        vo.Name = name.Text;
                        // Only a positive result from Insert counts as success.
                        int count = hDAO.Insert(vo);	
                        if(count > 0)
                            Page.Response.Redirect("/Success.aspx?flag=addhref");
						else
						    Page.Response.Redirect("/Error.aspx?flag=addhref");			    
					}
				}
			else
			    Page.Response.Redirect("/Login.aspx");			    
        }
    }
}
