/*
 * Represents one entry of a stroke list as a Panel: either a stroke carrying an id, length, bitmap
 * and blank flag, or a separator made by the one-argument constructor. A separator is recognised
 * by a zero length, and its id tells a group separator (1) from a duplicate separator (2).
 * FocusArea records which part of the item has focus, and HasFocus is true for any value other
 * than eNoFocus.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;
using System.Diagnostics;

namespace StyleBuilderUI
{
    /// <summary>
    /// The separator ids share the id space with stroke ids, so a stroke's id only takes on
    /// separator meaning when its length is zero.
    /// </summary>
    public class UIStrokeItem : System.Windows.Forms.Panel
    {
        public static uint kSpecialItemGroupSeparator = 1;
        public static uint kSpecialItemDuplicateSeparator = 2;

        public enum FocusType
        {
            eFocusOnDeleteSet = 0,
            eFocusOnEraseStroke = 1,
            eFocusOnImage = 2,
            eNoFocus = 3
        };                 

        private bool m_showLength;

        // constructor for special item (group separator, duplicate separator)
        public UIStrokeItem(uint specialItemId)
        {
            m_focus = FocusType.eNoFocus;
            // -- set id to special item id
            m_id = specialItemId;
            m_image = null;
            m_length = 0;
            m_blank = false;

            bool success = false;

            // If anything in the try block throws, success stays false and the finally block
            // disposes the base Panel before the exception propagates.
            try
            {
                ShowLength = false;

                success = true;
            }
            finally
            {
                if (!success)
                {
                    base.Dispose(true);
                }
            }
        }     

        // constructor for item (stroke item)
        public UIStrokeItem(uint id, uint length, Bitmap image, bool blankStroke)
        {
            m_focus = FocusType.eNoFocus;
            m_id = id;
            m_image = image;
            m_length = (int)length;
            m_blank = blankStroke;

            bool success = false;

            try
            {
                // The assert only runs in debug builds, so release builds accept a null image.
                Debug.Assert(image != null);
                ShowLength = true;

                success = true;
            }
            finally
            {
                if (!success)
                {
                    base.Dispose(true);
                }
            }
        }           

        /// <summary>
        /// The uint length is stored as a signed int, so this returns the absolute value of the
        /// stored number.
        /// </summary>
        public uint Length
        {
            get 
            {
                return (uint)Math.Abs(m_length);
            }
        }
        public Bitmap Image
        {
            get { return m_image; }
        }
        public uint id
        {
            get { return m_id; }
        }
        public bool ShowLength
        {
            get { return m_showLength; }
            set { m_showLength = value; }
        }
        public bool HasFocus
        {
            get 
            {
                return m_focus != FocusType.eNoFocus;
            }
        }
        public FocusType FocusArea
        {
            get { return m_focus; }
            set { m_focus = value; }
        }
        /// <summary>
        /// Any item with length zero counts, including a stroke built with length 0.
        /// </summary>
        public bool IsSeparator
        {
            get { return m_length == 0; }
        }
        /// <summary>
        /// Example: new UIStrokeItem(1) gives length 0 and id 1, so this is true, while
        /// IsDuplicateSeparator is false.
        /// </summary>
        public bool IsGroupSeparator
        {
            get
            {
                return (m_length == 0) && (m_id == kSpecialItemGroupSeparator);
            }
        }
        public bool IsDuplicateSeparator
        {
            get
            {
                return (m_length == 0) && (m_id == kSpecialItemDuplicateSeparator);
            }
        }
        public bool IsBlankStroke
        {
            get { return m_blank; }
        }                     

        protected FocusType m_focus; 
        protected uint m_id;
        protected Bitmap m_image;
        protected int m_length;
        protected bool m_blank;
    }
}
