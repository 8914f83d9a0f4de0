/*
 * A modal choice between scaling and cropping strokes on a width change, plus an opt-out checkbox.
 * The caller may set ResizeByScaling before showing it, then reads ResizeByScaling and DontAsk
 * after it closes. Both getters query the controls directly, so they report the state the user
 * left, not the preset.
 */
using System.Windows.Forms;

namespace StyleBuilderUI {
    /// <summary>
    ///  This dialog lets a user choose how they would like to resize
    ///  strokes. If the checkbox "Don't ask me again" is checked, we toggle
    ///  this preference off entirely, and just go/do whatever the user
    ///  selects presently.
    /// </summary>
    public class DlgChangeStrokeWidth : System.Windows.Forms.Form {
        /// <summary>
        /// The caller's preset; the radio buttons show it, and the property reads the user's pick
        /// back from them.
        /// </summary>
        private bool m_resizeByScaling;
        private Button buttonCancel;
        private Button buttonOK;
        private RadioButton m_radioButtonScale;
        private RadioButton m_radioButtonCrop;
        private Label label1;
        private CheckBox m_cbDontAsk;
        private System.ComponentModel.Container components = null;

        public DlgChangeStrokeWidth() {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region property methods
        public bool ResizeByScaling{
            get {
                // Reads the radio button rather than m_resizeByScaling, so the result is the
                // user's pick. False covers both a checked Crop button and neither button being
                // checked.
                return m_radioButtonScale.Checked;
            }
            set {
                m_resizeByScaling = value;
                // Both buttons are set explicitly, so passing false unchecks Scale even though the
                // designer checks it by default.
                m_radioButtonScale.Checked = m_resizeByScaling;
                m_radioButtonCrop.Checked = !m_resizeByScaling;
            }
        }
        public bool DontAsk{
            get {
                // The checkbox starts unchecked, so this stays false unless the user ticks it
                // before closing.
                return m_cbDontAsk.Checked;
            }
        }
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgChangeStrokeWidth));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.m_radioButtonScale = new System.Windows.Forms.RadioButton();
            this.m_radioButtonCrop = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.m_cbDontAsk = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // m_radioButtonScale
            // 
            resources.ApplyResources(this.m_radioButtonScale, "m_radioButtonScale");
            this.m_radioButtonScale.Checked = true;
            this.m_radioButtonScale.Name = "m_radioButtonScale";
            this.m_radioButtonScale.TabStop = true;
            this.m_radioButtonScale.UseVisualStyleBackColor = true;
            // 
            // m_radioButtonCrop
            // 
            resources.ApplyResources(this.m_radioButtonCrop, "m_radioButtonCrop");
            this.m_radioButtonCrop.Name = "m_radioButtonCrop";
            this.m_radioButtonCrop.TabStop = true;
            this.m_radioButtonCrop.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_cbDontAsk
            // 
            resources.ApplyResources(this.m_cbDontAsk, "m_cbDontAsk");
            this.m_cbDontAsk.Name = "m_cbDontAsk";
            this.m_cbDontAsk.UseVisualStyleBackColor = true;
            // 
            // DlgChangeStrokeWidth
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.m_cbDontAsk);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_radioButtonCrop);
            this.Controls.Add(this.m_radioButtonScale);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DlgChangeStrokeWidth";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
