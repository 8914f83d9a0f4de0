using System;
using System.Drawing;
using System.Data;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;

namespace StyleBuilderUI
{
  public partial class StyleDesignPane : System.Windows.Forms.UserControl
  {
    /// <summary>Required designer variable.</summary>
    private System.ComponentModel.IContainer components = null;

    public StyleDesignPane()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      m_focusItemIndex = -1;
      m_topItemIndex = -1;
      m_lastToolTipFocus = UIStrokeItem.FocusType.eNoFocus;

      m_dragDropStarted = false;
      m_dragDropTargetIndex = -1;
      m_dropActionId = -1;

	    m_scrollTimer = new System.Windows.Forms.Timer();
      m_scrollTimer.Tick += new EventHandler(OnScrollTimerEvent);

      m_strokeListBox.DrawItem += new DrawItemEventHandler(StrokeList_DrawItem);
      m_strokeListBox.MeasureItem += new MeasureItemEventHandler(StrokeList_MeasureItem);
      m_strokeListBox.MouseMove += new MouseEventHandler(StrokeList_MouseMove);
      m_strokeListBox.MouseDown += new MouseEventHandler(StrokeList_MouseDown);
      m_strokeListBox.MouseUp += new MouseEventHandler(StrokeList_MouseUp);
      m_strokeListBox.MouseLeave += new EventHandler(StrokeList_MouseLeave);
      m_cbNumStrokesPerSet.SelectionChangeCommitted += new EventHandler(NumStrokePerSet_SelectionChanged);
      m_cbStrokeWidth.SelectionChangeCommitted += new EventHandler(StrokeWidth_SelectionChanged);
    }

    public void SetAppController(ApplicationController appController)
    {
		  m_appController = appController;

      // setup the sets control for data binding
		  m_cbStrokeWidth.DataBindings.Add("Text", AppInterface.GetBindingDataSource(), "StkWidthTxt");
    }

    public void BeginUpdateStrokeSets()
    {
		  m_topItemIndex = m_strokeListBox.TopIndex;
    }

    public void EndUpdateStrokeSets()
    {
		  if (m_topItemIndex != -1)
		  {
  			if (m_topItemIndex < m_strokeListBox.Items.Count)
  			{
				  m_strokeListBox.TopIndex = m_topItemIndex;
			  }
		  }

      UpdateStrokeSetList();
    }

    public void Reset(int strokeWidth)
    {
		  m_strokeListBox.Items.Clear();

		  Size iconSize = iconsTable.ImageSize;
		  int lbHeight = m_strokeListBox.Font.Height;
		  int height = Math.Max(Math.Max(iconSize.Height, lbHeight), strokeWidth + kItemsYMargin);
      m_strokeListBox.ItemHeight = height;

		  m_strokeListBox.HorizontalExtent = 0;

      m_focusItemIndex = -1;
		  m_strokeWidth = strokeWidth;
    }

    public void AddStroke(uint length, Bitmap image, uint id, bool blank)
    {
       System.Diagnostics.Debug.Assert(image != null && length > 0);

       if (image != null)
		  {
			  UIStrokeItem newItem = new UIStrokeItem(id, length, image, blank);
			  int index = FindNewItemIndex(newItem);

        if (index > 0 && !ItemAt(index - 1).IsSeparator)
			  {
				  if (ItemAt(index-1).Length == length)
				  {
					  newItem.ShowLength = false;
				  }
				  else
				  {
  					UIStrokeItem separatorItem = new UIStrokeItem(UIStrokeItem.kSpecialItemGroupSeparator);
              m_strokeListBox.Items.Insert(index, separatorItem);
					  ++index;
				  }
			  }

        m_strokeListBox.Items.Insert(index, newItem);

			  if (index < m_strokeListBox.Items.Count-1 && !ItemAt(index+1).IsSeparator && ItemAt(index+1).Length != length)
			  {
				  UIStrokeItem nextGroupSeparator = new UIStrokeItem(UIStrokeItem.kSpecialItemGroupSeparator);
          m_strokeListBox.Items.Insert(index+1, nextGroupSeparator);
			  }

  			int extent = image.Width + kImageItemXOffset + 20;
			  if (extent > m_strokeListBox.HorizontalExtent)
			  {
				  m_strokeListBox.HorizontalExtent = extent;
			  }
		  }
    }

    public void UpdateNumStrokePerSetDisplay(uint numStrokes)
    {
      if(numStrokes <= 10)
		  {
			  m_cbNumStrokesPerSet.SelectedItem = numStrokes.ToString();
		  }
    }

    protected style_maker.IStyleMakerApp AppInterface
    {
      get 
      {
        return m_appController.AppInterface;
      }
    }

    // find the new index for a stroke so that all strokes of the same length are together
    // groups are sorted lowest to largest
    // and a new stroke goes after the strokes of the same length
    protected int FindNewItemIndex(UIStrokeItem item)
    {
		  int index = 0;
    
		  if (0 < m_strokeListBox.Items.Count)
		  {
			  while (true)
			  {
          // look for the first stroke that's larger than the new stroke size
				  if (ItemAt(index).IsSeparator)
				  {
					  // looking at separator, check the length in the next item
					  int nextIndex = index + 1;
#if DEBUG
					  System.Diagnostics.Debug.Assert(nextIndex < m_strokeListBox.Items.Count);
#endif
					  if (ItemAt(nextIndex).Length > item.Length)
					  {
						  // found the separator in front of a larger group
						  break;
					  }
				  }
				  else if (item.Length < ItemAt(index).Length)
				  {
					  // the new item is smaller than the item we're looking at. We're done!!!
					  break;
				  }
            
				  // check the next item
				  ++index;
  			  
				  if (index >= m_strokeListBox.Items.Count)
				  {
					  return m_strokeListBox.Items.Count;
				  }
			  }

			  return index;
		  }
		  return m_strokeListBox.Items.Count;
    }

    protected UIStrokeItem ItemAt(int index)
    {
#if DEBUG
		  System.Diagnostics.Debug.Assert(index >= 0 && index < m_strokeListBox.Items.Count);
#endif
		  return (UIStrokeItem)m_strokeListBox.Items[index];
    }

    protected void RefreshItem(int index)
    {
		  if (index >= 0 && index < m_strokeListBox.Items.Count)
		  {
			  Rectangle rect = m_strokeListBox.GetItemRectangle(index);
			  m_strokeListBox.Invalidate(rect);
		  }
    }

    protected UIStrokeItem.FocusType GetFocusAreaFromMouseLoc(int index, Point mouseLoc)
    {
      if (index == -1)
      {
        return UIStrokeItem.FocusType.eNoFocus;
      }

      UIStrokeItem item = ItemAt(index);

      Rectangle rect = m_strokeListBox.GetItemRectangle(index);
		  if (mouseLoc.Y >= rect.Top && mouseLoc.Y <= rect.Bottom)
		  {
			  if (mouseLoc.X >= kImageItemXOffset)
			  {
				  return UIStrokeItem.FocusType.eFocusOnImage;
			  }
        else if (mouseLoc.X >= kEraseStrokeItemXOffset)
			  {
				  return UIStrokeItem.FocusType.eFocusOnEraseStroke;
			  }
        else if (mouseLoc.X > kDeleteSetItemXOffset && mouseLoc.X < kLengthItemXOffset)
			  {
				  return UIStrokeItem.FocusType.eFocusOnDeleteSet;
			  }
        else
        {
          return UIStrokeItem.FocusType.eNoFocus;
        }
		  }

		  return UIStrokeItem.FocusType.eNoFocus;
    }

    protected void FocusItem(int index, UIStrokeItem.FocusType focus)
    {
      if (index >= 0 && index < m_strokeListBox.Items.Count)
      {
        UIStrokeItem item = ItemAt(index);

        if(item.FocusArea != focus)
        {
          item.FocusArea = focus;
          Rectangle rect = m_strokeListBox.GetItemRectangle(index);
			    m_strokeListBox.Invalidate(rect);
        }
      }
    }

    protected void ChangeFocusToItem(int index, Point mouseLoc)
    {
      if (m_focusItemIndex != index && index < m_strokeListBox.Items.Count)
      {
        FocusItem(m_focusItemIndex, UIStrokeItem.FocusType.eNoFocus);
        m_focusItemIndex = index;
      }

      UIStrokeItem.FocusType focus = GetFocusAreaFromMouseLoc(index, mouseLoc);

      FocusItem(m_focusItemIndex, focus);
    }

    protected void NumStrokePerSet_SelectionChanged(object sender, EventArgs e)
    {
      uint strokesPerSet = uint.Parse((string)m_cbNumStrokesPerSet.SelectedItem);

      AppInterface.ChangeNumberOfStrokesPerSet(strokesPerSet);
    }

    protected void StrokeList_DrawItem(Object sender, System.Windows.Forms.DrawItemEventArgs e)
    {
      if (e.Index != -1)
      {
        UIStrokeItem item = ItemAt(e.Index);

		    Rectangle rect = e.Bounds;
        int lheight = rect.Height - kItemsYMargin;
		    int topMargin = rect.Y + kItemsYMargin/2;

        e.Graphics.FillRectangle(Brushes.White, rect);

		    if (item.IsGroupSeparator)
		    {
          float y = (float)(topMargin+1 + lheight*0.5);

          float x = this.Width - 4;
          Pen pen = new Pen(Color.LightGray,1);
				  e.Graphics.DrawLine(pen, 4, y, x, y);
				  pen.Dispose();
		    }
		    else
        {
          if (item.ShowLength)
			    {
  				  if(AppInterface.CanDeleteSet((int)item.Length))
            {
					    if (item.FocusArea == UIStrokeItem.FocusType.eFocusOnDeleteSet)
					    {
						    iconsTable.Draw(e.Graphics, kDeleteSetItemXOffset, topMargin, kIconIndexDeleteSet);
					    }
					    else
					    {
						    iconsTable.Draw(e.Graphics, kDeleteSetItemXOffset, topMargin, kIconIndexCanDeleteSet);
					    }
				    }
			    }
			    
        	if (item.ShowLength)
            {
                e.Graphics.DrawString(item.Length.ToString(), e.Font, Brushes.Black, new PointF(kLengthItemXOffset, topMargin));
			    }
			    
        	if (!item.IsBlankStroke)
			    {									
				    Size iconSize = iconsTable.ImageSize;
				    int iconsTop = Math.Max(0, (lheight - iconSize.Height)/2) + topMargin;
				    if (item.FocusArea == UIStrokeItem.FocusType.eFocusOnEraseStroke)
				    {
					    iconsTable.Draw(e.Graphics, kEraseStrokeItemXOffset , iconsTop, kIconIndexEraseStroke);
				    }
				    else
				    {
					    iconsTable.Draw(e.Graphics, kEraseStrokeItemXOffset , iconsTop, kIconIndexCanEraseStroke);
				    }
			    }

			    int imageTop = Math.Max(0, (lheight - item.Image.Height)/2) + topMargin;
			    int height   = item.Image.Height;
			    int width    = item.Image.Width;
			    Rectangle destRect = new Rectangle(kImageItemXOffset, imageTop, width, height);
			    e.Graphics.DrawImage(item.Image, destRect);
			    
			    if (m_dragDropStarted && m_dragDropTargetIndex == e.Index)
			    {
				    // draw drop marker
				    int imageHeight = item.Image.Height;
				    int imageWidth = item.Image.Width + 4;
            
				    Rectangle imageRect = new Rectangle(kImageItemXOffset-2, topMargin, imageWidth, imageHeight);
            
				    switch(m_dropActionId)
				    {
				    case kDropActionReplaceTarget:
					    DrawReplaceMarker(imageRect, e.Bounds, e.Graphics);
					    break;
  					
				    case kDropActionInsertAboveTarget:
					    DrawInsertAboveMarker(imageRect, e.Bounds, e.Graphics);
              break;
  					
				    case kDropActionInsertBelowTarget:
				    case kDropActionInsertAtEndOfSet:
					    DrawInsertBelowMarker(imageRect, e.Bounds, e.Graphics);
					    break;
  					
				    default:
					    break;
            }
			    }
        }
      }
    }

    protected void StrokeList_MeasureItem(Object sender, System.Windows.Forms.MeasureItemEventArgs e)
    {
        UIStrokeItem item = ItemAt(e.Index);
		if (item.IsGroupSeparator)
		{
			e.ItemHeight = kItemsGroupSeparatorHeight;
			e.ItemWidth = 0;
		}
		else if (item.IsDuplicateSeparator)
		{
			e.ItemHeight = kItemsDuplicateSeparatorHeight;
			e.ItemWidth = 0;
		}
		else
		{
			e.ItemHeight = m_strokeListBox.ItemHeight;
			e.ItemWidth = item.Image.Width + kImageItemXOffset;
		}
    }

    protected void StrokeList_MouseMove(Object sender, System.Windows.Forms.MouseEventArgs e)
    {
		  {
			  System.Drawing.Point mouseLoc = new System.Drawing.Point(e.X, e.Y);
			  int index = m_strokeListBox.IndexFromPoint(mouseLoc);

			  index = index == 65535 ? -1 : index;

			  UpdateToolTip(index, mouseLoc);
			  ChangeFocusToItem(index, mouseLoc);
		  }
    }

    protected void StrokeList_MouseDown(Object sender, System.Windows.Forms.MouseEventArgs e)
    {
    }
  
    protected void StrokeList_MouseUp(Object sender, System.Windows.Forms.MouseEventArgs e)
    {
      System.Drawing.Point mouseLoc = new System.Drawing.Point(e.X, e.Y);
      int index = m_strokeListBox.IndexFromPoint(mouseLoc);

		  if (index != 65535 && index != -1 && e.Button == System.Windows.Forms.MouseButtons.Left)
		  {
			  UIStrokeItem.FocusType focus = GetFocusAreaFromMouseLoc(index, mouseLoc);
			  UIStrokeItem item = ItemAt(index);

			  if (focus == UIStrokeItem.FocusType.eFocusOnEraseStroke)
			  {
				  if (!item.IsBlankStroke)
				  {
					  AppInterface.EraseStroke((int)item.Length, (int)item.id);
				  }
			  }
			  else if (focus == UIStrokeItem.FocusType.eFocusOnDeleteSet)
			  {
				  if (AppInterface.CanDeleteSet((int)item.Length))
				  {
					 AppInterface.DeleteSet((int)item.Length);
				  }
			  }
		  }
    }
  
    protected void StrokeList_MouseLeave(Object sender, System.EventArgs e)
    {
      System.Drawing.Point mouseLoc = new System.Drawing.Point(0, 0);

		  ChangeFocusToItem(-1, mouseLoc);
    }
	
    protected void m_strokeListBox_DragEnter(System.Object sender, System.Windows.Forms.DragEventArgs e)
    {
		  // check for file drop
		  if (SetupDragDropData(e.Data))
		  {
			  m_dragDropStarted = true;
			  UpdateDropTarget(e);
            
			  if(m_dropActionId == kDropActionNone)
			  {
				  e.Effect = DragDropEffects.None;
			  }
			  else
			  {
				   e.Effect = DragDropEffects.Copy;
			  }
		  }
		  else
		  {		
			  m_dragDropStarted = false;
			  e.Effect = DragDropEffects.None;
		  }
    }

    protected void m_strokeListBox_DragOver(System.Object sender, System.Windows.Forms.DragEventArgs e)
    {
		  if (m_dragDropStarted)
		  {
			   // do auto scroll here
			  DoAutoScroll(e.X, e.Y);   
			  
			  UpdateDropTarget(e);
            
			  if(m_dropActionId == kDropActionNone)
			  {
				  e.Effect = DragDropEffects.None;
			  }
			  else
			  {
				   e.Effect = DragDropEffects.Copy;
			  }
		  }
    }
	
    protected void m_strokeListBox_DragDrop(System.Object sender, System.Windows.Forms.DragEventArgs e)
    {
		  if (m_dragDropStarted)
		  {
			  int actionId = m_dropActionId;
			  if (actionId != kDropActionNone)
			  {
				  ImportDropData(e.Data, m_dragDropTargetIndex, actionId);
                
				  m_dragDropStarted = false;
				  m_dragDropTargetIndex = -1;
				  m_dropActionId = kDropActionNone;
				  e.Effect = DragDropEffects.Copy;
			  }
			  else
			  {
				  e.Effect = DragDropEffects.None;
			  }
		  }
		  else
		  {
			  e.Effect = DragDropEffects.None;
		  }

		  ShowDropAnywhereHighlight(false);
    }
	
    protected void m_strokeListBox_DragLeave(System.Object sender, System.EventArgs e)
    {
		  int index = m_dragDropTargetIndex;
		  if (index != -1)
		  {
			  RefreshItem(index);
		  }

		  m_dragDropStarted = false;
		  m_dragDropTargetIndex = -1;
		  m_dropActionId = kDropActionNone;

		  ShowDropAnywhereHighlight(false);
    }

    protected void AddStrokeSetButton_Click(System.Object sender, System.EventArgs e)
    {
		  Point p = new Point(m_butnAddStrokeSet.Left, m_butnAddStrokeSet.Bottom+1);

		  m_menuAddStrokeSet.Show(this, p);
    }
  
    protected void AddStrokeSetMenu_Select(System.Object sender, System.EventArgs e)
    {
      MenuItem menuItem = (MenuItem)sender;
		  int strokeLength = int.Parse(menuItem.Text);
		  AppInterface.AddStrokeSetToDocument(strokeLength);
    }
	
    protected void AddStrokeSetMenu_SelectOther(System.Object sender, System.EventArgs e)
    {
		  DlgAddCustomStrokeSet dlog = new DlgAddCustomStrokeSet();

		  DialogResult result = dlog.ShowDialog();
		  if (result == DialogResult.OK)
		  {
			  uint length = dlog.StrokeLength;

			  AppInterface.AddStrokeSetToDocument((int)length);	
		  }
		  dlog.Dispose();
    }
  
    protected void DrawInsertBelowMarker(Rectangle thumbnailRect, Rectangle itemRect, Graphics g)
    {
		  int width = itemRect.Right - thumbnailRect.Left;
		  thumbnailRect.Width = Math.Min(thumbnailRect.Width, width);
  	
		  Point center = new Point((thumbnailRect.Left+thumbnailRect.Right)/2, thumbnailRect.Bottom-2);
  		
		  // erase anything that is in the area
		  using (SolidBrush eraseBrush = new SolidBrush(Color.FromArgb(210, Color.White)))
			  g.FillRectangle(eraseBrush, new Rectangle(center.X-7, center.Y-7, 14, 10));

		  // draw the insert below arrow
		  Point[] arrow = new Point[3];
		  arrow[0] = new Point(center.X, center.Y);
		  arrow[1] = new Point(center.X-5, center.Y-5);
		  arrow[2] = new Point(center.X+5, center.Y-5);
		  g.FillPolygon(System.Drawing.SystemBrushes.Highlight, arrow);

		  // draw a highlight below the strokeset
		  Pen p = new Pen(System.Drawing.SystemColors.Highlight, 2);
		  g.DrawLine(p, thumbnailRect.Left, thumbnailRect.Bottom, thumbnailRect.Right, thumbnailRect.Bottom);
		  p.Dispose();
    }

    protected void DrawInsertAboveMarker(Rectangle thumbnailRect, Rectangle itemRect, Graphics g)
    {
		  int width = itemRect.Right - thumbnailRect.Left;
		  thumbnailRect.Width = Math.Min(thumbnailRect.Width, width);
  		
		   Point center = new Point((thumbnailRect.Left+thumbnailRect.Right)/2, thumbnailRect.Top + 1);
  		
		  // erase anything that is in the area
		  using (SolidBrush eraseBrush = new SolidBrush(Color.FromArgb(210, Color.White)))
			  g.FillRectangle(eraseBrush, new Rectangle(center.X-7, center.Y-1, 14, 10));

		  // draw the insert above arrow
		  Point[] arrow = new Point[3];
		  arrow[0] = new Point(center.X, center.Y);
		  arrow[1] = new Point(center.X-6, center.Y+6);
		  arrow[2] = new Point(center.X+6, center.Y+6);
		  g.FillPolygon(System.Drawing.SystemBrushes.Highlight, arrow);

		  // draw a highlight above the strokeset
		  Pen p = new Pen(System.Drawing.SystemColors.Highlight, 2);
		  g.DrawLine(p, thumbnailRect.Left, thumbnailRect.Top, thumbnailRect.Right, thumbnailRect.Top);
		  p.Dispose();
    }
	
    protected void DrawReplaceMarker(Rectangle thumbnailRect, Rectangle itemRect, Graphics g)
    {
		  int width = itemRect.Right - thumbnailRect.Left;
		  thumbnailRect.Width = Math.Min(thumbnailRect.Width, width);
  		
		  Point center = new Point(thumbnailRect.Left-2, (thumbnailRect.Bottom+thumbnailRect.Top)/2);
  		
		  // draw the outline arrow so it comes out from the images
		  {
			  // erase anything that is in the area
			  Point[] arrow = new Point[3];
			  arrow[0] = new Point(center.X+1, center.Y);
			  arrow[1] = new Point(center.X-6, center.Y+6);
			  arrow[2] = new Point(center.X-6, center.Y-6);
			  g.FillPolygon(Brushes.White, arrow);
		  }
  		
		  // draw the arrow pointing to the right
		  {
			  Point[] arrow = new Point[3];
			  arrow[0] = new Point(center.X, center.Y);
			  arrow[1] = new Point(center.X-5, center.Y+5);
			  arrow[2] = new Point(center.X-5, center.Y-5);
			  g.FillPolygon(System.Drawing.SystemBrushes.Highlight, arrow);
		  }
  		
		  Pen p = new Pen(System.Drawing.SystemColors.Highlight, 2);
		 g.DrawRectangle(p, thumbnailRect);
		 p.Dispose();
    }
    
    protected void DrawCreateNewSetMarker(uint setLength, DrawItemEventArgs e)
    {
      int top = m_strokeListBox.ItemHeight + e.Bounds.Top;
      int height = e.Bounds.Height - m_strokeListBox.ItemHeight;

      string text = setLength.ToString();

      RectangleF rect = new RectangleF(kLengthItemXOffset, top, kLengthItemWidth, height);
      SolidBrush highlightBrush = new SolidBrush(SystemColors.Highlight);
      e.Graphics.DrawString(text, e.Font, highlightBrush, rect);
    }

	  protected void ShowDropAnywhereHighlight(bool show)
    {
		  m_dropHighlightTop.Visible = show;
		  m_dropHighlightLeft.Visible = show;
		  m_dropHighlightBottom.Visible = show;
		  m_dropHighlightRight.Visible = show;
    }

    protected void DoAutoScroll(int mouseLocX, int mouseLocY)
    {
		  if (m_scrollTimer != null)
		  {
			  m_autoScrollMouseLoc = m_strokeListBox.PointToClient(new System.Drawing.Point(mouseLocX, mouseLocY));

			  Size clientArea = m_strokeListBox.ClientSize;

			  if (m_autoScrollMouseLoc.Y < clientArea.Height - kAutoScrollAreaheight && 
				  m_autoScrollMouseLoc.Y > kAutoScrollAreaheight)
			  {
				  m_scrollTimer.Enabled = false;
			  }
			  else
			  {
				  if (!m_scrollTimer.Enabled)
				  {
					  m_scrollTimer.Interval = kAutoScrollDelay;
					  m_scrollTimer.Enabled = true;
					  m_scrollTimer.Start();
				  }
			  }
		  }
    }


    protected void OnScrollTimerEvent(object sender, EventArgs eventArgs)
    {
		  Size clientArea = m_strokeListBox.ClientSize;
		  if (m_dragDropStarted)
		  {
			  // scroll listbox here
			  if (m_autoScrollMouseLoc.Y >= clientArea.Height - kAutoScrollAreaheight || 
				  m_autoScrollMouseLoc.Y <= kAutoScrollAreaheight)
			  {
				  if (m_autoScrollMouseLoc.Y <= kAutoScrollAreaheight)
				  {
					  if (m_strokeListBox.TopIndex > 0)
					  {
						  --m_strokeListBox.TopIndex;
						  m_scrollTimer.Start();    
					  }
				  }
				  else if (m_strokeListBox.Items.Count > 0)
				  {
					  Rectangle rect = m_strokeListBox.GetItemRectangle(m_strokeListBox.Items.Count-1);
					  if (rect.Bottom > clientArea.Height)
					  {
						   ++m_strokeListBox.TopIndex;
						  m_scrollTimer.Start();    
					  }
				  }
				  return;
			  }
		  }
		  m_scrollTimer.Enabled = false;
    }
	
    protected void UpdateDropTarget(System.Windows.Forms.DragEventArgs e)
    {
		  if (m_dragDropItemCount > 1)
		  {
			  UpdateManyItemDropTarget(e, ref m_dropActionId, ref m_dragDropTargetIndex);
		  }
		  else
		  {
			  UpdateOneItemDropTarget(e);
		  }
    }
	
    protected void UpdateOneItemDropTarget(System.Windows.Forms.DragEventArgs e)
    {
		  System.Drawing.Point clientPos = m_strokeListBox.PointToClient(new System.Drawing.Point(e.X, e.Y));
		  int index = m_strokeListBox.IndexFromPoint(clientPos);

		  int currentIndex = m_dragDropTargetIndex; // The current target index.
		  int actionId = m_dropActionId;

		  UIStrokeItem item = null;
		  if (index != -1)
		  {
			  Rectangle itemRect = m_strokeListBox.GetItemRectangle(index);
			  item = ItemAt(index);

			  if (clientPos.X < kEraseStrokeItemXOffset || ((index == m_strokeListBox.Items.Count - 1) && clientPos.Y > itemRect.Bottom))
			  {
				  // we are in the icon region
				  item = null;
			  }
		  }
		
		  if (item != null)
		  {
			  if (item.IsSeparator)
			  {
				  item = null;
			  }
		  }
		
		  if (item != null)
		  {
			  Rectangle itemRect = m_strokeListBox.GetItemRectangle(index);

			  currentIndex = index;

			  // insert is a VERY thin area near top and bottom of the image, replace is the rest
			  int topMarker = itemRect.Top + 4;
			  int bottomMarker = itemRect.Bottom - 4;

			  if (clientPos.Y >= itemRect.Top && clientPos.Y <= topMarker)
			  {
				  actionId = kDropActionInsertAboveTarget;
			  }
			  else if (clientPos.Y >= bottomMarker && clientPos.Y <= itemRect.Bottom)
			  {
				  actionId = kDropActionInsertBelowTarget;
			  }
			  else
			  {
				  actionId = kDropActionReplaceTarget;
			  }
  			
			  // inserting is not possible when the sets are full
			  if (actionId != kDropActionReplaceTarget && AppInterface.GetNumberOfStrokesPerSet() >= 10)
			  {
				  currentIndex = -1;
				  actionId = kDropActionNone;
			  }
		  
			  ShowDropAnywhereHighlight(false);
		  }
		  else
		  {   // no target at this position, check for insert at end of set
			  UpdateManyItemDropTarget(e, ref actionId, ref currentIndex);
		  }
		
		  // redraw item that is already target
		  int prevIndex = m_dragDropTargetIndex;
		  if (currentIndex != prevIndex)
		  {
			  RefreshItem(prevIndex);
			  m_dragDropTargetIndex = currentIndex;
			  m_dropActionId = actionId;

			  RefreshItem(currentIndex);
		  }
		  else if (actionId != m_dropActionId)
		  {
			   m_dropActionId = actionId;
			  RefreshItem(prevIndex);
		  }
    }
	
    protected void ImportDropData(System.Windows.Forms.IDataObject data, int targetIndex, int actionId)
    {
		  if(actionId == kDropActionAnywhere)
		  {      // insert in the matching set or create a set
			  DropDataAnywhere(data);
		  }
		  else
		  {
			  DropDataOntoTarget(data, targetIndex, actionId);
		  }
    }

    protected int FindFirstStrokeInSetFromLength(uint length)
    {
		  int index = 0;
		  if (0 < m_strokeListBox.Items.Count)
		  {
			  while (true)
			  {
				  UIStrokeItem item = ItemAt(index);
				  System.Diagnostics.Debug.Assert(item != null);

				  // look for the first stroke of the given length
				  if (item != null && !item.IsSeparator && item.Length == length)
				  {
					  break;
				  }

				  // check the next item
				  ++index;
				  if (index >= m_strokeListBox.Items.Count)
				  {
					  return -1;
				  }
			  }

			return index;
		  }
		  return -1;
    }

    protected int FindLastNonDuplicateStrokeInSetFromIndex(int index)
    {
		  UIStrokeItem item = ItemAt(index);
		  System.Diagnostics.Debug.Assert(item != null && !item.IsSeparator);

		  if (item != null && !item.IsBlankStroke && !item.IsSeparator)
		  {
			  int lastItemIndex = index;
			  index++;
			  if (index < m_strokeListBox.Items.Count)
			  {

				  do
				  {
					  item = ItemAt(index);
					  if (item == null || item.IsBlankStroke || item.IsSeparator)
					  {
						  break;
					  }
					  else
					  {
						  lastItemIndex = index;
					  }

					  ++index;
				  } while (index < m_strokeListBox.Items.Count);
			  }
			  return lastItemIndex;
		  }
		  return -1;
    }

    protected void InitAddStrokeRecord(ref style_maker.AddStrokeRecord addStrokeRecord, Bitmap strokeBmp, DragDropImageItem dropItemData, int dropItemIndex,  int targetIndex)
    {
		  UIStrokeItem targetItem = null;
		  if (targetIndex != -1)
		  {
			  targetItem = ItemAt(targetIndex);
		  }

	  addStrokeRecord.bitmap = strokeBmp;
  	
		  uint setLength;
		  if (targetItem != null)
		  {
			  setLength = targetItem.Length;
		  }
		  else
		  {
			  setLength = uint.MaxValue;
		  }
		  uint strokeId;
		  if (targetItem != null)
		  {
			  strokeId = targetItem.id;
		  }
		  else
		  {
			  strokeId = uint.MaxValue;
		  }

	  addStrokeRecord.targetSetStrokeLength = (int)setLength;
	  addStrokeRecord.targetStrokeId = (int)strokeId;
		  
	  addStrokeRecord.img.collectionId = dropItemData != null ? dropItemData.GetCollectionId(dropItemIndex) : -1;
	  addStrokeRecord.img.imgName = dropItemData != null ? dropItemData[dropItemIndex] : null;
    }
    
    protected static style_maker.AddStrokeActionId DropActionToAddStrokeAction(int dropActionId)
    {
		  switch(dropActionId)
		  {
		  case kDropActionInsertAtEndOfSet:
			  return style_maker.AddStrokeActionId.eUIAddToSpecificSet;
		  
		  case kDropActionReplaceTarget:
			  return style_maker.AddStrokeActionId.eUIReplaceExistingStroke;
		  
		  case kDropActionInsertAboveTarget:
			  return style_maker.AddStrokeActionId.eUIAddBeforeExistingStroke;
		  
		  case kDropActionInsertBelowTarget:
			  return style_maker.AddStrokeActionId.eUIAddAfterExistingStroke;
		  
		  case kDropActionInsertNewSet: // not used here
			  return style_maker.AddStrokeActionId.eUIDefaultAddStrokeToDocument;
		  
		  case kDropActionAnywhere:
			  return style_maker.AddStrokeActionId.eUIFindBestUse;
		  
		  default:
			  System.Diagnostics.Debug.Assert(false); // new mode that's not currently handled
			  return style_maker.AddStrokeActionId.eUIDefaultAddStrokeToDocument;
		  }
    }


    /// <summary>Clean up any resources being used.</summary>
    private void DisposeComponents()
    {
      if( components != null )
      {
        components.Dispose();
      }
    }

    /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
    private void InitializeComponent()
    {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StyleDesignPane));
            this.strokeListPanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_dropHighlightRight = new System.Windows.Forms.Panel();
            this.m_dropHighlightBottom = new System.Windows.Forms.Panel();
            this.m_dropHighlightLeft = new System.Windows.Forms.Panel();
            this.m_dropHighlightTop = new System.Windows.Forms.Panel();
            this.toolBar = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.m_cbStrokeWidth = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.m_textStrokeSetList = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_butnAddStrokeSet = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.m_cbNumStrokesPerSet = new System.Windows.Forms.ComboBox();
            this.m_strokeListBox = new System.Windows.Forms.ListBox();
            this.iconsTable = new System.Windows.Forms.ImageList(this.components);
            this.m_iconTooltips = new System.Windows.Forms.ToolTip(this.components);
            this.m_menuAddStrokeSet = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.m_toolbarTooltips = new System.Windows.Forms.ToolTip(this.components);
            this.strokeListPanel.SuspendLayout();
            this.toolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // strokeListPanel
            // 
            this.strokeListPanel.BackColor = System.Drawing.SystemColors.Window;
            this.strokeListPanel.Controls.Add(this.panel1);
            this.strokeListPanel.Controls.Add(this.m_dropHighlightRight);
            this.strokeListPanel.Controls.Add(this.m_dropHighlightBottom);
            this.strokeListPanel.Controls.Add(this.m_dropHighlightLeft);
            this.strokeListPanel.Controls.Add(this.m_dropHighlightTop);
            this.strokeListPanel.Controls.Add(this.toolBar);
            this.strokeListPanel.Controls.Add(this.m_strokeListBox);
            resources.ApplyResources(this.strokeListPanel, "strokeListPanel");
            this.strokeListPanel.Name = "strokeListPanel";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // m_dropHighlightRight
            // 
            resources.ApplyResources(this.m_dropHighlightRight, "m_dropHighlightRight");
            this.m_dropHighlightRight.BackColor = System.Drawing.SystemColors.Highlight;
            this.m_dropHighlightRight.Name = "m_dropHighlightRight";
            // 
            // m_dropHighlightBottom
            // 
            resources.ApplyResources(this.m_dropHighlightBottom, "m_dropHighlightBottom");
            this.m_dropHighlightBottom.BackColor = System.Drawing.SystemColors.Highlight;
            this.m_dropHighlightBottom.Name = "m_dropHighlightBottom";
            // 
            // m_dropHighlightLeft
            // 
            resources.ApplyResources(this.m_dropHighlightLeft, "m_dropHighlightLeft");
            this.m_dropHighlightLeft.BackColor = System.Drawing.SystemColors.Highlight;
            this.m_dropHighlightLeft.Name = "m_dropHighlightLeft";
            // 
            // m_dropHighlightTop
            // 
            resources.ApplyResources(this.m_dropHighlightTop, "m_dropHighlightTop");
            this.m_dropHighlightTop.BackColor = System.Drawing.SystemColors.Highlight;
            this.m_dropHighlightTop.Name = "m_dropHighlightTop";
            // 
            // toolBar
            // 
            resources.ApplyResources(this.toolBar, "toolBar");
            this.toolBar.BackColor = System.Drawing.SystemColors.Control;
            this.toolBar.Controls.Add(this.label1);
            this.toolBar.Controls.Add(this.m_cbStrokeWidth);
            this.toolBar.Controls.Add(this.label4);
            this.toolBar.Controls.Add(this.m_textStrokeSetList);
            this.toolBar.Controls.Add(this.label3);
            this.toolBar.Controls.Add(this.m_butnAddStrokeSet);
            this.toolBar.Controls.Add(this.label2);
            this.toolBar.Controls.Add(this.m_cbNumStrokesPerSet);
            this.toolBar.Name = "toolBar";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_cbStrokeWidth
            // 
            this.m_cbStrokeWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_cbStrokeWidth, "m_cbStrokeWidth");
            this.m_cbStrokeWidth.Items.AddRange(new object[] {
            resources.GetString("m_cbStrokeWidth.Items"),
            resources.GetString("m_cbStrokeWidth.Items1"),
            resources.GetString("m_cbStrokeWidth.Items2"),
            resources.GetString("m_cbStrokeWidth.Items3")});
            this.m_cbStrokeWidth.Name = "m_cbStrokeWidth";
            this.m_toolbarTooltips.SetToolTip(this.m_cbStrokeWidth, resources.GetString("m_cbStrokeWidth.ToolTip"));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // m_textStrokeSetList
            // 
            resources.ApplyResources(this.m_textStrokeSetList, "m_textStrokeSetList");
            this.m_textStrokeSetList.Name = "m_textStrokeSetList";
            this.m_textStrokeSetList.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // m_butnAddStrokeSet
            // 
            resources.ApplyResources(this.m_butnAddStrokeSet, "m_butnAddStrokeSet");
            this.m_butnAddStrokeSet.Name = "m_butnAddStrokeSet";
            this.m_butnAddStrokeSet.UseVisualStyleBackColor = true;
            this.m_butnAddStrokeSet.Click += new System.EventHandler(this.AddStrokeSetButton_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_cbNumStrokesPerSet
            // 
            this.m_cbNumStrokesPerSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_cbNumStrokesPerSet, "m_cbNumStrokesPerSet");
            this.m_cbNumStrokesPerSet.Items.AddRange(new object[] {
            resources.GetString("m_cbNumStrokesPerSet.Items"),
            resources.GetString("m_cbNumStrokesPerSet.Items1"),
            resources.GetString("m_cbNumStrokesPerSet.Items2"),
            resources.GetString("m_cbNumStrokesPerSet.Items3"),
            resources.GetString("m_cbNumStrokesPerSet.Items4"),
            resources.GetString("m_cbNumStrokesPerSet.Items5"),
            resources.GetString("m_cbNumStrokesPerSet.Items6"),
            resources.GetString("m_cbNumStrokesPerSet.Items7"),
            resources.GetString("m_cbNumStrokesPerSet.Items8"),
            resources.GetString("m_cbNumStrokesPerSet.Items9")});
            this.m_cbNumStrokesPerSet.Name = "m_cbNumStrokesPerSet";
            this.m_toolbarTooltips.SetToolTip(this.m_cbNumStrokesPerSet, resources.GetString("m_cbNumStrokesPerSet.ToolTip"));
            // 
            // m_strokeListBox
            // 
            this.m_strokeListBox.AllowDrop = true;
            resources.ApplyResources(this.m_strokeListBox, "m_strokeListBox");
            this.m_strokeListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_strokeListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_strokeListBox.Name = "m_strokeListBox";
            this.m_strokeListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.m_strokeListBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_strokeListBox_DragDrop);
            this.m_strokeListBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_strokeListBox_DragEnter);
            this.m_strokeListBox.DragOver += new System.Windows.Forms.DragEventHandler(this.m_strokeListBox_DragOver);
            this.m_strokeListBox.DragLeave += new System.EventHandler(this.m_strokeListBox_DragLeave);
            // 
            // iconsTable
            // 
            this.iconsTable.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iconsTable.ImageStream")));
            this.iconsTable.TransparentColor = System.Drawing.Color.Transparent;
            this.iconsTable.Images.SetKeyName(0, "");
            this.iconsTable.Images.SetKeyName(1, "");
            this.iconsTable.Images.SetKeyName(2, "");
            this.iconsTable.Images.SetKeyName(3, "");
            // 
            // m_menuAddStrokeSet
            // 
            this.m_menuAddStrokeSet.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem2,
            this.menuItem3,
            this.menuItem4,
            this.menuItem5,
            this.menuItem6,
            this.menuItem7});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            resources.ApplyResources(this.menuItem1, "menuItem1");
            this.menuItem1.Click += new System.EventHandler(this.AddStrokeSetMenu_Select);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            resources.ApplyResources(this.menuItem2, "menuItem2");
            this.menuItem2.Click += new System.EventHandler(this.AddStrokeSetMenu_Select);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            resources.ApplyResources(this.menuItem3, "menuItem3");
            this.menuItem3.Click += new System.EventHandler(this.AddStrokeSetMenu_Select);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 3;
            resources.ApplyResources(this.menuItem4, "menuItem4");
            this.menuItem4.Click += new System.EventHandler(this.AddStrokeSetMenu_Select);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 4;
            resources.ApplyResources(this.menuItem5, "menuItem5");
            this.menuItem5.Click += new System.EventHandler(this.AddStrokeSetMenu_Select);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 5;
            resources.ApplyResources(this.menuItem6, "menuItem6");
            this.menuItem6.Click += new System.EventHandler(this.AddStrokeSetMenu_Select);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 6;
            resources.ApplyResources(this.menuItem7, "menuItem7");
            this.menuItem7.Click += new System.EventHandler(this.AddStrokeSetMenu_SelectOther);
            // 
            // StyleDesignPane
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.strokeListPanel);
            this.Name = "StyleDesignPane";
            resources.ApplyResources(this, "$this");
            this.strokeListPanel.ResumeLayout(false);
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.ResumeLayout(false);

    }

    /// <summary>Clean up any resources being used.</summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        try
        {
          DisposeComponents();
        }
        finally
        {
          base.Dispose( true );
        }
      }
      else
      {
        base.Dispose( false );
      }
    }
      
      protected const int kDeleteSetItemXOffset = 3;
      protected const int kLengthItemXOffset = 20;
      protected const int kLengthItemWidth = 40;
      protected const int kEraseStrokeItemXOffset = 62;
      protected const int kImageItemXOffset = 80;
      
      // item display definitions
      protected const int kItemsYMargin = 4;
      protected const int kItemsGroupSeparatorHeight = 7;
      protected const int kItemsDuplicateSeparatorHeight = 3;

      // icons
      protected const int kIconIndexCanDeleteSet = 0;
      protected const int kIconIndexDeleteSet = 1;
      protected const int kIconIndexCanEraseStroke = 2;
      protected const int kIconIndexEraseStroke = 3;

      // drop actions
      protected const int kDropActionNone = -1;
      protected const int kDropActionInsertAtEndOfSet = 0;
      protected const int kDropActionReplaceTarget = 1;
      protected const int kDropActionInsertAboveTarget = 2;
      protected const int kDropActionInsertBelowTarget = 3;
      protected const int kDropActionInsertNewSet = 4;
      protected const int kDropActionAnywhere = 5;

      // auto scrolling constants
      protected const int kAutoScrollAreaheight = 10;
      protected const int kAutoScrollDelay = 150;

      protected int m_focusItemIndex;
      protected int m_topItemIndex;

      protected UIStrokeItem.FocusType m_lastToolTipFocus;

      protected ApplicationController m_appController;

      protected int m_strokeWidth;

      // dragging drawing vars
      protected bool m_dragDropStarted;
      protected uint m_dragDropItemCount;
      protected uint m_dragDropFirstItemWidth;
      protected uint m_dragDropFirstItemHeight;
      protected int m_dragDropTargetIndex;
      protected int m_dropActionId;

      protected System.Windows.Forms.Timer m_scrollTimer;
      private System.Windows.Forms.ToolTip m_toolbarTooltips;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.Label label3;
      protected System.Drawing.Point m_autoScrollMouseLoc;
      private System.Windows.Forms.Panel strokeListPanel;
      private System.Windows.Forms.Panel toolBar;
      private System.Windows.Forms.Button m_butnAddStrokeSet;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.ComboBox m_cbNumStrokesPerSet;
      private System.Windows.Forms.ContextMenu m_menuAddStrokeSet;
      private System.Windows.Forms.MenuItem menuItem1;
      private System.Windows.Forms.MenuItem menuItem2;
      private System.Windows.Forms.MenuItem menuItem3;
      private System.Windows.Forms.MenuItem menuItem4;
      private System.Windows.Forms.MenuItem menuItem5;
      private System.Windows.Forms.MenuItem menuItem6;
      private System.Windows.Forms.MenuItem menuItem7;
      private System.Windows.Forms.TextBox m_textStrokeSetList;
      private System.Windows.Forms.Panel m_dropHighlightTop;
      private System.Windows.Forms.Panel m_dropHighlightRight;
      private System.Windows.Forms.Panel m_dropHighlightLeft;
      private System.Windows.Forms.Panel m_dropHighlightBottom;
      private System.Windows.Forms.ListBox m_strokeListBox;
      private System.Windows.Forms.ImageList iconsTable;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.ToolTip m_iconTooltips;
      private System.Windows.Forms.Label label4;
      private System.Windows.Forms.ComboBox m_cbStrokeWidth;
  }
}
