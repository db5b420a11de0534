/*
 * Edits one link, chosen by the HrefID query parameter: its name, URL and category. On the first
 * request, Page_Load fills the form and calls BindData, which fills the category dropdown,
 * preselects the link's current category and builds the category side list. editButton_Click loads
 * the link again and rejects it when it belongs to another blog. Otherwise it copies the form
 * values onto the loaded HrefVO, saves it with hDAO.Update, and redirects with flag=edithref.
 */
using System;
using System.Web;
using System.Data;
using MelraTor.MyBlog.Core.Blog;
using MelraTor.MyBlog.Core.Category;
using MelraTor.MyBlog.Core.Href;

namespace MelraTor.MyBlog.Blog.Admin.Href
{
    public class Edit : System.Web.UI.Page
    {
        protected CategoryDAO cDAO = new CategoryDAO();
        protected HrefDAO hDAO = new HrefDAO();

        private void Page_Load(object sender, System.EventArgs e) 
        {
            if(Session["Blog"] != null)
            {
                // Filling only on the first request keeps a postback from resetting the text boxes
                // and the dropdown before editButton_Click reads them.
                if(!Page.IsPostBack)
                {
                    int HrefID = Convert.ToInt32(Page.Request.QueryString["HrefID"]);
                    HrefVO vo = hDAO.Load(HrefID);
                    name.Text = vo.Name;
                    url.Text = vo.Url;
                    // The category list is built from the link's own BlogID.
                    BindData(vo.BlogID,vo.CategoryID);
                }
            }
            else
                Page.Response.Redirect("/Login.aspx");
        }

        private void BindData(int BlogID,int CategoryID)
        {
            // One DataSet feeds the dropdown first and then, after CategoryStr is added, the side
            // list.
            DataSet ds = cDAO.LoadList(BlogID,"h");
            categoryID.DataSource = ds.Tables[0].DefaultView;
            categoryID.DataBind();
            // Item values are compared as strings with CategoryID.ToString(); the first match is
            // selected and the loop stops. If nothing matches, the dropdown keeps its default
            // selection.
            for(int i = 0;i < categoryID.Items.Count;i++)
            {
                if(categoryID.Items[i].Value == CategoryID.ToString())
                {
                    categoryID.Items[i].Selected = true;
                    break;
                }
            }

            ds.Tables[0].Columns.Add("CategoryStr");
            for(int i = 0;i < ds.Tables[0].Rows.Count;i++)
            {
                // Each category links to Href.aspx filtered by its CategoryID, with the name
                // HTML-encoded.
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
                int HrefID = Convert.ToInt32(Page.Request.QueryString["HrefID"]);
                HrefVO vo = hDAO.Load(HrefID);
                // Ownership is checked against the stored record, not the form; the return stops
                // the update after the error redirect.
                if(vo.BlogID != blogvo.BlogID)
                {
                    Page.Response.Redirect("/Error.aspx?flag=edithref");
                    return;
                }
                // After the check above this already equals the stored BlogID, so the owner does
                // not change.
                vo.BlogID = blogvo.BlogID;
                // The dropdown value can move the link into any category that BindData listed.
                vo.CategoryID = Convert.ToInt32(categoryID.SelectedValue);
                vo.Name = name.Text;
                vo.Url = url.Text;
                int count = hDAO.Update(vo);	
                if(count > 0)
                    Page.Response.Redirect("/Success.aspx?flag=edithref");
				else
				    Page.Response.Redirect("/Error.aspx?flag=edithref");			    
				}
		    else
		        Page.Response.Redirect("/Login.aspx");			    
        }
    }
}
