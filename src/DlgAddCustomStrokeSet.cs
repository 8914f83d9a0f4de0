/*
 * A modal WinForms dialog whose spin box supplies a stroke length. The caller shows it and, after
 * OK, reads StrokeLength. Layout and text come from the form's resources. The spin box's
 * Validating event goes to OnValidateStrokeLength. The Cancel button has CausesValidation off, so
 * pressing it never triggers that check.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;


namespace StyleBuilderUI {
    /// <summary>
    /// DlgAddCustomStrokeSet allows the user to type in a value for
    /// the stroke length of the new custom stroke set they want to add
    /// to the styleset. We limit the range to 4, as smaller strokes than
    /// that simply are non-viable.
    /// </summary>
    public partial class DlgAddCustomStrokeSet : System.Windows.Forms.Form {
        private Button buttonCancel;
        private Button buttonOK;
        private NumericUpDown m_numericStrokeLength;
        private ErrorProvider m_errorProvider;
        private Label label1;
        private System.ComponentModel.IContainer components = null;

        // accessor for the length of the stroke as entered by the user
        public uint StrokeLength{
            get {
                // The spin box's Minimum of 4 and Maximum of 8192 keep this conversion within uint
                // range. It steps in increments of 4 from a default of 2048.
                return decimal.ToUInt32(m_numericStrokeLength.Value);
            }
        }

        public DlgAddCustomStrokeSet() {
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgAddCustomStrokeSet));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.m_numericStrokeLength = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_numericStrokeLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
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
            // m_numericStrokeLength
            // 
            this.m_numericStrokeLength.Increment = new decimal(new int[] {
            4,
            0,
            0,
            0});
            resources.ApplyResources(this.m_numericStrokeLength, "m_numericStrokeLength");
            this.m_numericStrokeLength.Maximum = new decimal(new int[] {
            8192,
            0,
            0,
            0});
            this.m_numericStrokeLength.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.m_numericStrokeLength.Name = "m_numericStrokeLength";
            this.m_numericStrokeLength.Value = new decimal(new int[] {
            2048,
            0,
            0,
            0});
            this.m_numericStrokeLength.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidateStrokeLength);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            resources.ApplyResources(this.m_errorProvider, "m_errorProvider");
            // 
            // DlgAddCustomStrokeSet
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_numericStrokeLength);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "DlgAddCustomStrokeSet";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.DlgAddCustomStrokeSet_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_numericStrokeLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void DlgAddCustomStrokeSet_Load(object sender, EventArgs e) {
            // Selects the whole prefilled text, for example "2048", so the user's first keystroke
            // replaces it instead of appending to it.
            m_numericStrokeLength.Select(0, m_numericStrokeLength.Text.Length);
        }
    }
}
