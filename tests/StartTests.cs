/*
 * Checks the main window at start: its panes, the listed collections, the inspector's drop-out
 * value and the File menu. Also checks that edits in the settings inspector reach the core's
 * StyleSettings object and mark the document dirty.
 */
using System.Linq;
using System.Windows.Forms;
using style_maker;
using Xunit;

namespace StyleBuilderUI.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowBuildsItsPanesAndListsTheCollections()
        {
            using (TestProgram program = new TestProgram())
            {
                ListView collections = TestProgram.Field<ListView>(program.Find<SMTreeView>(), "m_listView");
                Assert.Equal(new[] { "ink", "pencil" }, collections.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.NotNull(program.Find<StyleDesignPane>());
                NumericUpDown dropOut = TestProgram.Field<NumericUpDown>(program.Find<SettingsInspector>(), "m_ncDropOutLength");
                Assert.Equal(3.0m, dropOut.Value);
                // The File menu has these four items in this order; each & marks the access key of
                // the letter that follows it.
                Assert.Equal(new[] { "&Save", "Save &As...", "&Generate Template...", "&Preferences..." },
                    program.Window.Menu.MenuItems[0].MenuItems.Cast<MenuItem>().Select(m => m.Text));
            }
        }

        [Fact]
        public void SettingsTypedInTheInspectorReachTheCore()
        {
            using (TestProgram program = new TestProgram())
            {
                SettingsInspector inspector = program.Find<SettingsInspector>();
                StyleSettings settings = (StyleSettings)program.Core.GetBindingDataSource();

                NumericUpDown halo = TestProgram.Field<NumericUpDown>(inspector, "m_haloLength");
                halo.Focus();
                halo.Text = "12";
                // Return after typing commits 12 to the bound HaloLength.
                TestProgram.Call(halo, "OnKeyDown", new KeyEventArgs(Keys.Return));
                Assert.Equal(12m, settings.HaloLength);

                CheckBox useHalo = TestProgram.Field<CheckBox>(inspector, "m_useHalo");
                useHalo.Focus();
                // The check box starts unchecked, so one click turns UseHalo on; that change alone
                // is enough to make the document dirty.
                TestProgram.Call(useHalo, "OnClick", System.EventArgs.Empty);
                Assert.True(settings.UseHalo);
                Assert.True(program.Core.GetDocumentIsDirtyState());
            }
        }
    }
}
