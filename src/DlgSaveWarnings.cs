/*
 * A warning dialog shown before a save. It has up to two stacked panels, one warning about a
 * missing style name and one about blank strokes, and each panel holds a checkbox that starts
 * checked. The constructor builds the controls, puts the system exclamation icon in the picture
 * box, and then hides the panels the caller did not ask for. It moves the Save and Cancel buttons
 * up to close the gap. After the dialog closes with OK or Cancel, the caller reads
 * ShowNoNameWarning and ShowBlankStrokesWarning, which report the two checkbox states.
 */
using System.Drawing;
using System.Windows.Forms;

namespace StyleBuilderUI {
    public class DlgSaveWarnings : System.Windows.Forms.Form {
        private PictureBox icon_box_;
        private Panel style_name_panel_;
        private Label style_name_text_;
        private Label no_name_heading_;
        private CheckBox no_name_warning_checkbox_;
        private Panel blank_strokes_panel_;
        private Label blank_strokes_heading_;
        private Label blank_strokes_text_;
        private CheckBox blank_strokes_warning_checkbox_;
        private Button cancel_button_;
        private Button save_button_;

        private System.ComponentModel.Container components = null;

        public DlgSaveWarnings(bool show_blank_strokes_warning,
            bool show_no_name_warning)
        {
            InitializeComponent();
            SetupIcon();
            ConfigureDialog(show_blank_strokes_warning, show_no_name_warning);
        }

        public bool ShowNoNameWarning {
            get { return no_name_warning_checkbox_.Checked; }
        }

        public bool ShowBlankStrokesWarning {
            get { return blank_strokes_warning_checkbox_.Checked; }
        }

        protected void SetupIcon() {
            icon_box_.Image = SystemIcons.Exclamation.ToBitmap();
        }

        protected void ConfigureDialog(bool show_blank_strokes_warning,
            bool show_no_name_warning)
        {
            // The designer places the blank-strokes panel lowest, so its bottom is the starting
            // anchor for the button spacing.
            int panel_bottom = blank_strokes_panel_.Bottom;
            // This gap between the lowest panel and the buttons comes from the designer layout and
            // is kept the same after panels are hidden.
            int buttons_offset = save_button_.Top - panel_bottom;

            if (!show_blank_strokes_warning)
            {
                panel_bottom = style_name_panel_.Bottom;
                blank_strokes_panel_.Visible = false;
            }

            if (!show_no_name_warning)
            {
                // For example, with only the name warning hidden, the blank-strokes panel moves up
                // to the name panel's Top. The buttons then land buttons_offset below its new
                // bottom.
                blank_strokes_panel_.Top = style_name_panel_.Top;
                panel_bottom = blank_strokes_panel_.Bottom;
                style_name_panel_.Visible = false;
            }

            int new_button_bottom = buttons_offset + panel_bottom;
            save_button_.Top = new_button_bottom;
            cancel_button_.Top = new_button_bottom;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSaveWarnings));
            this.icon_box_ = new System.Windows.Forms.PictureBox();
            this.style_name_panel_ = new System.Windows.Forms.Panel();
            this.style_name_text_ = new System.Windows.Forms.Label();
            this.no_name_warning_checkbox_ = new System.Windows.Forms.CheckBox();
            this.no_name_heading_ = new System.Windows.Forms.Label();
            this.blank_strokes_panel_ = new System.Windows.Forms.Panel();
            this.blank_strokes_warning_checkbox_ = new System.Windows.Forms.CheckBox();
            this.blank_strokes_text_ = new System.Windows.Forms.Label();
            this.blank_strokes_heading_ = new System.Windows.Forms.Label();
            this.cancel_button_ = new System.Windows.Forms.Button();
            this.save_button_ = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.icon_box_)).BeginInit();
            this.style_name_panel_.SuspendLayout();
            this.blank_strokes_panel_.SuspendLayout();
            this.SuspendLayout();
            // 
            // icon_box_
            // 
            resources.ApplyResources(this.icon_box_, "icon_box_");
            this.icon_box_.Name = "icon_box_";
            this.icon_box_.TabStop = false;
            // 
            // style_name_panel_
            // 
            resources.ApplyResources(this.style_name_panel_, "style_name_panel_");
            this.style_name_panel_.Controls.Add(this.style_name_text_);
            this.style_name_panel_.Controls.Add(this.no_name_warning_checkbox_);
            this.style_name_panel_.Controls.Add(this.no_name_heading_);
            this.style_name_panel_.Name = "style_name_panel_";
            // 
            // style_name_text_
            // 
            this.style_name_text_.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.style_name_text_, "style_name_text_");
            this.style_name_text_.Name = "style_name_text_";
            // 
            // no_name_warning_checkbox_
            // 
            resources.ApplyResources(this.no_name_warning_checkbox_, "no_name_warning_checkbox_");
            this.no_name_warning_checkbox_.Checked = true;
            this.no_name_warning_checkbox_.CheckState = System.Windows.Forms.CheckState.Checked;
            this.no_name_warning_checkbox_.Name = "no_name_warning_checkbox_";
            this.no_name_warning_checkbox_.UseVisualStyleBackColor = true;
            // 
            // no_name_heading_
            // 
            resources.ApplyResources(this.no_name_heading_, "no_name_heading_");
            this.no_name_heading_.Name = "no_name_heading_";
            // 
            // blank_strokes_panel_
            // 
            resources.ApplyResources(this.blank_strokes_panel_, "blank_strokes_panel_");
            this.blank_strokes_panel_.Controls.Add(this.blank_strokes_warning_checkbox_);
            this.blank_strokes_panel_.Controls.Add(this.blank_strokes_text_);
            this.blank_strokes_panel_.Controls.Add(this.blank_strokes_heading_);
            this.blank_strokes_panel_.Name = "blank_strokes_panel_";
            // 
            // blank_strokes_warning_checkbox_
            // 
            resources.ApplyResources(this.blank_strokes_warning_checkbox_, "blank_strokes_warning_checkbox_");
            this.blank_strokes_warning_checkbox_.Checked = true;
            this.blank_strokes_warning_checkbox_.CheckState = System.Windows.Forms.CheckState.Checked;
            this.blank_strokes_warning_checkbox_.Name = "blank_strokes_warning_checkbox_";
            // 
            // blank_strokes_text_
            // 
            this.blank_strokes_text_.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.blank_strokes_text_, "blank_strokes_text_");
            this.blank_strokes_text_.Name = "blank_strokes_text_";
            // 
            // blank_strokes_heading_
            // 
            resources.ApplyResources(this.blank_strokes_heading_, "blank_strokes_heading_");
            this.blank_strokes_heading_.Name = "blank_strokes_heading_";
            // 
            // cancel_button_
            // 
            this.cancel_button_.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancel_button_, "cancel_button_");
            this.cancel_button_.Name = "cancel_button_";
            this.cancel_button_.UseVisualStyleBackColor = true;
            // 
            // save_button_
            // 
            this.save_button_.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.save_button_, "save_button_");
            this.save_button_.Name = "save_button_";
            this.save_button_.UseVisualStyleBackColor = true;
            // 
            // DlgSaveWarnings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.cancel_button_);
            this.Controls.Add(this.save_button_);
            this.Controls.Add(this.blank_strokes_panel_);
            this.Controls.Add(this.style_name_panel_);
            this.Controls.Add(this.icon_box_);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSaveWarnings";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.icon_box_)).EndInit();
            this.style_name_panel_.ResumeLayout(false);
            this.style_name_panel_.PerformLayout();
            this.blank_strokes_panel_.ResumeLayout(false);
            this.blank_strokes_panel_.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
