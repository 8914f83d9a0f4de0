/*
 * Simulates left-button presses on the SMTreeView's collections list and checks the rows, the
 * core's collections and strokes, and the tree's geometry helpers. Each test builds its own
 * TestProgram, whose list starts with the headers "ink" and "pencil". A press near a header's left
 * edge expands or folds that header, so later row indexes depend on earlier presses.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace StyleBuilderUI.Tests
{
    public class CollectionsBrowserTests
    {
        // Presses and releases the left button at x in row index of the collections list.
        private static void Click(ListView list, int index, int x, bool release = true)
        {
            // The press lands at the row's vertical middle, in the list's client coordinates, so
            // only x decides what is hit.
            Rectangle row = list.GetItemRect(index);
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, row.Top + row.Height / 2, 0);
            TestProgram.Call(list, "OnMouseDown", e);
            // Passing release as false leaves only the press, which the header-menu test needs
            // before it clicks the menu item.
            if (release)
            {
                TestProgram.Call(list, "OnMouseUp", e);
            }
        }

        private static string[] Rows(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        [Fact]
        public void ExpanderListsAndFoldsTheImages()
        {
            using (TestProgram program = new TestProgram())
            {
                ListView list = TestProgram.Field<ListView>(program.Find<SMTreeView>(), "m_listView");
                // A press at x 5 on ink lists its three images below it, and a second press folds
                // them again.
                Click(list, 0, 5);
                Assert.Equal(new[] { "ink", "curve", "dash", "sweep", "pencil" }, Rows(list));

                Click(list, 0, 5);
                Assert.Equal(new[] { "ink", "pencil" }, Rows(list));
            }
        }

        [Fact]
        public void CloseIconRemovesTheCollection()
        {
            using (TestProgram program = new TestProgram())
            {
                ListView list = TestProgram.Field<ListView>(program.Find<SMTreeView>(), "m_listView");
                // Row 1 stays the pencil header after expansion because images are listed below
                // their header; x 20 on that header removes the collection.
                Click(list, 1, 5);
                Click(list, 1, 20);

                Assert.Equal(new[] { "ink" }, Rows(list));
                Assert.Equal(new[] { "ink" }, program.Core.Collections.Select(c => c.Value));
            }
        }

        [Fact]
        public void HeaderMenuAddsTheCollectionToTheStyle()
        {
            using (TestProgram program = new TestProgram())
            {
                SMTreeView tree = program.Find<SMTreeView>();
                Click(TestProgram.Field<ListView>(tree, "m_listView"), 1, 60, false);
                TestProgram.Field<MenuItem>(tree, "menuItem1").PerformClick();

                // These are pencil's non-blank strokes: one of length 128, two of 256 and one of
                // 512.
                Assert.Equal(new[] { 128, 256, 256, 512 }, program.Core.Strokes.Where(s => !s.Blank).Select(s => s.Length));
            }
        }

        [Fact]
        public void StrokeRowLabelAndThumbnailArea()
        {
            using (TestProgram program = new TestProgram())
            {
                SMTreeView tree = program.Find<SMTreeView>();
                ListView list = TestProgram.Field<ListView>(tree, "m_listView");
                Click(list, 0, 5);
                // With ink expanded, row 1 is its first image, curve.
                object curve = list.Items[1];
                Rectangle row = list.GetItemRect(1);
                Rectangle stroke = (Rectangle)TestProgram.Call(tree, "GetItemStrokeRectangle", curve);

                Assert.Equal("200 x 16", TestProgram.Call(tree, "GetStrokeItemLabel", curve, 200, 16));
                Assert.Equal(row.Left + 18, stroke.Left);
                // The thumbnail area starts 18 px into the row and is 20 to 100 px wider than the
                // 200 px stroke.
                Assert.InRange(stroke.Width, 200 + 20, 200 + 100);
                Point middle = new Point(stroke.Left + 100, row.Top + row.Height / 2);
                // A point 100 px into the thumbnail area gives hint 5, and x 3 in the same row
                // gives 4.
                Assert.Equal(5, TestProgram.Call(tree, "GetFocusHintFromMouseLoc", 1, middle));
                Assert.Equal(4, TestProgram.Call(tree, "GetFocusHintFromMouseLoc", 1, new Point(3, middle.Y)));
            }
        }
    }
}
