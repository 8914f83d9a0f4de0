/*
 * Tests the StyleDesignPane: its stroke-set menu and custom-length dialog, the icons on stroke
 * rows, the stroke-width combo with its resize dialog, and drag and drop onto the stroke list.
 * Drag and PickWidth imitate the user's steps by calling the pane's private handlers by name and
 * reading its private fields. PencilStyle loads the document whose list layout is noted above it.
 * Sets turns the core's strokes into one short string, so a whole document can be compared in one
 * assert. InItem builds points inside a row relative to its top or bottom edge.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using style_maker;
using Xunit;

namespace StyleBuilderUI.Tests
{
    public class StyleDesignPaneTests
    {
        /// <summary>
        /// These values are compared with the pane's m_dropActionId, and only these six occur in
        /// the tests.
        /// </summary>
        private const int kNone = -1, kEndOfSet = 0, kReplace = 1, kAbove = 2, kBelow = 3, kAnywhere = 5;

        // The pencil collection gives the list: 0-2 set 128 (short, 2 blanks), 3 separator,
        // 4-6 set 256 (medium, medium2, blank), 7 separator, 8-10 set 512 (long, 2 blanks).
        private static StyleDesignPane PencilStyle(TestProgram program)
        {
            program.Core.NewDocumentFromCollection(2);
            return program.Find<StyleDesignPane>();
        }

        private static ListBox List(StyleDesignPane pane)
        {
            return TestProgram.Field<ListBox>(pane, "m_strokeListBox");
        }

        // Each set as length:strokes, x a stroke, B a blank, N the newest stroke.
        private static string Sets(StyleMakerApp core)
        {
            // Every stroke is assumed to have an Id. N marks the stroke with the highest Id, and
            // the tests that don't care which one it is map N back to x.
            int newest = core.Strokes.Max(s => s.Id);
            // GroupBy keeps the order in which lengths first appear and the order of strokes
            // within each group. For the pencil document this gives "128:xBB 256:xxB 512:xBB",
            // which follows the core's own order.
            return string.Join(" ", core.Strokes.GroupBy(s => s.Length).Select(g => g.Key + ":" +
                string.Concat(g.Select(s => s.Blank ? 'B' : s.Id == newest ? 'N' : 'x'))));
        }

        private static Point InItem(ListBox list, int index, int x, int dy)
        {
            Rectangle r = list.GetItemRectangle(index);
            // A negative dy counts up from the row's exclusive Bottom, so -1 is the row's last
            // pixel line; a positive dy counts down from its top, so 1 is just inside it.
            return new Point(x, dy < 0 ? r.Bottom + dy : r.Top + dy);
        }

        private static DragDropImageItem Images(params string[] inkNames)
        {
            DragDropImageItem item = new DragDropImageItem();
            foreach (string name in inkNames)
            {
                item.AddItem(1, name);
            }
            return item;
        }

        // Drags the data over the point of the list and drops or leaves it there; returns the
        // drop action and target that the pane chose, and 1 when the drop-anywhere highlight shows.
        private static int[] Drag(StyleDesignPane pane, IDataObject data, Point p, bool drop = false)
        {
            ListBox list = List(pane);
            // DragEventArgs carries screen coordinates, so the point inside the list is converted
            // first.
            Point screen = list.PointToScreen(p);
            // Copy is the only allowed effect, and the current effect starts as None.
            DragEventArgs e = new DragEventArgs(data, 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.None);
            TestProgram.Call(pane, "m_strokeListBox_DragEnter", list, e);
            // The drop state is read right after DragEnter, so it shows what the pane chose for
            // this point before any drop.
            int[] target = { TestProgram.Field<int>(pane, "m_dropActionId"), TestProgram.Field<int>(pane, "m_dragDropTargetIndex"),
                TestProgram.Field<Panel>(pane, "m_dropHighlightTop").Visible ? 1 : 0 };
            if (drop)
            {
                TestProgram.Call(pane, "m_strokeListBox_DragDrop", list, e);
            }
            else
            {
                // Without a drop, DragLeave ends the drag so the next Drag call starts a new one.
                TestProgram.Call(pane, "m_strokeListBox_DragLeave", list, EventArgs.Empty);
            }
            return target;
        }

        [Fact]
        public void StrokeSetMenuAndStrokesPerSetShapeTheSetsAndTheListShowsTheirLengths()
        {
            using (TestProgram program = new TestProgram())
            {
                StyleDesignPane pane = PencilStyle(program);
                ContextMenu menu = TestProgram.Field<ContextMenu>(pane, "m_menuAddStrokeSet");
                // Item 0 adds the 64 set, which appears in the set list below.
                menu.MenuItems[0].PerformClick();

                string[] errors = new string[3];
                TestProgram.WhenShown<DlgAddCustomStrokeSet>(dlg =>
                {
                    NumericUpDown length = TestProgram.Field<NumericUpDown>(dlg, "m_numericStrokeLength");
                    ErrorProvider error = TestProgram.Field<ErrorProvider>(dlg, "m_errorProvider");
                    // "abc" is not a number and 2 is below the lowest length of 4, so both cancel
                    // validation with the range message; 300 passes and leaves the error text
                    // empty.
                    string[] typed = { "abc", "2", "300" };
                    for (int i = 0; i < typed.Length; i++)
                    {
                        length.Controls.OfType<TextBox>().First().Text = typed[i];
                        CancelEventArgs e = new CancelEventArgs();
                        TestProgram.Call(dlg, "OnValidateStrokeLength", length, e);
                        errors[i] = e.Cancel + ":" + error.GetError(length);
                    }
                    dlg.DialogResult = DialogResult.OK;
                });
                // Item 6 opens DlgAddCustomStrokeSet, and the handler's OK adds a set of length
                // 300.
                menu.MenuItems[6].PerformClick();

                string rangeError = "True:The stroke length must be a whole number from 4 to 8192.";
                Assert.Equal(new[] { rangeError, rangeError, "False:" }, errors);
                // The text box lists the set lengths in ascending order, separated by commas.
                Assert.Equal("64, 128, 256, 300, 512", TestProgram.Field<TextBox>(pane, "m_textStrokeSetList").Text);

                ComboBox perSet = TestProgram.Field<ComboBox>(pane, "m_cbNumStrokesPerSet");
                perSet.SelectedItem = "5";
                TestProgram.Call(pane, "NumStrokePerSet_SelectionChanged", perSet, EventArgs.Empty);
                // After 5 is picked, every length group in the core holds 5 strokes.
                Assert.All(program.Core.Strokes.GroupBy(s => s.Length), set => Assert.Equal(5, set.Count()));
            }
        }

        [Fact]
        public void IconsShowTheirToolTipsAndEraseOrDelete()
        {
            using (TestProgram program = new TestProgram())
            {
                StyleDesignPane pane = PencilStyle(program);
                ListBox list = List(pane);
                ToolTip tips = TestProgram.Field<ToolTip>(pane, "m_iconTooltips");
                Func<int, string> hover = x =>
                {
                    // Row 4 is medium, the first stroke of the 256 set, and the point lies 10 px
                    // below its top.
                    Point p = InItem(list, 4, x, 10);
                    TestProgram.Call(pane, "StrokeList_MouseMove", list, new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
                    return tips.GetToolTip(list);
                };
                // On that row, x 70 is over the erase icon, x 10 is over the delete-set icon, and
                // x 120 is over no icon.
                Assert.Equal("Erase this stroke", hover(70));
                Assert.Equal("Delete this stroke set", hover(10));
                Assert.True(string.IsNullOrEmpty(hover(120)));

                Action<int> click = x =>
                {
                    Point p = InItem(list, 4, x, 10);
                    TestProgram.Call(pane, "StrokeList_MouseUp", list, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
                };
                click(70);
                // Erasing medium blanks it in place, so the 256 set goes from xxB to BxB.
                Assert.Equal("128:xBB 256:BxB 512:xBB", Sets(program.Core).Replace('N', 'x'));
                click(10);
                // Deleting the set removes 256 from the set list.
                Assert.Equal("128, 512", TestProgram.Field<TextBox>(pane, "m_textStrokeSetList").Text);
            }
        }

        // Picks the width in the combo as a user would; returns whether the resize dialog asked.
        private static bool PickWidth(StyleDesignPane pane, string width, DialogResult answer)
        {
            bool asked = false;
            // The resize dialog is modal, so StrokeWidth_SelectionChanged doesn't return while it
            // is open. This Timer ticks on the UI thread through the dialog's own message loop.
            // Setting DialogResult closes the dialog with the chosen answer.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (DlgStrokeResizeWarning dlg in Application.OpenForms.OfType<DlgStrokeResizeWarning>().ToArray())
                    {
                        asked = true;
                        dlg.DialogResult = answer;
                    }
                };
                timer.Start();
                ComboBox combo = TestProgram.Field<ComboBox>(pane, "m_cbStrokeWidth");
                combo.SelectedItem = width;
                TestProgram.Call(pane, "StrokeWidth_SelectionChanged", combo, EventArgs.Empty);
            }
            return asked;
        }

        [Fact]
        public void StrokeWidthChangeAsksWhenThereAreStrokesAndThePreferenceSaysSo()
        {
            using (TestProgram program = new TestProgram())
            {
                StyleDesignPane pane = program.Find<StyleDesignPane>();
                ComboBox combo = TestProgram.Field<ComboBox>(pane, "m_cbStrokeWidth");
                // The new document has no strokes, so a width change needs no question.
                Assert.False(PickWidth(pane, "32", DialogResult.OK));
                Assert.Equal(32, program.Core.StrokeWidth);

                PencilStyle(program);
                // Loading the pencil document brings the width back to 16. Since that document has
                // strokes, the dialog asks, and Cancel keeps 16, in the core and in the combo's
                // text.
                Assert.True(PickWidth(pane, "8", DialogResult.Cancel));
                Assert.Equal(16, program.Core.StrokeWidth);
                Assert.Equal("16", combo.Text);

                Assert.True(PickWidth(pane, "8", DialogResult.OK));
                Assert.Equal(8, program.Core.StrokeWidth);
                // OK resizes every stroke row's image to the new height of 8 px.
                Assert.All(List(pane).Items.Cast<UIStrokeItem>().Where(i => !i.IsSeparator), i => Assert.Equal(8, i.Image.Height));

                program.Core.SetPreference("AskHowToAdjustStrokeWidth", false);
                // With the preference off, no dialog shows even though strokes exist, and the
                // width changes.
                Assert.False(PickWidth(pane, "32", DialogResult.Cancel));
                Assert.Equal(32, program.Core.StrokeWidth);
            }
        }

        [Fact]
        public void ChangeStrokeWidthDialogReportsTheUsersPickOverThePreset()
        {
            using (DlgChangeStrokeWidth dlg = new DlgChangeStrokeWidth { ResizeByScaling = true })
            {
                // ResizeByScaling starts at true, and a click on the crop button turns it false,
                // so the property follows the radio buttons.
                TestProgram.Field<RadioButton>(dlg, "m_radioButtonCrop").PerformClick();
                Assert.False(dlg.ResizeByScaling);
            }
        }

        [Fact]
        public void DropTargetFollowsThePointerAndTheNumberOfImages()
        {
            using (TestProgram program = new TestProgram())
            {
                StyleDesignPane pane = PencilStyle(program);
                ListBox list = List(pane);
                DataObject one = new DataObject(Images("dash"));
                DataObject two = new DataObject(Images("dash", "curve"));
                Point belowAll = new Point(100, list.GetItemRectangle(10).Bottom + 20);

                // One image at y 10 in medium gives replace, at its top line gives above, and at
                // its last line gives below. Over the 256 set's blank at x 30 the pane chooses end
                // of set with target 5. Two images over a 512 blank give end of set with target 8.
                // Below every row the drop-anywhere highlight shows with no target.
                Assert.Equal(new[] { kReplace, 4, 0 }, Drag(pane, one, InItem(list, 4, 100, 10)));
                Assert.Equal(new[] { kAbove, 4, 0 }, Drag(pane, one, InItem(list, 4, 100, 1)));
                Assert.Equal(new[] { kBelow, 4, 0 }, Drag(pane, one, InItem(list, 4, 100, -1)));
                Assert.Equal(new[] { kEndOfSet, 5, 0 }, Drag(pane, one, InItem(list, 6, 30, 10)));
                Assert.Equal(new[] { kEndOfSet, 8, 0 }, Drag(pane, two, InItem(list, 9, 100, 10)));
                Assert.Equal(new[] { kAnywhere, -1, 1 }, Drag(pane, two, belowAll));

                program.Core.AddStrokeSetToDocument(64);
                // The new 64 set's three blanks come first in the list, so row 1 belongs to it,
                // and the target is 0.
                Assert.Equal(new[] { kEndOfSet, 0, 0 }, Drag(pane, two, InItem(list, 1, 100, 10)));

                program.Core.ChangeNumberOfStrokesPerSet(10);
                // At 10 strokes per set the pane chooses no target for either drag.
                Assert.Equal(new[] { kNone, -1, 0 }, Drag(pane, two, InItem(list, 1, 100, 10)));
                Assert.Equal(new[] { kNone, -1, 0 }, Drag(pane, one, InItem(list, 1, 100, 1)));
            }
        }

        [Fact]
        public void BrowserImagesDropOntoStrokesSetsOrWhereTheyFitBest()
        {
            using (TestProgram program = new TestProgram())
            {
                StyleDesignPane pane = PencilStyle(program);
                ListBox list = List(pane);

                Drag(pane, new DataObject(Images("dash")), InItem(list, 4, 100, 1), true);
                // The image dropped above medium becomes the 256 set's first stroke, and the set
                // keeps three strokes with no blank left.
                Assert.Equal("128:xBB 256:Nxx 512:xBB", Sets(program.Core));

                Drag(pane, new DataObject(Images("dash", "curve")), InItem(list, 1, 100, 10), true);
                // Two images dropped on a 128 blank fill that set's two blanks.
                Assert.Equal("128:xxx 256:xxx 512:xBB", Sets(program.Core).Replace('N', 'x'));

                Drag(pane, new DataObject(Images("curve", "sweep")), new Point(100, list.GetItemRectangle(10).Bottom + 20), true);
                // Dropped below every row, curve and sweep start new sets of lengths 200 and 300.
                // Each new set has one stroke and two blanks, and the sets take their places in
                // length order.
                Assert.Equal("128:xxx 200:xBB 256:xxx 300:xBB 512:xBB", Sets(program.Core).Replace('N', 'x'));
            }
        }

        [Fact]
        public void ImageFilesDropOntoTheListAndOtherFilesAreRefused()
        {
            using (TestProgram program = new TestProgram())
            {
                StyleDesignPane pane = PencilStyle(program);
                ListBox list = List(pane);
                string text = Path.GetTempFileName();
                string png = text + ".png";
                using (Bitmap bmp = new Bitmap(512, 16))
                {
                    bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                }
                Point belowAll = new Point(100, list.GetItemRectangle(10).Bottom + 20);

                // A drop that mixes the 512-wide PNG with a file that isn't an image changes
                // nothing.
                Drag(pane, new DataObject(DataFormats.FileDrop, new[] { png, text }), belowAll, true);
                Assert.Equal("128:xBB 256:xxB 512:xBB", Sets(program.Core));
                Drag(pane, new DataObject(DataFormats.FileDrop, new[] { png }), belowAll, true);
                // Dropped alone, the PNG fills a blank in the set that matches its width, 512.
                Assert.Equal("128:xBB 256:xxB 512:xxB", Sets(program.Core));
                File.Delete(png);
                File.Delete(text);
            }
        }
    }
}
