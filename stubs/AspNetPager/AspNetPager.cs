// Stand-in for the third-party Web Forms pager control Wuqi.Webdiyer.AspNetPager, which no
// package registry serves. It has only the members the site's pages use: it shows the info
// text and a link for each page, a click posts back and raises PageChanged, and its state is
// kept in view state across postbacks.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
	public class PageChangedEventArgs : EventArgs
	{
		private int newPageIndex;

		public PageChangedEventArgs(int newPageIndex)
		{
			this.newPageIndex = newPageIndex;
		}

		public int NewPageIndex
		{
			get { return newPageIndex; }
		}
	}

	public delegate void PageChangedEventHandler(object src, PageChangedEventArgs e);

	public class AspNetPager : WebControl, IPostBackEventHandler
	{
		public event PageChangedEventHandler PageChanged;

		public int RecordCount
		{
			get { object o = ViewState["RecordCount"]; return o == null ? 0 : (int)o; }
			set { ViewState["RecordCount"] = value; }
		}

		public int PageSize
		{
			get { object o = ViewState["PageSize"]; return o == null ? 10 : (int)o; }
			set { ViewState["PageSize"] = value; }
		}

		/// <summary>
		/// The current page, counted from 1.
		/// </summary>
		public int CurrentPageIndex
		{
			get { object o = ViewState["CurrentPageIndex"]; return o == null ? 1 : (int)o; }
			set { ViewState["CurrentPageIndex"] = value; }
		}

		public int PageCount
		{
			get { return (RecordCount + PageSize - 1) / PageSize; }
		}

		public string CustomInfoText
		{
			get { return (string)ViewState["CustomInfoText"]; }
			set { ViewState["CustomInfoText"] = value; }
		}

		public void RaisePostBackEvent(string eventArgument)
		{
			if (PageChanged != null)
				PageChanged(this, new PageChangedEventArgs(Convert.ToInt32(eventArgument)));
		}

		protected override HtmlTextWriterTag TagKey
		{
			get { return HtmlTextWriterTag.Div; }
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.Write(CustomInfoText);
			for (int i = 1; i <= PageCount; i++)
			{
				writer.Write(" ");
				if (i == CurrentPageIndex)
				{
					writer.Write(i);
					continue;
				}
				writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString(), true));
				writer.RenderBeginTag(HtmlTextWriterTag.A);
				writer.Write(i);
				writer.RenderEndTag();
			}
		}
	}
}
