/*
 * Validates the typed stroke length when the box loses focus. Text that parses as a uint and lies
 * within the box's own Minimum and Maximum clears the error and becomes the box's Value. Anything
 * else, such as "-3" or "4.5", shows a localized range message and cancels, so the focus stays in
 * the box.
 */
using System;
using System.ComponentModel;

namespace StyleBuilderUI {
    public partial class DlgAddCustomStrokeSet {
        private void OnValidateStrokeLength(object sender, CancelEventArgs e) {
            uint length;
            if (uint.TryParse(m_numericStrokeLength.Text, out length) &&
                length >= m_numericStrokeLength.Minimum && length <= m_numericStrokeLength.Maximum) {
                m_errorProvider.SetError(m_numericStrokeLength, "");
                m_numericStrokeLength.Value = length;
            }
            else {
                string format = MLocalizer.TheLocalizer.LocalizedString("StrokeLengthOutOfRange",
                    "The stroke length must be a whole number from {0} to {1}.");
                m_errorProvider.SetError(m_numericStrokeLength,
                    string.Format(format, m_numericStrokeLength.Minimum, m_numericStrokeLength.Maximum));
                e.Cancel = true;
            }
        }
    }
}
