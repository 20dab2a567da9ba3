/*
 * Checks that the tree view, spin editor and energy chart plotter behave as the program's UI code
 * expects, through their public events and properties. The tree test builds a three-node tree in a
 * shown form and sends mouse input to the inner WinForms control through reflection. The spin test
 * checks how a subclassed editor clamps values to its range. The plotter test gives
 * EnergyTodayPlotter a generated DataTable and inspects the JPEG it writes under the user's
 * documents folder. Each test disposes the form or deletes the file it creates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.MeasurementPlotter;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
using Xunit;

namespace DS3.Tests
{
	/// <summary>The Telerik stand-in's controls as the UI parts use them, and the energy chart of Core.</summary>
	public class TelerikControlsTests
	{
		/// <summary>A spin editor configured the way the range editors of the UI configure theirs.</summary>
		private class PercentEditor : RadSpinEditor
		{
			/// <summary>
			/// SpinEditorKeepsValueInRange depends on these settings: two decimal places and a
			/// range of -10 to 100 produce the clamped values it expects.
			/// </summary>
			public PercentEditor()
			{
				this.DecimalPlaces = 2;
				this.Minimum = -10;
				this.Maximum = 100;
			}
		}

		/// <summary>Raises a mouse event on the WinForms tree inside the RadTreeView, as a click there would.</summary>
		private static void Mouse(Control tree, string method, Point location)
		{
			// OnMouseDown and OnMouseUp are protected on Control, so they are reached with
			// NonPublic instance binding. For a misspelled name GetMethod returns null, and the
			// Invoke below then throws NullReferenceException.
			MethodInfo raise = typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic);
			// Sends one left click with no wheel delta; the location must be in the client
			// coordinates of the control passed in.
			raise.Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Left, 1, location.X, location.Y, 0) });
		}

		[Fact]
		public void TreeViewRaisesSelectedAndNodeMouseEventsWithTheNodeAndKeepsCheckStates()
		{
			using (Form form = new Form { ClientSize = new Size(300, 200) })
			{
				RadTreeView tree = new RadTreeView { Dock = DockStyle.Fill };
				form.Controls.Add(tree);
				// All three nodes show check boxes, so CheckState and NodeCheckedChanged apply to
				// each of them.
				RadTreeNode group = new RadTreeNode("Group", true) { ShowCheckBox = true };
				RadTreeNode first = new RadTreeNode("First") { ShowCheckBox = true };
				RadTreeNode second = new RadTreeNode("Second") { ShowCheckBox = true };
				group.Nodes.Add(first);
				group.Nodes.Add(second);
				tree.Nodes.Add(group);

				List<object> selected = new List<object>();
				List<RadTreeNode> down = new List<RadTreeNode>();
				List<RadTreeNode> up = new List<RadTreeNode>();
				List<RadTreeNode> checkedChanged = new List<RadTreeNode>();
				// The handler records the sender, so the assertion below expects the node itself,
				// not the tree, to be passed as sender.
				tree.Selected += (sender, e) => selected.Add(sender);
				tree.NodeMouseDown += (sender, e) => down.Add(e.Node);
				tree.NodeMouseUp += (sender, e) => up.Add(e.Node);
				tree.NodeCheckedChanged += (sender, e) => checkedChanged.Add(e.Node);

				// Setting Selected on the node, with no click, must both raise Selected and make
				// the node the tree's SelectedNode.
				second.Selected = true;
				Assert.Equal(new object[] { second }, selected);
				Assert.Same(second, tree.SelectedNode);
				Assert.Same(tree, second.TreeView);
				Assert.Same(group, second.Parent);

				// The form is shown and messages are pumped so that the node elements are laid
				// out, because the hit point below is computed from their bounding rectangles.
				form.Show();
				Application.DoEvents();
				TreeNodeUI firstUi = tree.TreeViewElement.Items.Cast<TreeNodeUI>().Single(ui => ui.AssociatedTreeNode == first);
				// The hit point is 2 pixels in from the left edge of the first node's element and
				// halfway down its height, so it falls on that node and not on a neighbour.
				Point point = new Point(firstUi.BoundingRectangle.X + 2, firstUi.BoundingRectangle.Y + firstUi.BoundingRectangle.Height / 2);
				// The mouse events go to the first child control. Its Left and Top are subtracted
				// because the point was taken from the element rectangle, while the event location
				// is relative to this child.
				Control native = tree.Controls[0];
				point.Offset(-native.Left, -native.Top);
				Mouse(native, "OnMouseDown", point);
				Mouse(native, "OnMouseUp", point);
				Assert.Equal(new[] { first }, down);
				Assert.Equal(new[] { first }, up);

				// Three states are kept; Indeterminate counts as checked.
				group.CheckState = ToggleState.Indeterminate;
				// With the parent at Indeterminate, checking one child leaves the parent unchanged
				// and the sibling Off. The event list holds only the two nodes that were set
				// directly, in the order they were set.
				first.Checked = true;
				Assert.Equal(ToggleState.Indeterminate, group.CheckState);
				Assert.True(group.Checked);
				Assert.Equal(ToggleState.On, first.CheckState);
				Assert.Equal(ToggleState.Off, second.CheckState);
				Assert.Equal(new[] { group, first }, checkedChanged);
			}
		}

		[Fact]
		public void SpinEditorKeepsValueInRange()
		{
			using (PercentEditor editor = new PercentEditor())
			{
				int changes = 0;
				editor.ValueChanged += (sender, e) => changes++;

				// Three assignments with three different results raise three ValueChanged events:
				// 12.5 is kept, 250 is clamped to 100 and -99 is clamped to -10.
				editor.Value = 12.5m;
				Assert.Equal(12.5m, editor.Value);
				editor.Value = 250;
				Assert.Equal(100m, editor.Value);
				editor.Value = -99;
				Assert.Equal(-10m, editor.Value);
				Assert.Equal(3, changes);

				// A narrower range takes the value with it.
				editor.Minimum = 0;
				// The value was -10, below the new minimum of 0, so it is raised to 0;
				// DecimalPlaces stays 2.
				Assert.Equal(0m, editor.Value);
				Assert.Equal(2, editor.DecimalPlaces);
			}
		}

		[Fact]
		public void EnergyTodayPlotterWritesTheChartImage()
		{
			// The plotter names its output after the table, so a GUID in the table name gives the
			// image a file name no other run uses.
			DataTable table = new DataTable("Test" + Guid.NewGuid().ToString("N"));
			table.Columns.Add("timestamp", typeof(double));
			table.Columns.Add("AcEnergy", typeof(double));
			// Adds fifteen rows for hours 6 to 20, with the timestamp as hour times 3600 and
			// energy rising by 250 per hour, from 0 to 3500.
			for (int hour = 6; hour <= 20; hour++)
			{
				table.Rows.Add(hour * 3600.0, (hour - 6) * 250.0);
			}
			// The folder as the plotter names it.
			string path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SolarInverter Monitoring\\charts"),
				table.TableName + "_Energy.jpg");

			try
			{
				// plotChart takes no arguments and reads the public data field, which is set in
				// the initializer.
				new EnergyTodayPlotter { data = table }.plotChart();

				Assert.True(File.Exists(path));
				using (Stream stream = File.OpenRead(path))
				using (Image image = Image.FromStream(stream))
				{
					Assert.Equal(new Size(800, 600), image.Size);
				}
			}
			finally
			{
				// This runs even when an assertion fails, and File.Delete does not throw when the
				// file was never written.
				File.Delete(path);
			}
		}
	}
}
