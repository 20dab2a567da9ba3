/*
 * Exercises the docking manager the way the client's main form drives it. Each test builds a
 * DockedForm, which lays out a left-docked panel holding a tree view and two document panes, then
 * shows the form and pumps the message loop so layout has run before any bounds are read. The
 * tests compare screen rectangles and child order, walk the primary site's saved layout tree,
 * follow the activation and closing of documents, and round-trip the layout through an XML file.
 * DockedForm's Dispose closes and disposes the form, so each test owns one form for its whole run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telerik.WinControls.Docking;
using Xunit;

namespace DS3.Tests
{
	/// <summary>
	/// The docking library (025) on the Telerik stand-in, set up as the client's main form does:
	/// a DockingManager filling a form, a DockPanel put into the primary site and docked left, and
	/// documents added with SetDocument.
	/// </summary>
	public class DockingTests
	{
		/// <summary>
		/// Holds the form and every docking object a test touches; after construction the form is
		/// shown and Second, set last, is the active document.
		/// </summary>
		private sealed class DockedForm : IDisposable
		{
			public readonly Form Form = new Form();
			public readonly DockingManager Manager = new DockingManager();
			public readonly DockPanel Panel = new DockPanel();
			public readonly TreeView Tree = new TreeView();
			public readonly DocumentPane First = new DocumentPane();
			public readonly DocumentPane Second = new DocumentPane();

			public DockedForm()
			{
				// A fixed client size keeps the bounds asserted later independent of the
				// platform's default form size.
				this.Form.ClientSize = new Size(800, 600);
				((ISupportInitialize)this.Manager).BeginInit();
				((ISupportInitialize)this.Panel).BeginInit();
				// Between BeginInit and EndInit the manager and panel can defer acting on these
				// property changes; the panel goes into the primary site before it gets its dock
				// state and size.
				this.Manager.Dock = DockStyle.Fill;
				this.Manager.PrimarySiteComponent.Controls.Add(this.Panel);
				this.Manager.TdiContainerVisible = true;
				this.Tree.Dock = DockStyle.Fill;
				this.Panel.Controls.Add(this.Tree);
				this.Panel.Text = "Inverters";
				this.Panel.CloseButtonVisible = false;
				this.Panel.DockState = DockState.DockedLeft;
				this.Panel.PreferredDockSize = new Size(250, 583);
				this.Panel.TabStripVisible = false;
				// The manager joins the form before EndInit, so initialization ends with the
				// manager already parented.
				this.Form.Controls.Add(this.Manager);
				((ISupportInitialize)this.Manager).EndInit();
				((ISupportInitialize)this.Panel).EndInit();
				// Showing the form and pumping messages creates the handles and runs layout, so
				// documents are only set on a live manager.
				this.Form.Show();
				Application.DoEvents();

				this.First.Text = "Document one";
				this.First.DockState = DockState.Document;
				this.Second.Text = "Document two";
				this.Second.DockState = DockState.Document;
				// Second is set last, which leaves it active; the first test relies on that.
				this.Manager.SetDocument(this.First);
				this.Manager.SetDocument(this.Second);
				Application.DoEvents();
			}

			/// <summary>
			/// Bounds are relative to the parent, so they are mapped through the parent to screen
			/// coordinates to compare controls with different parents; the control must have a
			/// parent.
			/// </summary>
			public Rectangle ScreenBounds(Control control)
			{
				return control.Parent.RectangleToScreen(control.Bounds);
			}

			/// <summary>Whether the first control is in front of the second (documents share their bounds).</summary>
			public static bool InFront(Control front, Control back)
			{
				// A lower child index is higher in Windows Forms z-order, so among panes with the
				// same bounds the lower index is the one seen; the comparison assumes both
				// controls share a parent.
				return front.Visible && front.Parent.Controls.GetChildIndex(front) < back.Parent.Controls.GetChildIndex(back);
			}

			public void Dispose()
			{
				this.Form.Close();
				this.Form.Dispose();
			}
		}

		/// <summary>
		/// Checks the layout left by construction: tree flush with the manager's left edge, active
		/// document to its right and reaching the manager's right edge.
		/// </summary>
		[Fact]
		public void PanelDockedLeftAndActiveDocumentFillTheRest()
		{
			using (DockedForm docked = new DockedForm())
			{
				Rectangle manager = docked.Manager.RectangleToScreen(docked.Manager.ClientRectangle);
				Rectangle tree = docked.ScreenBounds(docked.Tree);
				Rectangle document = docked.ScreenBounds(docked.Second);

				Assert.Same(docked.Second, docked.Manager.ActiveDocument);
				Assert.True(docked.Tree.Visible && DockedForm.InFront(docked.Second, docked.First));
				Assert.True(tree.Width > 0 && tree.Height > 0, "tree " + tree);
				Assert.True(document.Width > 0 && document.Height > 0, "document " + document);
				Assert.Equal(manager.Left, tree.Left);
				// A gap such as a splitter between tree and document is allowed; overlap is not.
				Assert.True(tree.Right <= document.Left, tree + " left of " + document);
				Assert.Equal(manager.Right, document.Right);
				// Both documents sit at the same location, so only their order tells which one
				// shows.
				Assert.Equal(document.Location, docked.ScreenBounds(docked.First).Location);

				// A floating group docked back onto the site (a drag of its caption) keeps what the site held.
				DockSite site = (DockSite)docked.Manager.PrimarySite;
				DockPanel other = new DockPanel { Text = "Other" };
				BinaryNode<LayoutList> group = new BinaryNode<LayoutList> { Value = new LayoutList() };
				group.Value.Add(other);
				// SetDock is non-public; its exact parameter types pick the overload that takes a
				// layout node.
				typeof(DockSite).GetMethod("SetDock", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(BinaryNode<LayoutList>), typeof(DockPosition) }, null)
					.Invoke(site, new object[] { group, DockPosition.Right });
				// Declared as null first so the lambda can call itself; it flattens the tree with
				// leaves giving their lists and inner nodes their left, then right subtree.
				Func<BinaryNode<LayoutList>, IEnumerable<IDockable>> held = null;
				held = n => n == null ? Enumerable.Empty<IDockable>() : (n.IsLeaf ? n.Value.Cast<IDockable>() : held(n.Left).Concat(held(n.Right)));
				IDockable[] layout = held((BinaryNode<LayoutList>)site.SaveState()).ToArray();
				Assert.Contains(docked.Panel, layout);
				Assert.Contains(docked.Second, layout);
				Assert.Contains(other, layout);
			}
		}

		[Fact]
		public void DocumentsAreSetActivatedAndClosedAsTheClientDoes()
		{
			using (DockedForm docked = new DockedForm())
			{
				DockingManager manager = docked.Manager;
				List<IDockable> activated = new List<IDockable>();
				List<IDockable> closing = new List<IDockable>();
				foreach (DocumentPane pane in new[] { docked.First, docked.Second })
				{
					// Every activation is recorded and answered by showing the pane, as the client
					// does; Closing records each pane asked to close.
					pane.Activated += (sender, e) => { activated.Add((IDockable)sender); manager.Show((IDockable)sender); };
					pane.Closing += (sender, e) => closing.Add((IDockable)sender);
				}

				// Document order is not asserted, so the list is sorted by Text, putting "Document
				// one" first.
				Assert.Equal(new IDockable[] { docked.First, docked.Second }, manager.Documents.Cast<IDockable>().OrderBy(d => d.Text));

				manager.ActiveDocument = docked.First;
				Application.DoEvents();
				Assert.Same(docked.First, manager.ActiveDocument);
				Assert.Contains(docked.First, activated);
				Assert.True(DockedForm.InFront(docked.First, docked.Second));

				// Closing First must raise its Closing event, drop it from Documents and its
				// parent control, and leave Second active.
				manager.CloseDocument(docked.First);
				Application.DoEvents();
				Assert.Equal(new IDockable[] { docked.First }, closing);
				Assert.Equal(new IDockable[] { docked.Second }, manager.Documents.Cast<IDockable>());
				Assert.Null(docked.First.Parent);
				Assert.Same(docked.Second, manager.ActiveDocument);

				// A handler that keeps a document open is asked once; closing all goes on past it.
				List<IDockable> asked = new List<IDockable>();
				// Cancels the first time a dockable is asked and allows any later time:
				// CloseAllDocuments asks Second once, gets Cancel, and Second stays open.
				DockingChangingEventHandler keep = (sender, e) => { e.Cancel = !asked.Contains(e.DockObject); asked.Add(e.DockObject); };
				manager.DockingStateChanging += keep;
				manager.CloseAllDocuments();
				// Detached so the next CloseAllDocuments closes Second without being asked.
				manager.DockingStateChanging -= keep;
				Assert.Equal(new IDockable[] { docked.Second }, asked);
				Assert.Equal(new IDockable[] { docked.Second }, manager.Documents.Cast<IDockable>());

				manager.CloseAllDocuments();
				Assert.Empty(manager.Documents.Cast<IDockable>());
				Assert.True(docked.Tree.Visible);
			}
		}

		[Fact]
		public void LayoutSavedByXmlDockingLoadsBack()
		{
			// A random name in the temp folder; the finally block deletes it even when an
			// assertion fails, and File.Delete does not throw for a missing file.
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
			try
			{
				using (DockedForm docked = new DockedForm())
				{
					DockingManager manager = docked.Manager;
					// Saved while both documents are open and the panel is docked left.
					manager.SaveXML(file);

					// The layout is changed on purpose, and the assertion below proves it moved,
					// so the later checks show what LoadXML restored.
					manager.CloseDocument(docked.First);
					manager.SetDock(docked.Panel, DockPosition.Right);
					Application.DoEvents();
					Assert.True(docked.ScreenBounds(docked.Tree).Left > docked.ScreenBounds(docked.Second).Left);

					manager.LoadXML(file);
					Application.DoEvents();

					IDockable[] documents = manager.Documents.Cast<IDockable>().ToArray();
					Assert.Equal(2, documents.Length);
					// First is matched by ID and checked by Text, while Second is expected as the
					// same instance.
					IDockable first = documents.Single(d => d.ID == docked.First.ID);
					Assert.Equal("Document one", first.Text);
					Assert.Contains(docked.Second, documents);
					// After loading, the panel is docked again and the tree is back to the left of
					// the active document.
					Assert.Equal(DockState.Docked, docked.Panel.DockState);
					Rectangle tree = docked.ScreenBounds(docked.Tree);
					Rectangle document = docked.ScreenBounds((Control)manager.ActiveDocument);
					Assert.True(tree.Width > 0 && document.Width > 0);
					Assert.True(tree.Right <= document.Left, tree + " left of " + document);
				}
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
