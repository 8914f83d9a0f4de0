/*
 * Tests the stroke-template dialog through reflection on its private members. One test points the
 * static template file name at a fresh temporary path, fills in stroke lengths, answers the save
 * dialog from a timer and checks the saved bitmap's size and one edge pixel. The other feeds bad
 * and good text to the length validator and checks the cancel flag, the error text and the parsed
 * lengths.
 */
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace StyleBuilderUI.Tests
{
    public class TemplateTests
    {
        [Fact]
        public void SaveAsWritesTheTemplateAndClosesTheDialog()
        {
            using (TestProgram program = new TestProgram())
            using (DlgGenerateTemplate dialog = new DlgGenerateTemplate(program.Controller))
            {
                string path = TestProgram.TempFile(".png");
                // The field is static, so the target passed is null; the save that follows writes
                // to this path, which the test reads back below.
                typeof(DlgGenerateTemplate).GetField("s_template_file_name_", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, path);
                dialog.Show();
                TestProgram.Field<ComboBox>(dialog, "combobox_stroke_length_").Text = "100, 200";
                // The handler has to be armed before the click, because the click waits until the
                // modal file dialog closes.
                TestProgram.WhenShown<Form>(fileDialog => TestProgram.Click(fileDialog, "Save"));

                TestProgram.Field<Button>(dialog, "button_save_as_").PerformClick();

                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                using (Bitmap template = new Bitmap(path))
                {
                    // Width 32, 3 strokes per group: the third box of 200 is the sixth row.
                    Assert.Equal(210 + 10, template.Width);
                    Assert.Equal(10 + 6 * 42, template.Height);
                    // The point is x 10+199 = 209 and y 10+5*42+31 = 251.
                    Color edge = template.GetPixel(10 + 199, 10 + 5 * 42 + 31);
                    Assert.Equal(Color.Black.ToArgb(), edge.ToArgb());
                }
            }
        }

        [Fact]
        public void StrokeLengthListIsValidated()
        {
            using (TestProgram program = new TestProgram())
            using (DlgGenerateTemplate dialog = new DlgGenerateTemplate(program.Controller))
            {
                ComboBox lengths = TestProgram.Field<ComboBox>(dialog, "combobox_stroke_length_");
                ErrorProvider errors = TestProgram.Field<ErrorProvider>(dialog, "error_provider_");
                // Letters, a list holding a 2, and empty text must each cancel validation and
                // leave an error message.
                foreach (string bad in new[] { "abc", "100, 2", "" })
                {
                    lengths.Text = bad;
                    CancelEventArgs e = new CancelEventArgs();
                    TestProgram.Call(dialog, "ValidateGroupLengthText", e);
                    Assert.True(e.Cancel, bad);
                    Assert.NotEqual("", errors.GetError(lengths));
                }

                // Spaces and commas both separate entries here.
                lengths.Text = "64 128,256";
                CancelEventArgs ok = new CancelEventArgs();
                TestProgram.Call(dialog, "ValidateGroupLengthText", ok);
                Assert.False(ok.Cancel);
                Assert.Equal("", errors.GetError(lengths));
                Assert.Equal(new uint[] { 64, 128, 256 }, TestProgram.Field<uint[]>(dialog, "group_length_"));
            }
        }
    }
}
