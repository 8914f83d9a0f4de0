using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace StyleBuilderUI
{
	public partial class DlgGenerateTemplate
		: Form
	{
		private static string s_template_file_name_;
		private ApplicationController app_controller_;
		private uint[] group_length_;

		private Button button_cancel_;
		private Button button_save_as_;

		private System.Windows.Forms.ComboBox combobox_stroke_per_group_;
		private System.Windows.Forms.ComboBox combobox_stroke_width_;
		private System.Windows.Forms.ComboBox combobox_stroke_length_;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ErrorProvider error_provider_;
		private System.ComponentModel.IContainer components;
		public DlgGenerateTemplate( ApplicationController appController)
		{
			try
			{
				InitializeComponent();
				combobox_stroke_width_.SelectedIndex = 2;
				combobox_stroke_per_group_.SelectedIndex = 2;
				app_controller_ = appController;
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}

		protected uint StrokeWidth
		{
			get
			{
				return uint.Parse( combobox_stroke_width_.Text);
			}
		}
		protected uint NumStrokesPerGroup
		{
			get
			{
				return uint.Parse( combobox_stroke_per_group_.Text);
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				try { components?.Dispose(); }
				finally { base.Dispose( disposing ); }
			}
			else
				base.Dispose(disposing);
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = false;
			base.OnClosing (e);
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgGenerateTemplate));
			this.button_cancel_ = new System.Windows.Forms.Button();
			this.button_save_as_ = new System.Windows.Forms.Button();
			this.error_provider_ = new System.Windows.Forms.ErrorProvider(this.components);
			this.combobox_stroke_per_group_ = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.combobox_stroke_width_ = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.combobox_stroke_length_ = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.error_provider_)).BeginInit();
			this.SuspendLayout();
			// 
			// button_cancel_
			// 
			this.button_cancel_.CausesValidation = false;
			this.button_cancel_.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.button_cancel_, "button_cancel_");
			this.button_cancel_.Name = "button_cancel_";
			this.button_cancel_.UseVisualStyleBackColor = true;
			// 
			// button_save_as_
			// 
			resources.ApplyResources(this.button_save_as_, "button_save_as_");
			this.button_save_as_.Name = "button_save_as_";
			this.button_save_as_.UseVisualStyleBackColor = true;
			this.button_save_as_.Click += new System.EventHandler(this.button_save_as__Click);
			// 
			// error_provider_
			// 
			this.error_provider_.ContainerControl = this;
			resources.ApplyResources(this.error_provider_, "error_provider_");
			// 
			// combobox_stroke_per_group_
			// 
			this.combobox_stroke_per_group_.DisplayMember = "3";
			this.combobox_stroke_per_group_.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.combobox_stroke_per_group_, "combobox_stroke_per_group_");
			this.combobox_stroke_per_group_.Items.AddRange(new object[] {
            resources.GetString("combobox_stroke_per_group_.Items"),
            resources.GetString("combobox_stroke_per_group_.Items1"),
            resources.GetString("combobox_stroke_per_group_.Items2"),
            resources.GetString("combobox_stroke_per_group_.Items3"),
            resources.GetString("combobox_stroke_per_group_.Items4"),
            resources.GetString("combobox_stroke_per_group_.Items5"),
            resources.GetString("combobox_stroke_per_group_.Items6"),
            resources.GetString("combobox_stroke_per_group_.Items7"),
            resources.GetString("combobox_stroke_per_group_.Items8"),
            resources.GetString("combobox_stroke_per_group_.Items9")});
			this.combobox_stroke_per_group_.Name = "combobox_stroke_per_group_";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// combobox_stroke_width_
			// 
			this.combobox_stroke_width_.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.combobox_stroke_width_, "combobox_stroke_width_");
			this.combobox_stroke_width_.Items.AddRange(new object[] {
            resources.GetString("combobox_stroke_width_.Items"),
            resources.GetString("combobox_stroke_width_.Items1"),
            resources.GetString("combobox_stroke_width_.Items2"),
            resources.GetString("combobox_stroke_width_.Items3")});
			this.combobox_stroke_width_.Name = "combobox_stroke_width_";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// combobox_stroke_length_
			// 
			resources.ApplyResources(this.combobox_stroke_length_, "combobox_stroke_length_");
			this.combobox_stroke_length_.Items.AddRange(new object[] {
            resources.GetString("combobox_stroke_length_.Items"),
            resources.GetString("combobox_stroke_length_.Items1"),
            resources.GetString("combobox_stroke_length_.Items2"),
            resources.GetString("combobox_stroke_length_.Items3"),
            resources.GetString("combobox_stroke_length_.Items4"),
            resources.GetString("combobox_stroke_length_.Items5")});
			this.combobox_stroke_length_.Name = "combobox_stroke_length_";
			this.combobox_stroke_length_.Validating += OnValidateGroupLength;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// DlgGenerateTemplate
			// 
			this.AcceptButton = this.button_save_as_;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.button_cancel_;
			this.Controls.Add(this.combobox_stroke_length_);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.combobox_stroke_width_);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.combobox_stroke_per_group_);
			this.Controls.Add(this.button_save_as_);
			this.Controls.Add(this.button_cancel_);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgGenerateTemplate";
			((System.ComponentModel.ISupportInitialize)(this.error_provider_)).EndInit();
			this.ResumeLayout(false);

		}

		private void OnValidateGroupLength(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ValidateGroupLengthText(e);
		}

		private void button_save_as__Click(object sender, EventArgs e)
		{
			DoSaveTemplate();
		}
	}
}
