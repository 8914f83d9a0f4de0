using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace StyleBuilderUI
{
	public partial class DlgGenerateTemplate
	{
		// Shorter strokes are not viable (see DlgAddCustomStrokeSet).
		private const uint kMinStrokeLength = 4;

		/// <summary>
		/// The stroke-length box holds lengths separated by spaces or commas, each a whole number
		/// of at least kMinStrokeLength. Valid lengths go into group_length_; otherwise the error
		/// provider says what is wrong and the focus stays.
		/// </summary>
		private void ValidateGroupLengthText(CancelEventArgs e)
		{
			MLocalizer loc = MLocalizer.TheLocalizer;
			string[] items = combobox_stroke_length_.Text.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
			List<uint> lengths = new List<uint>();
			string error = items.Length == 0
				? loc.LocalizedString("TemplateNoLengths", "Type one or more stroke lengths, separated by spaces or commas.")
				: "";

			foreach (string item in items)
			{
				uint length;
				if (!uint.TryParse(item, out length))
				{
					error = string.Format(loc.LocalizedString("TemplateLengthNotNumber", "\"{0}\" is not a whole number."), item);
					break;
				}
				if (length < kMinStrokeLength)
				{
					error = string.Format(loc.LocalizedString("TemplateLengthTooShort", "{0} is too short: strokes are at least {1} long."), length, kMinStrokeLength);
					break;
				}
				lengths.Add(length);
			}

			error_provider_.SetError(combobox_stroke_length_, error);
			e.Cancel = error.Length != 0;
			if (!e.Cancel)
			{
				group_length_ = lengths.ToArray();
			}
		}

		/// <summary>
		/// Asks for the template's file, starting from the last one used, and has the core write
		/// it; the dialog then closes. Nothing happens while the lengths are not valid or when the
		/// file dialog is cancelled.
		/// </summary>
		private void DoSaveTemplate()
		{
			CancelEventArgs validation = new CancelEventArgs();
			ValidateGroupLengthText(validation);
			if (validation.Cancel)
			{
				return;
			}

			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = MLocalizer.TheLocalizer.LocalizedString("TemplateFileFilter", "PNG images (*.png)|*.png");
				dialog.FileName = s_template_file_name_;
				if (dialog.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				s_template_file_name_ = dialog.FileName;
			}

			app_controller_.AppInterface.GenerateTemplate(s_template_file_name_, StrokeWidth, NumStrokesPerGroup, group_length_);
			DialogResult = DialogResult.OK;
		}
	}
}
