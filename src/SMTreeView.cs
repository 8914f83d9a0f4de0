/*
 * Implements a collection browser as an owner-drawn, single-column list view that looks like a
 * tree. Each collection is a header row, and that collection's image rows follow it directly until
 * the next header. Mouse handlers track which row and which zone under the pointer (expander,
 * close icon, label, remove icon, thumbnail) has focus, and the drawing code uses that state to
 * pick icons. Expanding a header adds its rows through PopulateCollection, and collapsing removes
 * them. Selected image rows can be dragged out as a copy, and header actions are passed to the
 * controller's application interface. Init must run before anything touches AppInterface.
 */
namespace StyleBuilderUI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Data;

    using System.Windows.Forms;

    public partial class SMTreeView : UserControl
    {
        /// <summary>
        /// Null until Init runs, and the AppInterface property reads through it, so every call that
        /// uses the application interface needs Init first.
        /// </summary>
        private ApplicationController m_appController = null; //reference passed in via Init
        /// <summary>
        /// Captured in Init from the tooltip the designer resources put on the list view.
        /// </summary>
        private string m_defaultToolTip = null;
        private Font m_labelFont = null;                     //Created when needed

        private Point m_mouseDownLoc;

        /// <summary>
        /// Row whose zones are drawn with hover feedback. It is -1 for none, and changes only
        /// through ChangeFocusToItem.
        /// </summary>
        private int m_focusItemIndex; //index of item currently receiving focus
        /// <summary>
        /// One hint shared by the whole control. It applies only to the row in m_focusItemIndex.
        /// </summary>
        private int m_focusHint; //focus within item, this will be one of kFocus* constants

        /// <summary>
        /// Set on mouse down. It is reset to -1 on mouse up and after a drag, and the context menu
        /// handlers read it to find the row that was right-clicked.
        /// </summary>
        private int m_mouseDownItemIndex; //-1 when nothing selected
        private int m_mouseDownFocusHint; //focus between mouse down and mouse up

        /// <summary>
        /// A list row carrying its collection id and a bit set of state flags. Header rows are told
        /// apart from image rows by the kItemTagHeader bit, not by their type.
        /// </summary>
        protected class SMListItem : ListViewItem
        {
            public SMListItem()
            {
                tags_ = 0;
            }

            public void SetTags(int tags)
            {
                // Flags are ORed in, so setting a bit that is already set changes nothing.
                tags_ |= tags;
            }

            public void ClearTags(int tags)
            {
                tags_ &= ~tags;
            }

            public bool TestTags(int tags)
            {
                // True only when every requested bit is set. For example, with tags_ = 5 (Expanded
                // | Locked), TestTags(1) is true but TestTags(3) is false, because bit 2 is clear.
                return ((tags_ & tags) == tags);
            }

            public int CollectionId
            {
                get
                {
                    return collection_id_;
                }
                set
                {
                    collection_id_ = value;
                }
            }

            public bool Header
            {
                get
                {
                    return TestTags(kItemTagHeader);
                }
            }

            public bool Expanded
            {
                get
                {
                    return TestTags(kItemTagExpanded);
                }
            }

            private int collection_id_;
            private int tags_;
        }

        /// <summary>
        /// Row state bits. They are combined in one int, so each must be a distinct power of two.
        /// </summary>
        protected static int kItemTagExpanded = 1;
        protected static int kItemTagClickOnExpander = 2;
        protected static int kItemTagLocked = 4;        //cannot be removed from UI

        /// <summary>
        /// Kept in a high bit (65536) so it never overlaps the low state bits above.
        /// </summary>
        protected static int kItemTagHeader = (1 << 16);

        protected static int kCloseCollIconWidth = 16;  //width of close collection icon
        protected static int kExpandCollIconWidth = 16;  //width of collection expander icon
        protected static int kMinTextWidth = 30;    //min width of text
        protected static int kRemoveStrokeIconWidth = 16;   //width of remove stroke icon
        protected static int kHorizontalMargin = 2; //margin in pixels on left & right side of string
        /// <summary>
        /// Indexes into m_iconTable. They must match the order the designer code gives the images.
        /// </summary>
        protected static int kIconIndexCollapsed = 0;

        protected static int kIconIndexExpanded = 1;
        protected static int kIconIndexExpanding = 2;
        protected static int kIconIndexCanRemove = 3;
        protected static int kIconIndexClickToRemove = 4;

        /// <summary>
        /// Values for m_focusHint and m_mouseDownFocusHint, as returned by
        /// GetFocusHintFromMouseLoc.
        /// </summary>
        protected static int kFocusNone = 0;
        protected static int kFocusOnExpander = 1;
        protected static int kFocusOnHeader = 2;
        protected static int kFocusOnCloseCollection = 3;
        protected static int kFocusOnRemoveStroke = 4;
        protected static int kFocusOnStrokeThumbnail = 5;

        public SMTreeView()
        {
            InitializeComponent();

            m_focusItemIndex = -1;
            m_focusHint = kFocusNone;
            m_mouseDownItemIndex = -1;

            // DrawSubItem fires only because the designer code sets OwnerDraw and the Details
            // view. With a single column, each row gets one call.
            m_listView.DrawSubItem += new DrawListViewSubItemEventHandler(this.DrawItem);
            m_listView.MouseMove += new MouseEventHandler(this.ListView_MouseMove);
            m_listView.MouseDown += new MouseEventHandler(this.ListView_MouseDown);
            m_listView.MouseUp += new MouseEventHandler(this.ListView_MouseUp);

            m_resources = new System.Resources.ResourceManager(typeof(SMTreeView));
        }

	    public void Init(ApplicationController appController)
        {
	        m_appController = appController;

            // Read here rather than in the constructor. The value only depends on
            // InitializeComponent, but this keeps all setup that needs a live instance in one
            // place.
            m_defaultToolTip = toolTip.GetToolTip(m_listView);
        }

        public void AddCollectionUI(string name, int id) {
            // set column width to width of listview, so any width we set of items
            //   in that column get used

            m_listView.Columns[0].Width = m_listView.Bounds.Width - SystemInformation.VerticalScrollBarWidth;

            // AddCollection is expected to return the new header's row index, or -1 on failure,
            // which the assert catches in debug builds.
            int index = AddCollection(name, id);
            System.Diagnostics.Debug.Assert(index != -1);
        }

	    public void RemoveAllImagesFromCollection(int collectionId)
        {
            int index = FindCollectionItem(collectionId);

            System.Diagnostics.Debug.Assert(index != -1);

            // In release builds the assert is gone, so an unknown id falls through here and
            // nothing is removed.
            if (index != -1)
            {
                // BeginUpdate and EndUpdate hold back repainting while a batch of rows is removed,
                // so the list redraws once.
                m_listView.BeginUpdate();
                {
                    //delete child nodes

                    index++;

                    // The index now points just past the header. If the header is the last row, or
                    // the next row is another header, the collection has no image rows and nothing
                    // is removed.
                    if (index < m_listView.Items.Count)
                    {
                        while (!ListItemAt(index).Header)
                        {
                            // RemoveAt shifts the following row into the same index, so the index
                            // never advances. The loop ends at the next header or at the end of
                            // the list.
                            m_listView.Items.RemoveAt(index);

                            if (index >= m_listView.Items.Count)
                            {
                                break;
                            }
                        }
                    }
                }
                m_listView.EndUpdate();
            }
        }

	    public void RemoveCollectionUI(int collectionId)
        {
            int index = FindCollectionItem(collectionId);

            if (index != -1)
            {
        	    // Child rows must go first. RemoveAllImagesFromCollection locates the header with
        	    // FindCollectionItem, so it would find nothing once the header had been removed.
        	    RemoveAllImagesFromCollection(collectionId);

                m_listView.Items.RemoveAt(index);
            }
        }

        private System.Resources.ResourceManager m_resources;

        private ListView m_listView;
        private ColumnHeader columnHeader;
        private ImageList m_iconTable;
        private IContainer components;
        private ToolTip toolTip;

        private ContextMenu m_contextMenu;
        private MenuItem menuItem1;
        private MenuItem menuItem2;

        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        //
        // Dispose the component's resources.
        //
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The finally makes sure the base class is disposed even if disposing the designer
                // components throws.
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        //
        // Custom drawing function for individual items
        //

        protected void DrawItem(Object sender, DrawListViewSubItemEventArgs e)
        {
            // List item

            SMListItem item = (SMListItem)e.Item;

            // Clear the bounds of the item

            e.Graphics.FillRectangle(Brushes.White, e.Bounds);

            // Draw label text

            if (item.Header)
            {
                // Everything here is drawn by hand. The row is first painted white, then a header
                // or image row is drawn on top.
                DrawHeaderItem(item, e);
            }
            else
            {
                DrawStrokeItem(item, e);
            }
        }

        protected unsafe void ListView_MouseMove(Object sender, MouseEventArgs e)
        {
            Point mouseLoc = new Point(e.X, e.Y);

            // Focus follows the hover position: the row under the pointer and the zone within it.
            int newFocusItemIndex = GetMouseDownItemIndexFromLoc(mouseLoc);
            int newFocusHint = GetFocusHintFromMouseLoc(newFocusItemIndex, mouseLoc);

            // The application cursor appears only when there is a selection and the pointer is
            // over an image thumbnail. Everywhere else the arrow cursor is restored.
            if (m_listView.SelectedIndices.Count > 0 && newFocusItemIndex != -1 && newFocusHint == kFocusOnStrokeThumbnail)
            {
                void* cursorHandle = AppInterface.GetAppCursor(1024u);
                if (cursorHandle != null)
                {
                    m_listView.Cursor = new Cursor(new IntPtr(cursorHandle));
                }
            }
            else
            {
                m_listView.Cursor = Cursors.Arrow;
            }


            // Look for mouse leaving the area of an expander tag
            if (m_mouseDownFocusHint == kFocusOnExpander)
            {
                // While the expander is held down, its pressed icon is shown only while the
                // pointer stays on the expander of the pressed row. Moving off clears it, and
                // moving back on sets it again, like a push button.
                if (newFocusItemIndex != m_focusItemIndex || newFocusHint != m_focusHint)
                {
                    int itemIndex = m_mouseDownItemIndex;
                    bool setExpanderTag = (itemIndex == newFocusItemIndex && newFocusHint == kFocusOnExpander);
                    SetClickOnExpanderTag(itemIndex, setExpanderTag);
                }
            }

            // Look for drag started

            if ((e.Button & MouseButtons.Left) != 0 &&
                m_listView.SelectedIndices.Count > 0)
            {
                int deltaX = Math.Abs(e.X - m_mouseDownLoc.X);
                int deltaY = Math.Abs(e.Y - m_mouseDownLoc.Y);

                // A drag needs horizontal travel of at least the system drag width, and more than
                // three times the vertical travel. For example, deltaX 10 and deltaY 3 starts a
                // drag (10 > 9), but deltaY 4 does not (10 < 12). Mostly vertical moves are
                // therefore left to the list view's own selection.
                if (deltaX >= SystemInformation.DragSize.Width
                        && deltaX > deltaY * 3)
                {
                    StartDragOperation();
                    // After the drag ends, the focus is cleared so no row keeps hover feedback.
                    newFocusItemIndex = -1;
                }
            }

            // Shift focus to new item

            ChangeFocusToItem(newFocusItemIndex, mouseLoc);
        }

        protected void ListView_MouseDown(Object sender, MouseEventArgs e)
        {
            // Saved so ListView_MouseMove can measure drag distance from the press point.
            m_mouseDownLoc = new Point(e.X, e.Y);

            int mouseDownItemIndex = GetMouseDownItemIndexFromLoc(m_mouseDownLoc);
            m_mouseDownItemIndex = mouseDownItemIndex;

            ChangeFocusToItem(mouseDownItemIndex, m_mouseDownLoc);
            // The hint at press time is kept apart from the live hover hint; ListView_MouseMove and
            // ListView_MouseUp decide from it.
            m_mouseDownFocusHint = m_focusHint;

            if (e.Button == MouseButtons.Right && m_mouseDownFocusHint == kFocusOnHeader) {
                // The context menu is offered only when the right-click lands on a header's label
                // zone.
                m_contextMenu.Show(this, m_mouseDownLoc);
            }
            else if (e.Button == MouseButtons.Left && m_mouseDownFocusHint == kFocusOnExpander) {
                // Shows the pressed expander icon until release or until the pointer leaves the
                // expander.
                SetClickOnExpanderTag(m_mouseDownItemIndex, true);
            }
        }

        protected void ListView_MouseUp(Object sender, MouseEventArgs e)
        {
            Point mouseLoc = new Point(e.X, e.Y);

            int newMouseDownItemIndex = GetMouseDownItemIndexFromLoc(mouseLoc);

            int newMouseDownFocusHint = GetFocusHintFromMouseLoc(newMouseDownItemIndex, mouseLoc);

            if (m_mouseDownFocusHint == kFocusOnExpander) {
                // The pressed icon is always cleared on release. The header toggles only if the
                // release lands on the expander of the same row that was pressed, so dragging off
                // cancels the click.
                SetClickOnExpanderTag(m_mouseDownItemIndex, false);

                int itemIndex = m_mouseDownItemIndex;
                if (newMouseDownItemIndex == itemIndex && newMouseDownFocusHint == kFocusOnExpander) {
                    ToggleCollectionExpandedState(itemIndex);
                }
            }

            if (e.Button == MouseButtons.Left && newMouseDownItemIndex != -1)
            {
                SMListItem item = ListItemAt(newMouseDownItemIndex);

                // Locked rows ignore left-click release actions entirely.
                if (item.TestTags(kItemTagLocked) == false)
                {
                    // Clears hover focus before acting, so a row about to be removed is no longer
                    // the focused index.
                    ChangeFocusToItem(-1, mouseLoc);

                    if (newMouseDownFocusHint == kFocusOnCloseCollection) {
                        System.Diagnostics.Debug.Assert(item.Header);
                        // The rows are removed from the UI first, then the application is told to
                        // drop the collection itself.
                        RemoveCollectionUI(item.CollectionId);
                        AppInterface.RemoveImageCollection(item.CollectionId);
                    }
                }
            }

            // The press state always resets, whichever branch ran.
            m_mouseDownItemIndex = -1;
            m_mouseDownFocusHint = kFocusNone;
        }

        protected style_maker.IStyleMakerApp AppInterface
        {
            get
            {
                return m_appController.AppInterface;
            }
        }

        protected void DrawHeaderItem(SMListItem item, DrawListViewSubItemEventArgs e) {

            Rectangle b = e.Bounds;
            int iLeft = b.Left;

            {
                Size iconSize = m_iconTable.ImageSize;

                // Centres the icon vertically. For example, a 20-pixel row and a 16-pixel icon
                // give an offset of 2.
                int yOffset = (Math.Abs(item.Bounds.Height - iconSize.Height)) / 2;

                int iTop = b.Top + yOffset;
                {
                    int iconIndex;

                    // The pressed (midway) icon takes precedence over the collapsed or expanded
                    // icon while the expander is held.
                    if (item.TestTags(kItemTagClickOnExpander))
                    {
                        iconIndex = kIconIndexExpanding;
                    }
                    else
                    {
                        iconIndex = (!item.Expanded ? kIconIndexCollapsed : kIconIndexExpanded);
                    }

                    Point expanderLoc = new Point(b.Left, iTop);

                    e.Graphics.DrawImage(m_iconTable.Images[iconIndex], expanderLoc);

                    iLeft += kExpandCollIconWidth;
                }

                // Locked collections get no close icon, so their label starts one icon width
                // further left.
                if (item.TestTags(kItemTagLocked) == false)
                {
                    int iconIndex = kIconIndexCanRemove;
                    if (m_focusItemIndex == e.ItemIndex)
                    {
                        // The strong delete icon is shown only when this row has focus and the
                        // pointer is on its close zone. Otherwise the faint icon is used.
                        iconIndex = (kFocusOnCloseCollection != m_focusHint ? iconIndex : kIconIndexClickToRemove);
                    }

                    Point closeIconLoc = new Point(iLeft, iTop);
                    e.Graphics.DrawImage(m_iconTable.Images[iconIndex], closeIconLoc);

                    iLeft += kCloseCollIconWidth;
                }
            }

            SizeF textSize = e.Graphics.MeasureString(item.Text, item.Font);

            // Centres the label text vertically within the row height.
            float y = (float)(b.Top + ((double)item.Bounds.Height - textSize.Height) / 2);
            float x = b.Left + iLeft + kHorizontalMargin;

            PointF p = new PointF(x, y);

            e.Graphics.DrawString(item.Text, item.Font, Brushes.Black, p);
        }

        protected int FindCollectionItem(int collectionId)
        {
            // A linear scan over all rows. It returns the first header with a matching id, or -1
            // when there is none.
            for (int x=0; x < m_listView.Items.Count; x++)
            {
                SMListItem item = ListItemAt(x);
                if (item.Header && item.CollectionId == collectionId)
                {
                    return x;
                }
            }

            return -1;
        }

        protected SMListItem ListItemAt(int index)
        {
            // The cast assumes every row in the list was created as an SMListItem.
            return (index == -1) ? null : (SMListItem)m_listView.Items[index];
        }

        protected int GetFocusHintFromMouseLoc(int index, Point mouseLoc)
        {
            if (index == -1)
            {
                return kFocusNone;
            }
            else
            {
                SMListItem item = ListItemAt(index);

                if (item == null)
                {
                    return kFocusNone;
                }

                if (item.Header)
                {
                    Rectangle textRc = GetItemTextRectangle(item);

                    // Header zones are found by the X position alone. Anything at or right of the
                    // text start is the label. Between 16 pixels and the text start is the close
                    // icon. Below 16 pixels is the expander. For example, with an unlocked header
                    // whose text starts at 34, X = 20 gives the close zone and X = 5 gives the
                    // expander.
                    if (mouseLoc.X >= textRc.Left)
                    {
                        return kFocusOnHeader;
                    }
                    else if (mouseLoc.X >= kExpandCollIconWidth)
                    {
                        return kFocusOnCloseCollection;
                    } else {
                        return kFocusOnExpander;
                    }
                }
                else
                {
                    Rectangle strokeRc = GetItemStrokeRectangle(item);

                    // On image rows, the leftmost 16 pixels are the remove icon. Further right,
                    // only points inside the thumbnail-plus-label rectangle count as the
                    // thumbnail.
                    if (mouseLoc.X < kRemoveStrokeIconWidth)
                    {
                        return kFocusOnRemoveStroke;
                    }
                    else {
                        return (strokeRc.Contains(mouseLoc) ? kFocusOnStrokeThumbnail : kFocusNone);
                    }
                }
            }
        }

        protected void FocusItem(int index, int focus)
        {
            if (index >= 0)
            {
                // Redraws only when the hint actually changes, which avoids repainting on every
                // mouse move. A negative index is ignored.
                if (m_focusHint != focus)
                {
                    m_focusHint = focus;
            	    RedrawItem(index);
                }
            }
        }

        protected void ChangeFocusToItem(int index, Point mouseLoc)
        {
            int oldFocusItemIndex = m_focusItemIndex;
            if (oldFocusItemIndex != index)
            {
        	    // Because m_focusHint is shared, clearing the old row resets it to none. For
        	    // example, moving from row 2 (label) to row 5 (close icon) first redraws row 2
        	    // with no focus, then sets the hint for row 5 and redraws it.
        	    FocusItem(oldFocusItemIndex, kFocusNone);
                m_focusItemIndex = index;
            }

            int focus = GetFocusHintFromMouseLoc(index, mouseLoc);
            FocusItem(m_focusItemIndex, focus);
        }

        protected void StartDragOperation()
        {
            DragDropImageItem drag = new DragDropImageItem();

            // header selection is ignored

            for (int i=0; i < m_listView.SelectedItems.Count; i++)
            {
                SMListItem item = (SMListItem)m_listView.SelectedItems[i];

                if (!item.Header) {

                    string name = item.Text;
                    int collectionId = item.CollectionId;

                    drag.AddItem(collectionId, name);
                }
            }

            // DoDragDrop blocks until the drop finishes. The selection is cleared only if the
            // target accepted a copy.
            if (drag.NumItems > 0 && DoDragDrop(drag, DragDropEffects.Copy) == DragDropEffects.Copy)
            {
                m_listView.SelectedItems.Clear();
            }

            // Leaves no pressed row recorded after the drag.
            m_mouseDownItemIndex = -1;
        }

        protected Graphics GetGraphics()
        {
            // Callers must dispose the returned Graphics after measuring.
            return Graphics.FromHwnd(Handle);
        }

        protected Font GetLabelFont()
        {
            if (m_labelFont == null) {
                // Created once from the list view's font family at 8 points, then reused for every
                // label measurement.
                m_labelFont = new Font(m_listView.Font.FontFamily, 8);
            }

            return m_labelFont;
        }

        protected Rectangle GetItemTextRectangle(SMListItem item)
        {
            if (item.Header)  // new task item format
            {
                // The text starts after one icon (18) on locked headers and after two icons (34)
                // otherwise, matching what DrawHeaderItem draws.
                int leftInset = item.TestTags(kItemTagLocked) ? 18 : 34;

                Graphics graphics = GetGraphics();
                SizeF textSize = graphics.MeasureString(item.Text, item.Font);
                graphics.Dispose();

                Rectangle itemRc = m_listView.GetItemRect(item.Index);

                // Half the spare row height, negated. Subtracting it below moves the top down. For
                // example, a 20-pixel row with 14-pixel text gives -3, so the top is 3 pixels
                // below the row's top.
                int vertAdj = (int)(((item.Bounds.Height - textSize.Height) / 2) * -1);

                int ptTop = itemRc.Top - vertAdj;
                int ptLeft = itemRc.Left + leftInset;

                return new Rectangle(ptLeft, ptTop, (int)textSize.Width, (int)textSize.Height);
            }
            else {
                System.Diagnostics.Debug.Assert(false);
            }

            return Rectangle.Empty;
        }

        protected unsafe Rectangle GetItemStrokeRectangle(SMListItem item)
        {
            if (!item.Header)   // new format - label image text from start
            {
                // label image text from start
                int itemIndex = m_listView.Items.IndexOf(item);

                Rectangle itemRc = m_listView.GetItemRect(itemIndex);

                uint width = 0;
                uint height = 0;

                // Note the argument order: height comes before width. Only the width is used for
                // the hit rectangle, and both are passed on to GetStrokeItemLabel.
                AppInterface.GetImageInfo(item.CollectionId, item.Text, ref height, ref width, null);

                string label = GetStrokeItemLabel(item, (int)width, (int)height);

                Graphics graphics = GetGraphics();
                Font font = GetLabelFont();
                SizeF textSize = graphics.MeasureString(label, font);
                graphics.Dispose();

                // The rectangle covers the image plus the measured label, with 2 pixels of slack.
                // For example, an image 100 wide and a label measuring 40.5 give a width of 142
                // (the sum 142.5, truncated).
                double labelWidth = textSize.Width + 2;

                int strokeWidth = (int)(width + labelWidth);

                int left = itemRc.Left + 18;

                return new Rectangle(left, itemRc.Top, strokeWidth, itemRc.Height);
            }

            return Rectangle.Empty;
        }

        protected int GetMouseDownItemIndexFromLoc(Point loc)
        {
            // When no row is under the point, GetItemAt gives null, and the index comes back as
            // -1.
            ListViewItem mouseDownItem = m_listView.GetItemAt(loc.X, loc.Y);

            return m_listView.Items.IndexOf(mouseDownItem);
        }

        protected void ToggleCollectionExpandedState(int collItemIndex)
        {
            if (collItemIndex != -1)
            {
                SMListItem collItem = ListItemAt(collItemIndex);

                System.Diagnostics.Debug.Assert(collItem != null && collItem.Header);

                if (collItem != null && collItem.Header)
                {
                    // Flips the expanded bit and redraws the header first. Then child rows are
                    // either added through PopulateCollection or removed, so the rows match the
                    // new state.
                    bool expanded = (!collItem.TestTags(kItemTagExpanded));

                    SetItemTagsState(collItemIndex, kItemTagExpanded, expanded, true);

                    if (expanded) {
                        PopulateCollection(collItem);
                    }
                    else {
                        RemoveAllImagesFromCollection(collItem.CollectionId);
                    }
                }
            }
        }

        protected void SetItemTagsState(int itemIndex, int tags, bool set, bool redraw)
        {
            SMListItem item = ListItemAt(itemIndex);

        	System.Diagnostics.Debug.Assert(item != null);

            if (item != null)
            {
                // The flags and the row change only when their state differs from the request, so
                // repeated calls cause no extra redraws.
                if (item.TestTags(tags) && !set)
                {
                    item.ClearTags(tags);

                    if (redraw)
                    {
                        RedrawItem(itemIndex);
                    }
                }
                else if (!item.TestTags(tags) && set)
                {
                    item.SetTags(tags);

                    if (redraw)
                    {
                        RedrawItem(itemIndex);
                    }
                }
            }
        }



        //This method should be used to set or clear the click-on-expander tag
        protected void SetClickOnExpanderTag(int itemIndex, bool setExpanderTag)
        {
            SMListItem item = ListItemAt(itemIndex);

            if (item != null)
            {
                System.Diagnostics.Debug.Assert(item.Header);

                if (item.Header)
                {
                    // Same change-only-on-difference rule as SetItemTagsState, but limited to
                    // header rows. A null item (index -1) is ignored.
                    if (item.TestTags(kItemTagClickOnExpander) && !setExpanderTag) {
                        item.ClearTags(kItemTagClickOnExpander);
                        RedrawItem(itemIndex);
                    }
                    else if (!item.TestTags(kItemTagClickOnExpander) && setExpanderTag) {
                        item.SetTags(kItemTagClickOnExpander);
                        RedrawItem(itemIndex);
                    }
                }
            }
        }

        protected void RedrawItem(int index)
        {
            // Invalidates just this one row, so DrawItem repaints it with the current tags and
            // focus.
            m_listView.RedrawItems(index, index, true);
        }

        protected void DoMenuAddStrokesToStyle(Object sender, EventArgs e)
        {
            // Acts on the row recorded at the right-click that opened the menu.
            SMListItem item = ListItemAt(m_mouseDownItemIndex);

            if (item.Header)
            {
                int collectionId = item.CollectionId;
                AppInterface.AddEntireCollectionToDocument(collectionId);
            }
        }

        protected void DoMenuCreateNewStyle(Object sender, EventArgs e)
        {
            SMListItem item = ListItemAt(m_mouseDownItemIndex);

            if (item.Header)
            {
                int collectionId = item.CollectionId;

                // Goes through the controller rather than AppInterface, unlike the other menu
                // action.
                m_appController.CreateNewDocumentFromCollection(collectionId);
            }
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SMTreeView));
            this.m_contextMenu = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_listView = new System.Windows.Forms.ListView();
            this.columnHeader = new System.Windows.Forms.ColumnHeader();
            this.m_iconTable = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // m_contextMenu
            // 
            this.m_contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem2});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            resources.ApplyResources(this.menuItem1, "menuItem1");
            this.menuItem1.Click += new System.EventHandler(this.DoMenuAddStrokesToStyle);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            resources.ApplyResources(this.menuItem2, "menuItem2");
            this.menuItem2.Click += new System.EventHandler(this.DoMenuCreateNewStyle);
            // 
            // m_listView
            // 
            resources.ApplyResources(this.m_listView, "m_listView");
            this.m_listView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader});
            this.m_listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_listView.Name = "m_listView";
            this.m_listView.OwnerDraw = true;
            this.m_listView.ShowItemToolTips = true;
            this.toolTip.SetToolTip(this.m_listView, resources.GetString("m_listView.ToolTip"));
            this.m_listView.UseCompatibleStateImageBehavior = false;
            this.m_listView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader
            // 
            resources.ApplyResources(this.columnHeader, "columnHeader");
            // 
            // m_iconTable
            // 
            this.m_iconTable.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_iconTable.ImageStream")));
            this.m_iconTable.TransparentColor = System.Drawing.Color.Transparent;
            this.m_iconTable.Images.SetKeyName(0, "expansion_right.png");
            this.m_iconTable.Images.SetKeyName(1, "expansion_down.png");
            this.m_iconTable.Images.SetKeyName(2, "expansion_midway.png");
            this.m_iconTable.Images.SetKeyName(3, "FaintDeleteIcon_16x16.png");
            this.m_iconTable.Images.SetKeyName(4, "DeleteIcon_16x16.png");
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_listView);
            this.Name = "SMTreeView";
            this.ResumeLayout(false);

        }
        #endregion

    }
}
