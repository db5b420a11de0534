/*
 * Shows the signed-in blog's feedback as a paged list in the admin area. Each entry's subject
 * links to View.aspx, and each entry has a delete link to Remove.aspx. On the first request only,
 * Page_Load sets the pager's RecordCount from fDAO.LoadCount. BindData then fetches one page,
 * rewrites the display columns into HTML and binds them to feedbackList. ChangePage handles the
 * pager's event by moving CurrentPageIndex and calling BindData again, and a request with no blog
 * in Session["Blog"] is sent to /Login.aspx.
 */
using System;
using System.Web;
using Wuqi.Webdiyer;
using MelraTor.MyBlog.Core.Blog;
using MelraTor.MyBlog.Core.Category;
using MelraTor.MyBlog.Core.FeedBack;

namespace MelraTor.MyBlog.Blog.Admin.FeedBack
{
    public class FeedBack : System.Web.UI.Page
    {
        protected FeedBackDAO fDAO = new FeedBackDAO();
        protected CategoryDAO cDAO = new CategoryDAO();

        private void Page_Load(object sender, System.EventArgs e) 
        {
            if(Session["Blog"] != null)
            {
                BlogVO vo = (BlogVO)Session["Blog"];
                // The count and the first page are loaded only on the first GET; ChangePage does
                // not set RecordCount again.
                if(!Page.IsPostBack)
                {
                    pager.RecordCount = fDAO.LoadCount(vo.BlogID);
                    BindData(vo.BlogID);
                }
            }
            else
                Page.Response.Redirect("/Login.aspx");
        }

        private void BindData(int BlogID)
        {
            // CurrentPageIndex is 1-based, so the second argument is the number of rows before the
            // current page: with PageSize 10 on page 3 it is 10 * (3 - 1) = 20.
            System.Data.DataSet ds = fDAO.LoadList(BlogID,pager.PageSize * ( pager.CurrentPageIndex - 1 ),pager.PageSize); 
            // The result set has no Remove column, so one is added here to hold each row's delete
            // link.
            ds.Tables[0].Columns.Add("Remove");
            for(int i = 0;i < ds.Tables[0].Rows.Count;i++)
            {
                ds.Tables[0].Rows[i]["Subject"] = "<a href=\"View.aspx?FeedBackID=" + ds.Tables[0].Rows[i]["FeedBackID"].ToString() + "\">" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["Subject"].ToString()) + "</a>";
                // One CategoryDAO lookup per row turns CategoryID into the HTML-encoded category
                // name.
                ds.Tables[0].Rows[i]["Category"] = HttpUtility.HtmlEncode(cDAO.Load(Convert.ToInt32(ds.Tables[0].Rows[i]["CategoryID"])).Name);
                // The name is fully qualified because inside this namespace plain View would mean
                // the feedback View page class.
                ds.Tables[0].Rows[i]["Username"] = MelraTor.MyBlog.Blog.View.FeedbackLink(ds.Tables[0].Rows[i]["Url"].ToString(),ds.Tables[0].Rows[i]["Username"].ToString());
                // The link carries Session["Key"], which Remove.aspx compares with its Key
                // parameter before deleting.
                ds.Tables[0].Rows[i]["Remove"] = "<a href=\"Remove.aspx?FeedBackID=" + ds.Tables[0].Rows[i]["FeedBackID"].ToString() + "&Key=" + Session["Key"] + "\">删除</a>";
            }
            feedbackList.DataSource = ds.Tables[0].DefaultView;
            feedbackList.DataBind();
            
            pager.CustomInfoText = "共" + pager.PageCount.ToString() + "页，当前为第" + pager.CurrentPageIndex.ToString() + "页";
        }

        protected void ChangePage(Object src, PageChangedEventArgs e)    
        {
            pager.CurrentPageIndex = e.NewPageIndex;
            BindData(((BlogVO)Session["Blog"]).BlogID);
        }

        #region WebForm 设计器生成的代码
        protected System.Web.UI.WebControls.DataList feedbackList;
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
