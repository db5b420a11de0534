/*
 * Marks, on an ASP.NET Calendar, the days on which the blog from the query's BlogID has essays,
 * turning each into a link to Essay.aspx for that date. PreRender first swaps the thread culture
 * for a clone with one-character Chinese day names and Sunday as the first day. DayRender then
 * runs once per visible cell. On its first call it loads day arrays for the first cell's month and
 * the two after it into fields, and each cell is then checked against the array for its month.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MelraTor.MyBlog.Core.Essay;

namespace MelraTor.MyBlog.Controls.Blog
{
	/// <summary>
	///		Calendar 的摘要说明。
	/// </summary>
	public class Calendar : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Calendar entryCal;
		protected EssayDAO eDAO = new EssayDAO();
		/// <summary>
		/// Each array holds day numbers from the start; the scan below stops at the first 0 or at
		/// the end of the array.
		/// </summary>
		private int[] arrCurrentDays;
		private int[] arrPreDays;
		private int[] arrNextDays;
		private int intCurrentMonth;
		/// <summary>
		/// Months run from 1 to 12, so 0 in intPreMonth marks that the arrays are not loaded yet
		/// for this instance.
		/// </summary>
		private int intPreMonth;
		private int intNextMonth;

		private void Page_Load(object sender, System.EventArgs e)
		{	
		}

		private void entryCal_PreRender(object sender, System.EventArgs e)
		{
			Thread currentThread = Thread.CurrentThread;
			
			// Clone the current culture info so we don't make permanent changes
			CultureInfo modDateCulture = (CultureInfo)currentThread.CurrentCulture.Clone();

			// Assign the new culture info with a few changes	
			DateTimeFormatInfo datetimeFormatInfo = modDateCulture.DateTimeFormat;
			// DateTimeFormatInfo orders DayNames from Sunday, so the first entry is Sunday's
			// header.
			datetimeFormatInfo.DayNames = new string[7]{"日","一","二","三","四","五","六"};
			modDateCulture.DateTimeFormat.FirstDayOfWeek = System.DayOfWeek.Sunday;
			// The modified clone stays in effect for later code on this thread. It must be set
			// here, before rendering, because the calendar reads the culture when it draws.
			currentThread.CurrentCulture = modDateCulture;
		}

		private void entryCal_DayRender(object sender, System.Web.UI.WebControls.DayRenderEventArgs e)
		{
			int BlogID = Convert.ToInt32(this.Page.Request.QueryString["BlogID"]);
			CalendarDay day = e.Day;
			TableCell cell = e.Cell;
			// The first rendered cell sets the three months. Example: a first cell in November
			// gives 11, 12, 1, and a first cell in December gives 12, 1, 2 through the wrap-around
			// below.
			if(intPreMonth==0)
			{
				intPreMonth = day.Date.Month;
				intCurrentMonth = intPreMonth + 1;
				if(intCurrentMonth>12)
					intCurrentMonth = 1;
				intNextMonth = intCurrentMonth+1;
				if(intNextMonth>12)
					intNextMonth = 1;
				arrPreDays = eDAO.LoadDayArray(BlogID,day.Date.Year,intPreMonth);
				// Years come from AddMonths, so when the first cell is in December, the next
				// months are looked up in the following year.
				arrCurrentDays = eDAO.LoadDayArray(BlogID,day.Date.AddMonths(1).Year,intCurrentMonth);
				arrNextDays = eDAO.LoadDayArray(BlogID,day.Date.AddMonths(2).Year,intNextMonth);
			}
			int i = 0;
			if(day.Date.Month.Equals(intPreMonth))
			{
				// With arrPreDays {5, 12, 0, ...}, the cells for the 5th and the 12th are
				// replaced, and scanning stops at the 0.
				while(i<arrPreDays.Length && !arrPreDays[i].Equals(0))
				{
					if(day.Date.Day.Equals(arrPreDays[i]))
					{
						cell.Controls.Clear();
						// The link carries the cell's own year, month and day, and the day number
						// is shown bold and underlined.
						cell.Controls.Add(new LiteralControl("<a href=Essay.aspx?BlogID="+BlogID+"&year="+day.Date.Year+"&month="+day.Date.Month+"&day="+day.Date.Day+" style=\"text-decoration:underline\"><b>"+day.Date.Day+"</b></a>"));
					}
					i++;
				}
			}
			else if(day.Date.Month.Equals(intCurrentMonth))
			{
				while(i<arrCurrentDays.Length && !arrCurrentDays[i].Equals(0))
				{
					if(day.Date.Day.Equals(arrCurrentDays[i]))
					{
						cell.Controls.Clear();
						cell.Controls.Add(new LiteralControl("<a href=Essay.aspx?BlogID="+BlogID+"&year="+day.Date.Year+"&month="+day.Date.Month+"&day="+day.Date.Day+" style=\"text-decoration:underline\"><b>"+day.Date.Day+"</b></a>"));
					}
					i++;
				}
			}
			else if(day.Date.Month.Equals(intNextMonth))
			{
				while(i<arrNextDays.Length && !arrNextDays[i].Equals(0))
				{
					if(day.Date.Day.Equals(arrNextDays[i]))
					{
						cell.Controls.Clear();
						cell.Controls.Add(new LiteralControl("<a href=Essay.aspx?BlogID="+BlogID+"&year="+day.Date.Year+"&month="+day.Date.Month+"&day="+day.Date.Day+" style=\"text-decoration:underline\"><b>"+day.Date.Day+"</b></a>"));
					}
					i++;
				}
			}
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
			this.entryCal.PreRender += new System.EventHandler(this.entryCal_PreRender);
			this.entryCal.DayRender += new System.Web.UI.WebControls.DayRenderEventHandler(this.entryCal_DayRender);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
