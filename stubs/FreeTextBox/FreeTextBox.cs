// Stand-in for the third-party Web Forms rich-text editor FreeTextBoxControls.FreeTextBox,
// which no package registry serves. It is a plain textarea: the posted text is Text, and a
// RequiredFieldValidator can check it. The toolbar and path settings the pages make are kept
// but draw nothing.
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FreeTextBoxControls
{
	[ValidationProperty("Text")]
	public class FreeTextBox : TextBox
	{
		public FreeTextBox()
		{
			TextMode = TextBoxMode.MultiLine;
		}

		public string ButtonPath
		{
			get { return (string)ViewState["ButtonPath"]; }
			set { ViewState["ButtonPath"] = value; }
		}

		public string ImageGalleryPath
		{
			get { return (string)ViewState["ImageGalleryPath"]; }
			set { ViewState["ImageGalleryPath"] = value; }
		}

		public ArrayList Toolbars
		{
			get { return toolbars; }
			set { toolbars = value; }
		}

		private ArrayList toolbars = new ArrayList();
	}

	public class ToolbarGenerator
	{
		/// <summary>
		/// Splits a toolbar string into its toolbars ('|' between them) and their button names
		/// (',' or ';' between them).
		/// </summary>
		public static ArrayList ToolbarsFromString(string toolbars)
		{
			ArrayList result = new ArrayList();
			foreach (string toolbar in toolbars.Split('|'))
				result.Add(toolbar.Split(',', ';'));
			return result;
		}
	}
}
