/*
 * An unchanged list view that borrows the standard list view's toolbox icon.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BELVOVEX.Controls
{
	[ToolboxBitmap(typeof(System.Windows.Forms.ListView))]
	public class ESRSSErrorListView : System.Windows.Forms.ListView
	{
		public ESRSSErrorListView()
		{
		}
	}
}
