using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace BELVOVEX.Controls.Tests
{
	public class SimpleControlsTests
	{
		[Fact]
		public void ComboBoxWheelScrollsItsPanelWithinTopAndHeight()
		{
			Panel panel = new Panel();
			panel.SetBounds(0, 0, 200, 80);
			panel.AutoScroll = true;
			Label tall = new Label();
			// At 400 pixels high, the label gives the 80-high panel its vertical scroll range.
			tall.SetBounds(0, 30, 300, 400);
			ESComboBox combo = new ESComboBox();
			combo.SetBounds(0, 0, 150, 20);
			combo.ControlToScroll = panel;
			panel.Controls.Add(combo);
			panel.Controls.Add(tall);

			using (Form form = Ui.Show(panel))
			{
				// Wheel up at the top leaves the position at 0.
				Ui.Call(combo, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, 120));
				Assert.Equal(0, panel.AutoScrollOffset.Y);
				Assert.Equal(0, panel.AutoScrollPosition.Y);

				// The wheel is marked handled, and the panel keeps its horizontal position.
				panel.AutoScrollPosition = new Point(50, 0);
				// HandledMouseEventArgs lets the Handled flag be read back after the call.
				HandledMouseEventArgs wheel = new HandledMouseEventArgs(MouseButtons.None, 0, 5, 5, -60);
				Ui.Call(combo, "OnMouseWheel", wheel);
				Assert.True(wheel.Handled);
				// AutoScrollPosition reads back negated, so setting (50, 0) gives (-50, 0). A
				// delta of -60 scrolls down 60 pixels.
				Assert.Equal(-50, panel.AutoScrollPosition.X);
				Assert.Equal(-60, panel.AutoScrollPosition.Y);
				// This second turn brings the offset to 120.
				Ui.Call(combo, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, -60));
				// The offset of 120 has passed the panel's height of 80: the wheel stops there.
				Ui.Call(combo, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, -60));
				Assert.Equal(-120, panel.AutoScrollPosition.Y);

				// A delta of +120 moves from 120 back to 0.
				Ui.Call(combo, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, 120));
				Assert.Equal(0, panel.AutoScrollPosition.Y);
			}
		}

		[Fact]
		public void ButtonIsDoubleBufferedAndKeepsItsFlags()
		{
			ESButton button = new ESButton();
			// Chaked and MouseEntred must survive a click unchanged.
			button.Chaked = true;
			button.MouseEntred = true;

			using (Form form = Ui.Show(button))
			{
				button.PerformClick();
				Application.DoEvents();
				Assert.True(Ui.Get<bool>(button, "DoubleBuffered"));
				Assert.True(button.Chaked);
				Assert.True(button.MouseEntred);
			}
		}

		[Fact]
		public void TreeViewCollapseEventsReachTheCaller()
		{
			ESTreeView tree = new ESTreeView();
			TreeNode root = tree.Nodes.Add("Root");
			root.Nodes.Add("Child");
			bool cancel = true;
			int before = 0;
			int after = 0;
			// Cancelling in BeforeCollapse keeps the node expanded, and AfterCollapse is then not
			// raised.
			tree.BeforeCollapse += delegate(object sender, TreeViewCancelEventArgs e) { before++; e.Cancel = cancel; };
			tree.AfterCollapse += delegate { after++; };

			using (Form form = Ui.Show(tree))
			{
				root.Expand();
				root.Collapse();
				Assert.Equal(1, before);
				Assert.Equal(0, after);
				Assert.True(root.IsExpanded);

				cancel = false;
				root.Collapse();
				Assert.Equal(2, before);
				Assert.Equal(1, after);
				Assert.False(root.IsExpanded);
				Assert.True(Ui.Get<bool>(tree, "DoubleBuffered"));
			}
		}

		[Fact]
		public void ListViewsListTheirItems()
		{
			ESListView list = new ESListView();
			ESRSSErrorListView errors = new ESRSSErrorListView();
			// Moving the second list aside keeps the two from overlapping on the form.
			errors.Left = 150;

			using (Form form = Ui.Show(list, errors))
			{
				list.Items.Add("one");
				errors.Items.Add("error");
				Assert.Equal("one", list.Items[0].Text);
				Assert.Equal("error", errors.Items[0].Text);
				Assert.True(Ui.Get<bool>(list, "DoubleBuffered"));
			}
		}

		[Fact]
		public void ThinControlsBehaveAsTheirBasesOnAForm()
		{
			ESCheckBox checkBox = new ESCheckBox();
			ESCheckedListBox checkedList = new ESCheckedListBox();
			checkedList.Items.AddRange(new object[] { "a", "b" });
			checkedList.Top = 30;
			ESDateTimePicker picker = new ESDateTimePicker();
			picker.Top = 100;
			ESLabel label = new ESLabel();
			label.Top = 130;
			label.Text = "label";
			ESNumericUpDown number = new ESNumericUpDown();
			number.Top = 160;
			ESToolTip toolTip = new ESToolTip();
			toolTip.SetToolTip(label, "tip");

			using (Form form = Ui.Show(checkBox, checkedList, picker, label, number))
			{
				// With AutoCheck on by default, a click toggles Checked from false to true.
				Ui.Call(checkBox, "OnClick", EventArgs.Empty);
				checkedList.SetItemChecked(1, true);
				// 29 February 2020 is a valid leap day. Only the date part is compared.
				picker.Value = new DateTime(2020, 2, 29);
				// From the default value 0 with increment 1, one step up gives 1.
				number.UpButton();

				Assert.True(checkBox.Checked);
				Assert.Equal("b", Assert.Single(checkedList.CheckedItems));
				Assert.Equal(new DateTime(2020, 2, 29), picker.Value.Date);
				Assert.True(label.Visible);
				Assert.Equal(1m, number.Value);
				Assert.Equal("tip", toolTip.GetToolTip(label));
			}
		}
	}
}
