/*
 * Shows one essay with its comments and takes new comments. On first load, Page_Load fills the
 * labels from the essay, binds its comments and counts a view unless the query string carries a
 * sending flag. addButton_Click stores a comment and redirects back with sending=true, so
 * returning after posting does not add a view. FeedbackLink turns a commenter's name into a link
 * only for absolute http or https URLs.
 */
namespace MelraTor.MyBlog.Blog{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Core.Picture;
	using Core.Essay;
	using Core.Article;
	using Core.Blog;
	using Core.FeedBack;
	using FreeTextBoxControls;


	/// <summary>
	/// View 的摘要说明。
	/// </summary>
	public class View : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal title;
		protected System.Web.UI.WebControls.Label lbl_title;
		protected System.Web.UI.WebControls.Literal PostText;
		protected System.Web.UI.WebControls.Label lbl_time;
		protected System.Web.UI.WebControls.Label lbl_username;
		protected System.Web.UI.WebControls.Label lbl_view;
		protected System.Web.UI.WebControls.Label lbl_feedback;
		protected System.Web.UI.WebControls.DataList feedbackList;
		protected System.Web.UI.WebControls.Label isEdit;
		protected FeedBackDAO fDAO = new FeedBackDAO();
		protected System.Web.UI.WebControls.TextBox subject;
		protected System.Web.UI.WebControls.RequiredFieldValidator valSubject;
		protected System.Web.UI.WebControls.TextBox username;
		protected System.Web.UI.WebControls.RequiredFieldValidator valUsername;
		protected System.Web.UI.WebControls.TextBox url;
		protected System.Web.UI.WebControls.RequiredFieldValidator valUrl;
		protected System.Web.UI.WebControls.TextBox content;
		protected System.Web.UI.WebControls.RequiredFieldValidator valContent;
		protected System.Web.UI.WebControls.Button addButton;
		protected EssayDAO eDAO = new EssayDAO();
		protected BlogDAO bDAO = new BlogDAO();

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				int EssayID = Convert.ToInt32(this.Page.Request.QueryString["essayID"]);
				EssayVO evo = eDAO.Load(EssayID);
				// Subject and Content are written as stored, so any HTML in them renders. The
				// username label, by contrast, is encoded.
				title.Text = evo.Subject;
				lbl_title.Text = evo.Subject;
				PostText.Text = evo.Content;
				lbl_time.Text = evo.Time;
				lbl_username.Text = HttpUtility.HtmlEncode(bDAO.Load(evo.BlogID).Username);
				lbl_view.Text = evo.View.ToString();
				lbl_feedback.Text = evo.FeedBack.ToString();
				BindData(evo.BlogID,EssayID);
				if(!this.Page.IsPostBack)
				{
					// Prefills the comment subject with "re:" plus the essay subject.
					subject.Text = "re:"+evo.Subject;
					// A missing or empty sending value counts a view. The redirect after posting
					// sets sending to true, so that return trip is not counted.
					if(this.Request.QueryString["sending"]=="" || this.Request.QueryString["sending"]==null)
						eDAO.View(EssayID);
				}
			}
		}

		private void BindData(int BlogID,int EssayID)
		{
			// "e" selects comments on essays, matching the Category set when a comment is added
			// below.
			DataSet dSet = fDAO.LoadList(BlogID,EssayID,"e","");
			for(int i=0;i<dSet.Tables[0].Rows.Count;i++)
			{
				// Replaces each row's Username with ready-made HTML from FeedbackLink, so the list
				// shows it as markup rather than plain text.
				dSet.Tables[0].Rows[i]["Username"]=FeedbackLink(dSet.Tables[0].Rows[i]["Url"].ToString(),dSet.Tables[0].Rows[i]["Username"].ToString());
			}
			feedbackList.DataSource = dSet.Tables[0].DefaultView;
			feedbackList.DataBind();
		}

		internal static string FeedbackLink(string url,string username)
		{
			string text = HttpUtility.HtmlEncode(username);
			Uri uri;
			// Only absolute http or https URLs become links. A URL without a scheme, or one with
			// another scheme such as javascript:, yields just the encoded name.
			if(Uri.TryCreate(url,UriKind.Absolute,out uri) && (uri.Scheme==Uri.UriSchemeHttp || uri.Scheme==Uri.UriSchemeHttps))
				return "<a href=\""+HttpUtility.HtmlAttributeEncode(url)+"\" target=\"_blank\">"+text+"</a>";
			return text;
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
			// Stops when a required field is empty; no comment is stored.
			if(!this.Page.IsValid) return;
			int EssayID = Convert.ToInt32(this.Page.Request.QueryString["essayID"]);
			// The essay is reloaded to copy its BlogID, CategoryID and EssayID into the comment,
			// tying the comment to that essay.
			EssayVO evo = eDAO.Load(EssayID);

			FeedBackVO fbVO = new FeedBackVO();
			fbVO.BlogID = evo.BlogID;
			fbVO.Category = "e";
			fbVO.CategoryID = evo.CategoryID;
			fbVO.Content = this.content.Text;
			fbVO.ContentID = evo.EssayID;
			fbVO.Subject = this.subject.Text;
			// The time is stored as text in 24-hour yyyy-MM-dd HH:mm:ss form, taken from the
			// server's local clock.
			fbVO.Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			fbVO.Username = this.username.Text;
			fbVO.Url = this.url.Text;
			fDAO.Insert(fbVO);

			// Redirecting after the insert means a browser refresh repeats a GET rather than
			// posting the comment again. sending=true also skips the view count.
			Page.Response.Redirect("View.aspx?BlogID="+evo.BlogID+"&essayID="+EssayID+"&sending=true");
		}//END Func:addButton_Click
	}
}
