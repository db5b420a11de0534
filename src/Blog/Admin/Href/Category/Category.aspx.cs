/*
 * Lists the signed-in blog's link categories one page at a time, with edit and delete links. On
 * the first request, Page_Load sets the pager's RecordCount from the count of "h" categories and
 * calls BindData. ChangePage moves the pager to the requested page and binds again. BindData
 * fetches only the current page and adds two HTML link columns before binding categoryList.
 */
using System;
using Wuqi.Webdiyer;
using MelraTor.MyBlog.Core.Blog;
using MelraTor.MyBlog.Core.Category;

namespace MelraTor.MyBlog.Blog.Admin.Href.Category
{
    public class Category : System.Web.UI.Page
    {
        protected CategoryDAO cDAO = new CategoryDAO();

        private void Page_Load(object sender, System.EventArgs e) 
        {
            if(Session["Blog"] != null)
            {
                BlogVO vo = (BlogVO)Session["Blog"];
                if(!Page.IsPostBack)
                {
                    // RecordCount is set only here; later page changes do not set it again.
                    pager.RecordCount = cDAO.LoadCount(vo.BlogID,"h");
                    BindData(vo.BlogID);
                }
            }
            else
                Page.Response.Redirect("/Login.aspx");
        }

        private void BindData(int BlogID)
        {
            // The third argument is the number of rows before the current 1-based page: PageSize
            // 20 on page 2 gives 20 * (2 - 1) = 20.
            System.Data.DataSet ds = cDAO.LoadList(BlogID,"h",pager.PageSize * ( pager.CurrentPageIndex - 1 ),pager.PageSize); 
            ds.Tables[0].Columns.Add("Edit");
            ds.Tables[0].Columns.Add("Remove");
            for(int i = 0;i < ds.Tables[0].Rows.Count;i++)
            {
                // Edit.aspx receives only the CategoryID and checks ownership itself when saving.
                ds.Tables[0].Rows[i]["Edit"] = "<a href=\"Edit.aspx?CategoryID=" + ds.Tables[0].Rows[i]["CategoryID"].ToString() + "\">修改</a>";
                // Remove.aspx deletes only when its Key parameter matches Session["Key"], so the
                // key is embedded in the link here.
                ds.Tables[0].Rows[i]["Remove"] = "<a href=\"Remove.aspx?CategoryID=" + ds.Tables[0].Rows[i]["CategoryID"].ToString() + "&Key=" + Session["Key"] + "\">删除</a>";
            }
            categoryList.DataSource = ds.Tables[0].DefaultView;
            categoryList.DataBind();
            
            // The caption shows the total page count and the current page number.
            pager.CustomInfoText = "共" + pager.PageCount.ToString() + "页，当前为第" + pager.CurrentPageIndex.ToString() + "页";
        }

        protected void ChangePage(Object src, PageChangedEventArgs e)    
        {
            pager.CurrentPageIndex = e.NewPageIndex;
            BindData(((BlogVO)Session["Blog"]).BlogID);
        }

        #region WebForm 设计器生成的代码
        protected System.Web.UI.WebControls.DataList categoryList;
        protected Wuqi.Webdiyer.AspNetPager pager;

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
