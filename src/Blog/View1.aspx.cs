/*
 * Shows one article, picked by the articleID query value, with its author, view and feedback
 * counts and its list of feedback, and takes new feedback through a validated form. Page_Load
 * loads the article and binds the feedback list on every request, postbacks included. Only on the
 * first request does it pre-fill the reply subject and count a view, and it skips the view when
 * the query carries a "sending" value. addButton_Click reloads the article, stores the feedback
 * and redirects back with sending=true, so the page shown after posting does not add a view.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MelraTor.MyBlog.Core.Article;
using MelraTor.MyBlog.Core.FeedBack;
using MelraTor.MyBlog.Core.Blog;

namespace MelraTor.MyBlog.Blog
{
	/// <summary>
	/// View1 的摘要说明。
	/// </summary>
	public class View1 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal title;
		protected System.Web.UI.WebControls.Label lbl_title;
		protected System.Web.UI.WebControls.Literal PostText;
		protected System.Web.UI.WebControls.Label lbl_time;
		protected System.Web.UI.WebControls.Label lbl_username;
		protected System.Web.UI.WebControls.Label lbl_view;
		protected System.Web.UI.WebControls.Label lbl_feedback;
		protected System.Web.UI.WebControls.Label isEdit;
		protected System.Web.UI.WebControls.DataList feedbackList;
		protected System.Web.UI.WebControls.TextBox subject;
		protected System.Web.UI.WebControls.RequiredFieldValidator valSubject;
		protected System.Web.UI.WebControls.TextBox username;
		protected System.Web.UI.WebControls.RequiredFieldValidator valUsername;
		protected System.Web.UI.WebControls.TextBox url;
		protected System.Web.UI.WebControls.RequiredFieldValidator valUrl;
		protected System.Web.UI.WebControls.TextBox content;
		protected System.Web.UI.WebControls.RequiredFieldValidator valContent;
		protected System.Web.UI.WebControls.Button addButton;
		protected ArticleDAO aDAO = new ArticleDAO();
		protected FeedBackDAO fDAO = new FeedBackDAO();
		protected BlogDAO bDAO = new BlogDAO();
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Convert.ToInt32 turns a missing articleID into 0, and a non-numeric value throws
			// FormatException.
			int ArticleID = Convert.ToInt32(this.Page.Request.QueryString["articleID"]);
			ArticleVO vo = aDAO.Load(ArticleID);
			title.Text = vo.Subject;
			lbl_title.Text = vo.Subject;
			PostText.Text = vo.Content;
			lbl_time.Text = vo.Time;
			// The author is the user name of the blog record found through the article's BlogID,
			// HTML-encoded before display.
			lbl_username.Text = HttpUtility.HtmlEncode(bDAO.Load(vo.BlogID).Username);
			lbl_view.Text = vo.View.ToString();
			lbl_feedback.Text = vo.FeedBack.ToString();
			// Binding runs before the postback check, so the list is rebuilt even when the add
			// button posts back.
			BindData(vo.BlogID, ArticleID);
			if (!this.Page.IsPostBack)
			{
				subject.Text = "re:" + vo.Subject;
				// The redirect from addButton_Click sets sending=true, so a view is counted only
				// when sending is absent or empty.
				if (Request.QueryString["sending"] == "" || Request.QueryString["sending"] == null)
					aDAO.View(ArticleID);
			}
		}
		private void BindData(int BlogID,int ArticleID)
		{
			System.Data.DataSet ds;
			// Category "a" is the same value addButton_Click stores, so newly added feedback shows
			// up in this list.
			ds = fDAO.LoadList(BlogID,ArticleID,"a","");
			for (int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				// Each Username cell is replaced with an anchor to the commenter's URL. The name
				// is HTML-encoded, and the URL is filtered by LinkUrl and then attribute-encoded,
				// so the DataList can write the cell out as markup.
				ds.Tables[0].Rows[i]["Username"] = "<a href=\"" 
					+ HttpUtility.HtmlAttributeEncode(LinkUrl(ds.Tables[0].Rows[i]["Url"].ToString()))
					+ "\" target=\"_blank\">" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["Username"].ToString()) + "</a>";
			}
			feedbackList.DataSource = ds.Tables[0].DefaultView;
			feedbackList.DataBind();
		}
		private static string LinkUrl(string url)
		{
			string value = url.Trim();
			if (value.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
				|| value.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
				|| value.IndexOf(':') < 0)
				return value;
			return "#";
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
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void addButton_Click(object sender, System.EventArgs e)
		{
			// Stops when any of the four required-field validators failed.
			if(!this.Page.IsValid) return;
			int ArticleID = Convert.ToInt32(this.Page.Request.QueryString["articleID"]);
			ArticleVO vo = aDAO.Load(ArticleID);
			FeedBackVO fvo = new FeedBackVO();
			fvo.BlogID = vo.BlogID;
			fvo.Category = "a";
			fvo.CategoryID = vo.CategoryID;
			fvo.Content = content.Text;
			fvo.ContentID = vo.ArticleID;
			fvo.Subject = subject.Text;
			// The time is stored as text in zero-padded year-month-day 24-hour form, so plain
			// string order matches time order.
			fvo.Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			fvo.Username = username.Text;
			fvo.Url = url.Text;
			fDAO.Insert(fvo);
			// Redirecting turns the post into a fresh GET, and sending=true keeps that request
			// from counting another view.
			this.Page.Response.Redirect("View1.aspx?BlogID=" + vo.BlogID
				+ "&articleID=" + ArticleID + "&sending=true");
		}
	}
}
