using System;
using System.Drawing;
using System.Windows.Forms;
using BELVOVEX.Controls;

namespace BELVOVEX.Controls.Example
{
	/// <summary>
	/// One form that holds one of each control of the library, joined as a caller joins them.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Windows Forms needs a single-threaded apartment for its COM-based parts, such as the
		/// clipboard and drag and drop.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Form form = new Form();
			form.Text = "BELVOVEX.Controls";
			form.ClientSize = new Size(640, 480);

			ESTextBox textBox = new ESTextBox();
			textBox.SetBounds(10, 10, 200, 20);
			textBox.WaterText = "Your name";

			ESTextBox urlBox = new ESTextBox();
			urlBox.SetBounds(10, 40, 200, 20);
			urlBox.WaterText = "http://www.example.org";

			Panel panel = new Panel();
			panel.SetBounds(10, 70, 200, 80);
			panel.AutoScroll = true;
			panel.BorderStyle = BorderStyle.FixedSingle;
			// At 300 pixels high inside an 80-high panel, this label gives the panel a vertical
			// scroll range.
			ESLabel tall = new ESLabel();
			tall.SetBounds(0, 30, 150, 300);
			tall.Text = "Scroll with the wheel over the combo box.";
			ESComboBox comboBox = new ESComboBox();
			comboBox.SetBounds(0, 0, 150, 20);
			comboBox.Items.AddRange(new object[] { "One", "Two", "Three" });
			// Wheel turns over the combo box then scroll this panel.
			comboBox.ControlToScroll = panel;
			panel.Controls.Add(comboBox);
			panel.Controls.Add(tall);

			ListViewSortable listView = new ListViewSortable();
			listView.SetBounds(220, 10, 410, 140);
			listView.View = View.Details;
			listView.Columns.Add("Name", 130);
			listView.Columns.Add("Town", 130);
			listView.Columns.Add("Age", 130);
			listView.Items.Add(new ListViewItem(new string[] { "Carla", "Bern", "41" }));
			listView.Items.Add(new ListViewItem(new string[] { "Anton", "Zug", "29" }));
			listView.Items.Add(new ListViewItem(new string[] { "Berta", "Aarau", "35" }));
			// By the time this handler runs, the list has already set SelectedColumn and
			// SortAscending from the click. A new comparer is built on each click so that it picks
			// up both values.
			listView.ColumnClick += delegate(object sender, ColumnClickEventArgs e)
			{
				// Setting ListViewItemSorter sorts the items at once, so no separate Sort call is
				// needed.
				listView.ListViewItemSorter = new ItemComparer(listView.SelectedColumn, listView.SortAscending);
			};

			FadeButton fadeButton = new FadeButton();
			fadeButton.SetBounds(10, 160, 120, 30);
			fadeButton.Text = "FadeButton";

			GragientButton gradientButton = new GragientButton();
			gradientButton.SetBounds(140, 160, 120, 30);
			gradientButton.Text = "GragientButton";

			ESButton button = new ESButton();
			button.SetBounds(270, 160, 120, 30);
			button.Text = "ESButton";

			ESListView esListView = new ESListView();
			esListView.SetBounds(10, 200, 200, 80);
			esListView.Items.Add("ESListView item");

			ESTreeView treeView = new ESTreeView();
			treeView.SetBounds(220, 200, 200, 80);
			TreeNode root = treeView.Nodes.Add("Root");
			root.Nodes.Add("Child").Nodes.Add("Grandchild");
			treeView.ExpandAll();

			ESRSSErrorListView errorListView = new ESRSSErrorListView();
			errorListView.SetBounds(430, 200, 200, 80);
			errorListView.Items.Add("ESRSSErrorListView item");

			ESCheckBox checkBox = new ESCheckBox();
			checkBox.SetBounds(10, 290, 200, 20);
			checkBox.Text = "ESCheckBox";

			ESCheckedListBox checkedListBox = new ESCheckedListBox();
			checkedListBox.SetBounds(10, 320, 200, 60);
			checkedListBox.Items.AddRange(new object[] { "First", "Second" });

			ESDateTimePicker dateTimePicker = new ESDateTimePicker();
			dateTimePicker.SetBounds(220, 290, 200, 20);

			ESLabel label = new ESLabel();
			label.SetBounds(220, 320, 200, 20);
			label.Text = "ESLabel";

			ESNumericUpDown numericUpDown = new ESNumericUpDown();
			numericUpDown.SetBounds(220, 350, 100, 20);

			// A ToolTip is a component, not a control, so it is not added to the form.
			ESToolTip toolTip = new ESToolTip();
			toolTip.SetToolTip(button, "ESToolTip on the ESButton");

			// Controls added without a TabIndex take one in add order, so this order is the tab
			// order.
			form.Controls.AddRange(new Control[] { textBox, urlBox, panel, listView, fadeButton, gradientButton, button,
				esListView, treeView, errorListView, checkBox, checkedListBox, dateTimePicker, label, numericUpDown });

			// Blocks until the form is closed.
			Application.Run(form);
		}

		/// <summary>
		/// Sorts the rows by the text of one column, in either direction.
		/// </summary>
		class ItemComparer : System.Collections.IComparer
		{
			private int m_Column;
			private bool m_Ascending;

			public ItemComparer(int column, bool ascending)
			{
				m_Column = column;
				m_Ascending = ascending;
			}

			public int Compare(object x, object y)
			{
				// The age column is compared as text as well. With values of equal length, such as
				// 29, 35 and 41, this matches numeric order.
				int result = string.Compare(((ListViewItem)x).SubItems[m_Column].Text, ((ListViewItem)y).SubItems[m_Column].Text);
				return m_Ascending ? result : -result;
			}
		}
	}
}
