/*
 * Routes UI save and new-document requests to the native style-maker interface, which is supplied
 * at construction and held for the controller's lifetime. DoSave writes to the document's current
 * file after CheckDocumentBeforeSave passes, but only when the document has a filename and that
 * file is missing or not read-only. Otherwise it falls back to DoSaveAs. Creating a document from
 * a collection first deals with unsaved changes.
 */
using System.Diagnostics;
using System.IO;
using System.Runtime;


namespace StyleBuilderUI {
    // This class lets UI operations filter out back to the native core, asking it to
    // change things.
    public partial class ApplicationController {

        private style_maker.IStyleMakerApp style_maker_app_;

        public ApplicationController(style_maker.IStyleMakerApp style_maker_app) {
            Debug.Assert(style_maker_app != null);
            style_maker_app_ = style_maker_app;
        }

        public style_maker.IStyleMakerApp AppInterface {
            get { return style_maker_app_; }
        }

        public bool DoSave() {
            string filename = style_maker_app_.GetDocumentFilename();
            if (filename.Length != 0)
            {
                // A missing file counts as writable. An existing file must not have the read-only
                // attribute, or the method falls through to DoSaveAs.
                if (!File.Exists(filename) ||
                    (File.GetAttributes(filename) & FileAttributes.ReadOnly) == 0)
                {
                    if (!CheckDocumentBeforeSave())
                        return false;
                    SaveStyleAs( filename );
                    return true;
                }
            }
            return DoSaveAs();
        }

        public void CreateNewDocumentFromCollection(int collectionId)
        {
            // The || short-circuits: a clean document skips the prompt, and a dirty one goes ahead
            // only if AskUserAndSaveChanges returns true.
            if (!style_maker_app_.GetDocumentIsDirtyState() || AskUserAndSaveChanges())
            {
                style_maker_app_.DisassociateCollectionFromDocument(collectionId);
                style_maker_app_.NewDocumentFromCollection(collectionId);
            }
        }

    }
}
