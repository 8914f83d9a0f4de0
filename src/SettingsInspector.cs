/*
 * Shows a set of drawing-style settings (stroke drop-out, fade-out and color, halo and extension
 * lengths, accented profiles, depth cueing, style name) and binds each control to a property of
 * the data source returned by the controller's AppInterface. The constructor only builds the
 * controls, so Init must run before any edit reaches the data. Edits reach the data through
 * WinForms validation. Check boxes are toggled by hand and the color button is set from a dialog,
 * both followed by ValidateChildren. Numeric fields are clamped on Leave or Enter and lose and
 * regain focus to push their value.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;

namespace StyleBuilderUI
{
	public class SettingsInspector : UserControl
	{
		/// <summary>
		/// Null until Init runs; the handlers below do not read it.
		/// </summary>
		private ApplicationController m_appController;

		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox m_depthCueing;
		private System.Windows.Forms.CheckBox m_accentedProfiles;
		private System.Windows.Forms.NumericUpDown m_extensionLength;
		private System.Windows.Forms.CheckBox m_useExtensions;
		private System.Windows.Forms.NumericUpDown m_haloLength;
		private System.Windows.Forms.CheckBox m_useHalo;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown m_ncDropOutLength;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// The designer gives this field a step of 0.1, a maximum of 1000 and a starting value of
		/// 1.5. Init then rebinds its Value and its Minimum.
		/// </summary>
		private System.Windows.Forms.NumericUpDown m_ncFadeOut;
		private System.Windows.Forms.Button m_strokeColor;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ToolTip m_toolTip1;

		private TextBox m_styleName;

		private System.Windows.Forms.Label label3;
		private System.ComponentModel.IContainer components;

		public SettingsInspector()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Call Init once. A second call would add a second binding to the same control property,
		/// which the WinForms binding collection rejects.
		/// </summary>
		public void Init(ApplicationController appController)
		{
			Debug.Assert(appController != null);
			m_appController = appController;

			m_ncDropOutLength.DataBindings.Add("Value", m_appController.AppInterface.GetBindingDataSource(), 	"StkDropOutLength");
			m_ncFadeOut.DataBindings.Add("Value", m_appController.AppInterface.GetBindingDataSource(), 			"StkFadeOutFactor");

			m_strokeColor.DataBindings.Add("BackColor", m_appController.AppInterface.GetBindingDataSource(), 		"StkColor");

			m_useHalo.DataBindings.Add("Checked", m_appController.AppInterface.GetBindingDataSource(), 				"UseHalo");
			m_haloLength.DataBindings.Add("Value", m_appController.AppInterface.GetBindingDataSource(), 			"HaloLength");

			m_useExtensions.DataBindings.Add("Checked", m_appController.AppInterface.GetBindingDataSource(), 	"UseExtensions");
			m_extensionLength.DataBindings.Add("Value", m_appController.AppInterface.GetBindingDataSource(), 	"ExtensionLength");
			m_accentedProfiles.DataBindings.Add("Checked", m_appController.AppInterface.GetBindingDataSource(), 	"AccentedProfiles");
			m_depthCueing.DataBindings.Add("Checked", m_appController.AppInterface.GetBindingDataSource(), 		"DepthCueing");

			m_styleName.DataBindings.Add("Text", m_appController.AppInterface.GetBindingDataSource(), 			"StyleName");

			// Binds the fade-out field's lower limit to StkFadeOutMin, so the clamping in
			// ForceValueUpdate follows a limit set by the data.
			m_ncFadeOut.DataBindings.Add("Minimum", m_appController.AppInterface.GetBindingDataSource(), 			"StkFadeOutMin");
		}

		/// <summary>
		/// Seeds the dialog with the button's current color. On OK the new color goes into
		/// BackColor, which for the stroke button is bound to StkColor. On cancel nothing changes.
		/// </summary>
		protected void ColorButtonClick(object sender, EventArgs e)
		{
			ColorDialog colorDialog = new ColorDialog();
			Control colorSelector = (Control)sender;

			colorDialog.ShowHelp = true;
			colorDialog.Color = colorSelector.BackColor;
			
			if(colorDialog.ShowDialog() == DialogResult.OK)
			{
				colorSelector.BackColor = colorDialog.Color;

				//Force value validation.
				this.ValidateChildren();
			}
			colorDialog.Dispose();
		}

		/// <summary>
		/// The check boxes have AutoCheck off, so this handler is the only thing that toggles them;
		/// ValidateChildren then commits the new state to the bound data.
		/// </summary>
		protected void CheckBoxClick(object sender, EventArgs e)
		{
			// The exact type test skips any class derived from CheckBox.
			if(sender.GetType() == typeof(CheckBox))
			{
				((CheckBox)sender).Checked = !((CheckBox)sender).Checked;
				//Force value validation.
				this.ValidateChildren();
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsInspector));
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.m_depthCueing = new System.Windows.Forms.CheckBox();
			this.m_accentedProfiles = new System.Windows.Forms.CheckBox();
			this.m_extensionLength = new System.Windows.Forms.NumericUpDown();
			this.m_useExtensions = new System.Windows.Forms.CheckBox();
			this.m_haloLength = new System.Windows.Forms.NumericUpDown();
			this.m_useHalo = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_ncDropOutLength = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.m_ncFadeOut = new System.Windows.Forms.NumericUpDown();
			this.m_strokeColor = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.m_toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.m_styleName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_extensionLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_haloLength)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_ncDropOutLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_ncFadeOut)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox3
			// 
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Controls.Add(this.m_depthCueing);
			this.groupBox3.Controls.Add(this.m_accentedProfiles);
			this.groupBox3.Controls.Add(this.m_extensionLength);
			this.groupBox3.Controls.Add(this.m_useExtensions);
			this.groupBox3.Controls.Add(this.m_haloLength);
			this.groupBox3.Controls.Add(this.m_useHalo);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// m_depthCueing
			// 
			this.m_depthCueing.AutoCheck = false;
			resources.ApplyResources(this.m_depthCueing, "m_depthCueing");
			this.m_depthCueing.Name = "m_depthCueing";
			this.m_depthCueing.UseVisualStyleBackColor = true;
			this.m_depthCueing.Click += new System.EventHandler(this.CheckBoxClick);
			// 
			// m_accentedProfiles
			// 
			this.m_accentedProfiles.AutoCheck = false;
			resources.ApplyResources(this.m_accentedProfiles, "m_accentedProfiles");
			this.m_accentedProfiles.Name = "m_accentedProfiles";
			this.m_accentedProfiles.UseVisualStyleBackColor = true;
			this.m_accentedProfiles.Click += new System.EventHandler(this.CheckBoxClick);
			// 
			// m_extensionLength
			// 
			resources.ApplyResources(this.m_extensionLength, "m_extensionLength");
			this.m_extensionLength.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
			this.m_extensionLength.Name = "m_extensionLength";
			this.m_extensionLength.Leave += new System.EventHandler(this.UDControl_Leave);
			this.m_extensionLength.LostFocus += new System.EventHandler(this.UDControl_LostFocus);
			this.m_extensionLength.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UDControl_KeyDown);
			// 
			// m_useExtensions
			// 
			this.m_useExtensions.AutoCheck = false;
			resources.ApplyResources(this.m_useExtensions, "m_useExtensions");
			this.m_useExtensions.Name = "m_useExtensions";
			this.m_useExtensions.UseVisualStyleBackColor = true;
			this.m_useExtensions.Click += new System.EventHandler(this.CheckBoxClick);
			// 
			// m_haloLength
			// 
			resources.ApplyResources(this.m_haloLength, "m_haloLength");
			this.m_haloLength.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
			this.m_haloLength.Name = "m_haloLength";
			this.m_haloLength.Leave += new System.EventHandler(this.UDControl_Leave);
			this.m_haloLength.LostFocus += new System.EventHandler(this.UDControl_LostFocus);
			this.m_haloLength.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UDControl_KeyDown);
			// 
			// m_useHalo
			// 
			this.m_useHalo.AutoCheck = false;
			resources.ApplyResources(this.m_useHalo, "m_useHalo");
			this.m_useHalo.Name = "m_useHalo";
			this.m_useHalo.UseVisualStyleBackColor = true;
			this.m_useHalo.Click += new System.EventHandler(this.CheckBoxClick);
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.m_ncDropOutLength);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.m_ncFadeOut);
			this.groupBox1.Controls.Add(this.m_strokeColor);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// m_ncDropOutLength
			// 
			this.m_ncDropOutLength.DecimalPlaces = 1;
			this.m_ncDropOutLength.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
			resources.ApplyResources(this.m_ncDropOutLength, "m_ncDropOutLength");
			this.m_ncDropOutLength.Name = "m_ncDropOutLength";
			this.m_toolTip1.SetToolTip(this.m_ncDropOutLength, resources.GetString("m_ncDropOutLength.ToolTip"));
			this.m_ncDropOutLength.Value = new decimal(new int[] {
            30,
            0,
            0,
            65536});
			this.m_ncDropOutLength.Leave += new System.EventHandler(this.UDControl_Leave);
			this.m_ncDropOutLength.LostFocus += new System.EventHandler(this.UDControl_LostFocus);
			this.m_ncDropOutLength.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UDControl_KeyDown);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// m_ncFadeOut
			// 
			this.m_ncFadeOut.DecimalPlaces = 2;
			this.m_ncFadeOut.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			resources.ApplyResources(this.m_ncFadeOut, "m_ncFadeOut");
			this.m_ncFadeOut.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.m_ncFadeOut.Name = "m_ncFadeOut";
			this.m_toolTip1.SetToolTip(this.m_ncFadeOut, resources.GetString("m_ncFadeOut.ToolTip"));
			this.m_ncFadeOut.Value = new decimal(new int[] {
            15,
            0,
            0,
            65536});
			this.m_ncFadeOut.Leave += new System.EventHandler(this.UDControl_Leave);
			this.m_ncFadeOut.LostFocus += new System.EventHandler(this.UDControl_LostFocus);
			this.m_ncFadeOut.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UDControl_KeyDown);
			// 
			// m_strokeColor
			// 
			this.m_strokeColor.BackColor = System.Drawing.Color.Black;
			resources.ApplyResources(this.m_strokeColor, "m_strokeColor");
			this.m_strokeColor.Name = "m_strokeColor";
			this.m_strokeColor.UseVisualStyleBackColor = false;
			this.m_strokeColor.Click += new System.EventHandler(this.ColorButtonClick);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// m_toolTip1
			// 
			this.m_toolTip1.ShowAlways = true;
			// 
			// m_styleName
			// 
			resources.ApplyResources(this.m_styleName, "m_styleName");
			this.m_styleName.Name = "m_styleName";
			this.m_styleName.LostFocus += new System.EventHandler(this.UDControl_LostFocus);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// SettingsInspector
			// 
			this.Controls.Add(this.m_styleName);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox1);
			this.Name = "SettingsInspector";
			resources.ApplyResources(this, "$this");
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_extensionLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_haloLength)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_ncDropOutLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_ncFadeOut)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Validate checks the control that last lost focus, committing its bound value; the style
		/// name box uses this as well.
		/// </summary>
		private void UDControl_LostFocus(object sender, EventArgs e)
		{
			this.Validate();
		}

		void UDControl_Leave(object sender, EventArgs e)
		{
			ForceValueUpdate( (NumericUpDown)sender);
		}

		/// <summary>
		/// Only the Return key is handled; other keys reach the control unchanged.
		/// </summary>
		void UDControl_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				NumericUpDown ctrl = (NumericUpDown)sender;
				ForceValueUpdate(ctrl);

				//Hack to force databinding update.
				// Moving focus away and back makes the control validate and push its value through
				// the binding without the user leaving the field.
				ctrl.Parent.Controls[0].Focus();
				ctrl.Focus();
			}
		}

		/// <summary>
		/// Clamps the value to Minimum..Maximum and writes it back. The maximum is checked first,
		/// so if Minimum ever exceeds Maximum the minimum wins. For example, with Minimum 0.5 and
		/// Maximum 1000, the value 1200 becomes 1000.
		/// </summary>
		private void ForceValueUpdate(NumericUpDown ctrl)
		{
			decimal tmpValue;		

			if(ctrl.Value > ctrl.Maximum)
				tmpValue = ctrl.Maximum;
			else
				tmpValue = ctrl.Value;

			if(tmpValue < ctrl.Minimum)
				ctrl.Value = ctrl.Minimum;
			else
				ctrl.Value = tmpValue;
		}
	}
}
