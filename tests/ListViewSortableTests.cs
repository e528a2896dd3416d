using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace BELVOVEX.Controls.Tests
{
	public class ListViewSortableTests
	{
		[Fact]
		public void ColumnClickSelectsSortsAndThenRunsTheCallersHandler()
		{
			ListViewSortable list = new ListViewSortable();
			list.View = View.Details;
			list.Columns.Add("Name");
			list.Columns.Add("Age");
			list.Items.Add(new ListViewItem(new[] { "b", "1" }));
			list.Items.Add(new ListViewItem(new[] { "a", "2" }));
			List<string> seen = new List<string>();
			// The handler sees the column and direction already updated by the click, and setting
			// the sorter sorts at once.
			list.ColumnClick += delegate(object sender, ColumnClickEventArgs e)
			{
				seen.Add(list.SelectedColumn + (list.SortAscending ? " up" : " down"));
				list.ListViewItemSorter = Comparer<ListViewItem>.Create((x, y) =>
					(list.SortAscending ? 1 : -1) * string.Compare(x.SubItems[list.SelectedColumn].Text, y.SubItems[list.SelectedColumn].Text));
			};

			using (Form form = Ui.Show(list))
			{
				// A first click on a column sorts it ascending, and a second click on the same
				// column flips the direction. A click on another column starts ascending again:
				// column 1 puts "1", row "b", first.
				Ui.Call(list, "OnColumnClick", new ColumnClickEventArgs(0));
				Assert.Equal("a", list.Items[0].Text);
				Ui.Call(list, "OnColumnClick", new ColumnClickEventArgs(0));
				Assert.Equal("b", list.Items[0].Text);
				Ui.Call(list, "OnColumnClick", new ColumnClickEventArgs(1));
				Assert.Equal("b", list.Items[0].Text);
				Assert.Equal(new[] { "0 up", "0 down", "1 up" }, seen);
			}
		}

		[Fact]
		public void WheelHidesTheControlAndSettersTakeNoColumn()
		{
			ListViewSortable list = new ListViewSortable();
			UserControl attached = new UserControl();
			list.Control = attached;

			using (Form form = Ui.Show(list, attached))
			{
				// Turning the wheel over the list hides the control attached to it.
				Ui.Call(list, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, -120));
				Assert.False(attached.Visible);

				// Setting SelectedColumn directly keeps the direction set before it, unlike a
				// column click.
				list.SelectedColumn = -1;
				list.SortAscending = false;
				list.SelectedColumn = 0;
				Assert.Equal(0, list.SelectedColumn);
				Assert.False(list.SortAscending);
			}
		}
	}
}
