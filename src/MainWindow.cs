/*
 * Builds the main form from the core and the controller. It lays out three docked panes and wires
 * the File menu to controller and dialog calls. It passes the controller to each pane and lists
 * the core's collections in the tree view. It refills the design pane from the core's strokes at
 * start and again on every DocumentChanged event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace StyleBuilderUI
{
    /// <summary>
    /// The main window: the collections browser on the left, the stroke list in the centre, the
    /// style's settings on the right, and the File menu for what the host program owns. A menu
    /// takes no focus, so the saves first commit what is typed in the settings.
    /// </summary>
    public class MainWindow : Form
    {
        private style_maker.StyleMakerApp m_core;
        private ApplicationController m_appController;
        private SMTreeView m_treeView = new SMTreeView();
        private StyleDesignPane m_designPane = new StyleDesignPane();
        private SettingsInspector m_inspector = new SettingsInspector();

        public MainWindow(style_maker.StyleMakerApp core, ApplicationController appController)
        {
            m_core = core;
            m_appController = appController;
            MLocalizer loc = MLocalizer.TheLocalizer;

            Text = loc.LocalizedString("MainWindowTitle", "Style Builder");
            ClientSize = new System.Drawing.Size(1100, 650);
            m_treeView.Dock = DockStyle.Left;
            m_treeView.Width = 260;
            m_inspector.Dock = DockStyle.Right;
            m_inspector.Width = 270;
            m_designPane.Dock = DockStyle.Fill;
            // WinForms docks controls from the last added to the first, so the Fill pane is added
            // first. That lets the left and right panes take their widths before it fills what is
            // left.
            Controls.Add(m_designPane);
            Controls.Add(m_inspector);
            Controls.Add(m_treeView);

            MenuItem fileMenu = new MenuItem(loc.LocalizedString("MenuFile", "&File"));
            // ValidateChildren makes the focused settings control validate and push its binding
            // before the save reads the document. The bool that DoSave and DoSaveAs return is not
            // used here.
            fileMenu.MenuItems.Add(loc.LocalizedString("MenuSave", "&Save"), (s, e) => { ValidateChildren(); m_appController.DoSave(); });
            fileMenu.MenuItems.Add(loc.LocalizedString("MenuSaveAs", "Save &As..."), (s, e) => { ValidateChildren(); m_appController.DoSaveAs(); });
            fileMenu.MenuItems.Add(loc.LocalizedString("MenuGenerateTemplate", "&Generate Template..."), (s, e) => GenerateTemplate());
            fileMenu.MenuItems.Add(loc.LocalizedString("MenuPreferences", "&Preferences..."), (s, e) => EditPreferences());
            Menu = new MainMenu(new MenuItem[] { fileMenu });

            m_treeView.Init(m_appController);
            m_designPane.SetAppController(m_appController);
            m_inspector.Init(m_appController);
            foreach (KeyValuePair<int, string> collection in m_core.Collections)
            {
                m_treeView.AddCollectionUI(collection.Value, collection.Key);
            }

            // Every document change rebuilds the whole design pane. The direct call after it fills
            // the pane once for the document the core starts with.
            m_core.DocumentChanged += (s, e) => RefillDesignPane();
            RefillDesignPane();
        }

        private void RefillDesignPane()
        {
            // Reset gets the current stroke width before any stroke is added. The strokes-per-set
            // display is updated only after EndUpdateStrokeSets.
            m_designPane.BeginUpdateStrokeSets();
            m_designPane.Reset(m_core.StrokeWidth);
            foreach (style_maker.Stroke stroke in m_core.Strokes)
            {
                m_designPane.AddStroke((uint)stroke.Length, stroke.Image, (uint)stroke.Id, stroke.Blank);
            }
            m_designPane.EndUpdateStrokeSets();
            m_designPane.UpdateNumStrokePerSetDisplay(m_core.GetNumberOfStrokesPerSet());
        }

        private void GenerateTemplate()
        {
            // The template dialog writes the template itself, so its result is not checked here.
            using (DlgGenerateTemplate dlg = new DlgGenerateTemplate(m_appController))
            {
                dlg.ShowDialog(this);
            }
        }

        private void EditPreferences()
        {
            using (Preferences dlg = new Preferences())
            {
                dlg.Setup(m_core);
                // ReadOut copies the dialog's values into the core only when the user confirms
                // with OK.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    dlg.ReadOut(m_core);
                }
            }
        }
    }
}
