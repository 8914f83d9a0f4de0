/*
 * Tests the controller's saving. DoSave writes to the file that SaveStyleAs chose, and falls back
 * to the Save As dialog when that file can't be written. DlgSaveWarnings checks for a missing name
 * and for blank strokes, and each check follows a preference. New documents made from a collection
 * are tested too, as is the localizer's fallback. Every dialog is answered by a handler registered
 * with TestProgram.WhenShown before the call that opens it. Saved files are checked line by line
 * in key=value form.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using style_maker;
using Xunit;

namespace StyleBuilderUI.Tests
{
    public class SavingTests
    {
        [Fact]
        public void DoSaveWritesTheStyleToItsFile()
        {
            using (TestProgram program = new TestProgram())
            {
                string path = TestProgram.TempFile(".style");
                StyleSettings settings = (StyleSettings)program.Core.GetBindingDataSource();
                settings.StyleName = "Charcoal";
                // SaveStyleAs sets the file that DoSave later writes to, and the edits after it
                // give DoSave new content to write.
                program.Controller.SaveStyleAs(path);
                settings.HaloLength = 7;
                program.Core.AddStrokeSetToDocument(64);
                // The 64 set added above holds blanks; with this preference still on, DoSave would
                // stop at the blank-stroke warning, as the blank-stroke test shows.
                program.Core.SetPreference("WarnWhenSaveWithBlanks", false);

                Assert.True(program.Controller.DoSave());

                string[] lines = File.ReadAllLines(path);
                Assert.Contains("StyleName=Charcoal", lines);
                Assert.Contains("HaloLength=7", lines);
                // The new set's three strokes each give one line that starts with their length,
                // 64.
                Assert.Equal(3, lines.Count(l => l.StartsWith("64,")));
                // A successful DoSave leaves the document clean.
                Assert.False(program.Core.GetDocumentIsDirtyState());
            }
        }

        [Fact]
        public void ReadOnlyFileLeadsToTheSaveDialog()
        {
            using (TestProgram program = new TestProgram())
            {
                string path = TestProgram.TempFile(".style");
                ((StyleSettings)program.Core.GetBindingDataSource()).StyleName = "Charcoal";
                program.Controller.SaveStyleAs(path);
                // With the file read-only, DoSave turns to the "Save As" dialog, and the handler
                // cancels it, so DoSave returns false.
                File.SetAttributes(path, FileAttributes.ReadOnly);
                string shownName = null;
                // The handler records the dialog's title before pressing Cancel, so the title can
                // be checked after DoSave returns.
                TestProgram.WhenShown<Form>(dialog => { shownName = dialog.Text; TestProgram.Click(dialog, "Cancel"); });

                Assert.False(program.Controller.DoSave());
                Assert.Equal("Save As", shownName);
                File.SetAttributes(path, FileAttributes.Normal);
            }
        }

        [Fact]
        public void NoNameWarningCancelsOrIsTurnedOff()
        {
            using (TestProgram program = new TestProgram())
            {
                string path = TestProgram.TempFile(".style");
                program.Controller.SaveStyleAs(path);
                // The style still has no name; deleting the file shows whether each later DoSave
                // wrote it again.
                File.Delete(path);

                // Cancel in the warning dialog stops the save before anything is written.
                TestProgram.WhenShown<DlgSaveWarnings>(dialog => dialog.DialogResult = DialogResult.Cancel);
                Assert.False(program.Controller.DoSave());
                Assert.False(File.Exists(path));

                TestProgram.WhenShown<DlgSaveWarnings>(dialog =>
                {
                    // Unchecking this box and pressing OK saves the file and turns the no-name
                    // warning off. The default of true in GetPreference below would make the
                    // assert fail if the preference were never stored.
                    TestProgram.Field<CheckBox>(dialog, "no_name_warning_checkbox_").Checked = false;
                    dialog.DialogResult = DialogResult.OK;
                });
                Assert.True(program.Controller.DoSave());
                Assert.True(File.Exists(path));
                Assert.False(program.Core.GetPreference("WarnWhenSaveNoNameStyle", true));

                // Warning off: no dialog, the save goes through.
                File.Delete(path);
                Assert.True(program.Controller.DoSave());
                Assert.True(File.Exists(path));
            }
        }

        [Fact]
        public void BlankStrokesWarnOnlyWhileThePreferenceIsOn()
        {
            using (TestProgram program = new TestProgram())
            {
                ((StyleSettings)program.Core.GetBindingDataSource()).StyleName = "Charcoal";
                // The name is set, so only the blanks of the new 64 set can raise the dialog, and
                // its name panel stays hidden.
                program.Core.AddStrokeSetToDocument(64);
                bool noNameShown = true;
                TestProgram.WhenShown<DlgSaveWarnings>(dialog =>
                {
                    noNameShown = TestProgram.Field<Panel>(dialog, "style_name_panel_").Visible;
                    dialog.DialogResult = DialogResult.Cancel;
                });
                // CheckDocumentBeforeSave is private, so it is called by name; Cancel in the
                // dialog makes it return false.
                Assert.False((bool)TestProgram.Call(program.Controller, "CheckDocumentBeforeSave"));
                Assert.False(noNameShown);

                program.Core.SetPreference("WarnWhenSaveWithBlanks", false);
                // With the preference off, no dialog shows and the check passes.
                Assert.True((bool)TestProgram.Call(program.Controller, "CheckDocumentBeforeSave"));
            }
        }

        [Fact]
        public void NewStyleFromCollectionOnACleanStyle()
        {
            using (TestProgram program = new TestProgram())
            {
                program.Controller.CreateNewDocumentFromCollection(1);

                // On a clean document no question is asked, and collection 1 gives strokes of
                // lengths 128, 200 and 300.
                Assert.Equal(new[] { 128, 200, 300 }, program.Core.Strokes.Where(s => !s.Blank).Select(s => s.Length));
                ListBox strokes = TestProgram.Field<ListBox>(program.Find<StyleDesignPane>(), "m_strokeListBox");
                // The pane's list also holds separators and blanks, so only real stroke rows are
                // counted against the core.
                Assert.Equal(3, strokes.Items.Cast<UIStrokeItem>().Count(i => !i.IsSeparator && !i.IsBlankStroke));
            }
        }

        [Fact]
        public void UnsavedChangesAreAskedAboutFirst()
        {
            using (TestProgram program = new TestProgram())
            {
                program.Core.AddStrokeSetToDocument(64);
                // Cancel on the unsaved-changes question keeps the document, which still holds
                // only the 64 set.
                TestProgram.WhenShown<Form>(box => TestProgram.Click(box, "Cancel"));
                program.Controller.CreateNewDocumentFromCollection(1);
                Assert.Equal(new[] { 64 }, program.Core.Strokes.Select(s => s.Length).Distinct());

                // No lets the collection's document replace the unsaved one.
                TestProgram.WhenShown<Form>(box => TestProgram.Click(box, "No"));
                program.Controller.CreateNewDocumentFromCollection(1);
                Assert.DoesNotContain(64, program.Core.Strokes.Select(s => s.Length));
            }
        }

        [Fact]
        public void NewStyleShowsAndSavesTheNewSettings()
        {
            using (TestProgram program = new TestProgram())
            {
                SettingsInspector inspector = program.Find<SettingsInspector>();
                StyleDesignPane pane = program.Find<StyleDesignPane>();
                TextBox name = TestProgram.Field<TextBox>(inspector, "m_styleName");
                CheckBox useHalo = TestProgram.Field<CheckBox>(inspector, "m_useHalo");
                ComboBox width = TestProgram.Field<ComboBox>(pane, "m_cbStrokeWidth");
                program.Controller.CreateNewDocumentFromCollection(1);
                name.Focus();
                name.Text = "Chalky";
                // Focus leaves the name box before the check box is clicked, which commits the
                // typed name, as the assert on GetStyleName confirms.
                useHalo.Focus();
                TestProgram.Call(useHalo, "OnClick", System.EventArgs.Empty);
                // With this preference off, the width change below needs no resize dialog.
                program.Core.SetPreference("AskHowToAdjustStrokeWidth", false);
                width.SelectedItem = "32";
                TestProgram.Call(pane, "StrokeWidth_SelectionChanged", width, System.EventArgs.Empty);
                Assert.Equal("Chalky", program.Core.GetStyleName());
                Assert.Equal(32, program.Core.StrokeWidth);

                TestProgram.WhenShown<Form>(box => TestProgram.Click(box, "No"));
                // A new document from collection 2 puts the controls back to the starting values:
                // an empty name, no halo and width 16.
                program.Controller.CreateNewDocumentFromCollection(2);
                Assert.Equal("", name.Text);
                Assert.False(useHalo.Checked);
                Assert.Equal("16", width.Text);

                string path = TestProgram.TempFile(".style");
                // ValidateChildren validates every child control, so no control edit is left
                // pending before the save.
                program.Window.ValidateChildren();
                program.Controller.SaveStyleAs(path);
                string[] lines = File.ReadAllLines(path);
                Assert.Contains("StyleName=", lines);
                Assert.Contains("UseHalo=False", lines);
                // The width is saved as text under StkWidthTxt.
                Assert.Contains("StkWidthTxt=16", lines);
            }
        }

        [Fact]
        public void LocalizedStringFallsBackForAnUnknownKey()
        {
            Assert.Equal("Style Builder", MLocalizer.TheLocalizer.LocalizedString("MainWindowTitle"));
            // An unknown key gives null unless a fallback is passed, and then the fallback is
            // returned.
            Assert.Null(MLocalizer.TheLocalizer.LocalizedString("NoSuchKey"));
            Assert.Equal("fallback", MLocalizer.TheLocalizer.LocalizedString("NoSuchKey", "fallback"));
        }
    }
}
