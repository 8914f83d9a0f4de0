using System.Windows.Forms;

namespace StyleBuilderUI {
    public partial class ApplicationController {

        /// <summary>
        /// Asks for a file name and saves the style there. False when the user cancels the file
        /// dialog or the pre-save check.
        /// </summary>
        public bool DoSaveAs() {
            using (SaveFileDialog dialog = new SaveFileDialog()) {
                dialog.Filter = MLocalizer.TheLocalizer.LocalizedString(
                    "StyleFileFilter", "Style files (*.style)|*.style|All files (*.*)|*.*");
                dialog.FileName = style_maker_app_.GetDocumentFilename();
                if (dialog.ShowDialog() != DialogResult.OK || !CheckDocumentBeforeSave())
                    return false;
                SaveStyleAs(dialog.FileName);
                return true;
            }
        }

        public void SaveStyleAs(string filename) {
            style_maker_app_.SaveDocument(filename);
        }

        /// <summary>
        /// Warns, where the preferences say so, about a style without a name and about blank
        /// strokes. False when the user cancels the save; otherwise the warnings' check boxes go
        /// back into their preferences.
        /// </summary>
        protected bool CheckDocumentBeforeSave() {
            bool warnNoName = style_maker_app_.GetPreference("WarnWhenSaveNoNameStyle", true)
                && string.IsNullOrEmpty(style_maker_app_.GetStyleName());
            bool warnBlanks = style_maker_app_.GetPreference("WarnWhenSaveWithBlanks", true)
                && style_maker_app_.DocumentHasBlankStrokes();
            if (!warnNoName && !warnBlanks)
                return true;

            using (DlgSaveWarnings dialog = new DlgSaveWarnings(warnBlanks, warnNoName)) {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;
                if (warnNoName)
                    style_maker_app_.SetPreference("WarnWhenSaveNoNameStyle", dialog.ShowNoNameWarning);
                if (warnBlanks)
                    style_maker_app_.SetPreference("WarnWhenSaveWithBlanks", dialog.ShowBlankStrokesWarning);
            }
            return true;
        }

        /// <summary>
        /// Asks whether to save the changes to the current style. False when the user cancels, or
        /// when the save does not happen.
        /// </summary>
        protected bool AskUserAndSaveChanges() {
            DialogResult answer = MessageBox.Show(
                MLocalizer.TheLocalizer.LocalizedString("SaveChangesQuestion",
                    "Do you want to save the changes to the current style?"),
                MLocalizer.TheLocalizer.LocalizedString("MainWindowTitle", "Style Builder"),
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.Yes)
                return DoSave();
            return answer == DialogResult.No;
        }
    }
}
