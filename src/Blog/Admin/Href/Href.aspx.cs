/*
 * Lists the signed-in blog's links one page at a time, optionally filtered by the CategoryID query
 * parameter, next to a list of the blog's link categories. Page_Load reads the filter, sets the
 * pager's RecordCount from hDAO.LoadCount on the first request, and calls BindData. BindData binds
 * the category side list, then fetches one page of links and adds HTML columns for category name,
 * URL, edit and delete before binding hrefList. ChangePage reads the same filter again, moves the
 * pager and calls BindData.
 */
using System;
using System.Web;
using Wuqi.Webdiyer;
using System.Data;
using MelraTor.MyBlog.Core.Blog;
using MelraTor.MyBlog.Core.Category;
using MelraTor.MyBlog.Core.Href;

namespace MelraTor.MyBlog.Blog.Admin.Href
{
    public class Href : System.Web.UI.Page
    {
        protected HrefDAO hDAO = new HrefDAO();
        protected CategoryDAO cDAO = new CategoryDAO();

        private void Page_Load(object sender, System.EventArgs e) 
        {
            if(Session["Blog"] != null)
            {
                BlogVO vo = (BlogVO)Session["Blog"];
                if(!Page.IsPostBack)
                {
                    string CategoryStr = Page.Request.QueryString["CategoryID"];
                    // Without a CategoryID parameter the filter stays 0, and that 0 is passed to
                    // both LoadCount and LoadList. A non-numeric value makes Convert.ToInt32 throw
                    // a FormatException.
                    int CategoryID = 0;
                    if(CategoryStr != null)
                        CategoryID = Convert.ToInt32(CategoryStr);
                    // The count and the list use the same BlogID and CategoryID, so the pager's
                    // page count matches the filtered list.
                    pager.RecordCount = hDAO.LoadCount(vo.BlogID,CategoryID);
                    BindData(vo.BlogID,CategoryID);
                }
            }
            else
                Page.Response.Redirect("/Login.aspx");
        }

        private void BindData(int BlogID,int CategoryID)
        {
            DataSet ds = cDAO.LoadList(BlogID,"h");
            ds.Tables[0].Columns.Add("CategoryStr");
            for(int i = 0;i < ds.Tables[0].Rows.Count;i++)
            {
                // Each category name links back to this page with its CategoryID as the filter.
                ds.Tables[0].Rows[i]["CategoryStr"] = "<a href=\"Href.aspx?CategoryID=" + ds.Tables[0].Rows[i]["CategoryID"].ToString() + "\">" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["Name"].ToString()) + "</a>";
            }
            hrefCategory.DataSource = ds.Tables[0].DefaultView;
            hrefCategory.DataBind();

			// The third argument is the number of links before the current 1-based page: PageSize
			// 15 on page 4 gives 15 * (4 - 1) = 45.
			DataSet dsHref = hDAO.LoadList(BlogID,CategoryID,pager.PageSize * ( pager.CurrentPageIndex - 1 ),pager.PageSize); 
            dsHref.Tables[0].Columns.Add("Category");
            dsHref.Tables[0].Columns.Add("Edit");
            dsHref.Tables[0].Columns.Add("Remove");
            for(int i = 0;i < dsHref.Tables[0].Rows.Count;i++)
            {
                // One CategoryDAO lookup per link puts the HTML-encoded category name into the
                // added Category column.
                dsHref.Tables[0].Rows[i]["Category"] = HttpUtility.HtmlEncode(cDAO.Load(Convert.ToInt32(dsHref.Tables[0].Rows[i]["CategoryID"])).Name);
                dsHref.Tables[0].Rows[i]["Url"] = "<a href=\"http://" + dsHref.Tables[0].Rows[i]["Url"].ToString() + "\" target=\"_blank\">" + dsHref.Tables[0].Rows[i]["Url"].ToString() + "</a>";
                dsHref.Tables[0].Rows[i]["Edit"] = "<a href=\"Edit.aspx?HrefID=" + dsHref.Tables[0].Rows[i]["HrefID"].ToString() + "\">修改</a>";
                // The delete link carries Session["Key"], which Remove.aspx compares with its Key
                // parameter.
                dsHref.Tables[0].Rows[i]["Remove"] = "<a href=\"Remove.aspx?HrefID=" + dsHref.Tables[0].Rows[i]["HrefID"].ToString() + "&Key=" + Session["Key"] + "\">删除</a>";
            }
            hrefList.DataSource = dsHref.Tables[0].DefaultView;
            hrefList.DataBind();
            
            pager.CustomInfoText = "共" + pager.PageCount.ToString() + "页，当前为第" + pager.CurrentPageIndex.ToString() + "页";
        }

        protected void ChangePage(Object src, PageChangedEventArgs e)    
        {
            // The filter is read the same way as in Page_Load, so a page change keeps the category
            // filter from the URL.
            string CategoryStr = Page.Request.QueryString["CategoryID"];
                    int CategoryID = 0;
                    if(CategoryStr != null)
                        CategoryID = Convert.ToInt32(CategoryStr);

            pager.CurrentPageIndex = e.NewPageIndex;
            BindData(((BlogVO)Session["Blog"]).BlogID,CategoryID);
        }

        #region WebForm 设计器生成的代码
        protected System.Web.UI.WebControls.DataList hrefCategory;
        protected System.Web.UI.WebControls.DataList hrefList;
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
