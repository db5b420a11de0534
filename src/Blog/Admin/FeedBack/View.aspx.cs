/*
 * Shows one feedback entry in context: the essay or article it was left on, plus every feedback
 * entry for that same content, with the viewed one highlighted. Page_Load loads the feedback by
 * FeedBackID and picks EssayDAO or ArticleDAO by its Category to fill the subject and content
 * labels. It then fetches the other feedback with fDAO.LoadList and rewrites the Subject and
 * Username columns before binding feedbackList. The page rebinds on every request, postback or
 * not, and sends users without a session blog to /Login.aspx.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI.WebControls;
using MelraTor.MyBlog.Core.Article;
using MelraTor.MyBlog.Core.Blog;
using MelraTor.MyBlog.Core.FeedBack;
using MelraTor.MyBlog.Core.Essay;

namespace MelraTor.MyBlog.Blog.Admin.FeedBack
{
    public class View : System.Web.UI.Page
    {
        protected FeedBackDAO fDAO = new FeedBackDAO();
        protected ArticleDAO aDAO = new ArticleDAO();
        protected EssayDAO eDAO = new EssayDAO();

        private void Page_Load(object sender, System.EventArgs e) 
        {
            if(Session["Blog"] != null)
            {
                int FeedBackID = Convert.ToInt32(Page.Request.QueryString["FeedBackID"]);
                FeedBackVO feedbackvo = fDAO.Load(FeedBackID);
                // Category "e" selects the essay; any other value, including empty, is loaded as
                // an article.
                if(feedbackvo.Category == "e")
                {
                   EssayVO essayvo = eDAO.Load(feedbackvo.ContentID);
                   subject.Text = essayvo.Subject;
                   content.Text = essayvo.Content;
                }
                else
                {
                   ArticleVO articlevo = aDAO.Load(feedbackvo.ContentID);
                   subject.Text = articlevo.Subject;
                   content.Text = articlevo.Content;
                }
                // The list is filtered by the feedback's own BlogID, ContentID and Category, so it
                // returns all entries on the same piece of content.
                DataSet ds = fDAO.LoadList(feedbackvo.BlogID,feedbackvo.ContentID,feedbackvo.Category,"");
                for(int i = 0;i < ds.Tables[0].Rows.Count;i++)
                {
                    // Encoding runs first, so the highlight markup added below for the current row
                    // is not itself encoded.
                    ds.Tables[0].Rows[i]["Subject"] = HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["Subject"].ToString());
                    // For the row whose FeedBackID equals the one being viewed, the subject is
                    // shown in red, followed by a delete link carrying Session["Key"] for
                    // Remove.aspx.
                    if(Convert.ToInt32(ds.Tables[0].Rows[i]["FeedBackID"].ToString()) == feedbackvo.FeedBackID)
                        ds.Tables[0].Rows[i]["Subject"] = "<font color=red>" + ds.Tables[0].Rows[i]["Subject"].ToString() + "</font>&nbsp;&nbsp;&nbsp;<a href=\"Remove.aspx?FeedBackID=" + ds.Tables[0].Rows[i]["FeedBackID"].ToString() + "&Key=" + Session["Key"] + "\">删除</a>";
                    // The name is fully qualified because in this namespace View alone means this
                    // page class.
                    ds.Tables[0].Rows[i]["Username"] = MelraTor.MyBlog.Blog.View.FeedbackLink(ds.Tables[0].Rows[i]["Url"].ToString(),ds.Tables[0].Rows[i]["Username"].ToString());
                }
                feedbackList.DataSource = ds.Tables[0].DefaultView;
                feedbackList.DataBind();
            }
            else
                Page.Response.Redirect("/Login.aspx");
        }

        #region WebForm 设计器生成的代码
        protected System.Web.UI.WebControls.Label subject;
        protected System.Web.UI.WebControls.Label content;
        protected System.Web.UI.WebControls.DataList feedbackList;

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
