/*
 * Derives from the standard checked list box and adds no behaviour; its constructor is empty.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BELVOVEX.Controls
{
	/// <summary>
	/// Summary description for ESCheckedListBox.
	/// </summary>
	[ToolboxBitmap(typeof(System.Windows.Forms.CheckedListBox))]
	public class ESCheckedListBox : CheckedListBox
	{
		#region " Default "
		public ESCheckedListBox()
		{
		}
		#endregion
	}
}
