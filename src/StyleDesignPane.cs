/*
 * Handles the design pane's tooltips, stroke-width changes and drag-and-drop onto the stroke list,
 * and rebuilds the text list of set lengths. SetupDragDropData accepts dragged collection items or
 * image files and records their count and the first one's size. UpdateManyItemDropTarget chooses
 * the drop action and target row. The drop methods pass the data to AddDroppedStrokes, which hands
 * one record per image to the app interface.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace StyleBuilderUI
{
  public partial class StyleDesignPane
  {
    protected void UpdateToolTip(int index, Point mouseLoc)
    {
      UIStrokeItem.FocusType focus = GetFocusAreaFromMouseLoc(index, mouseLoc);
      // The tooltip is set only when the mouse enters a different area, so moving within one icon
      // does not reset it. Any area other than the two icons gets null, which clears the tooltip.
      if (focus != m_lastToolTipFocus)
      {
        string text = null;
        if (focus == UIStrokeItem.FocusType.eFocusOnDeleteSet)
        {
          text = MLocalizer.TheLocalizer.LocalizedString("ToolTipDeleteStrokeSet", "Delete this stroke set");
        }
        else if (focus == UIStrokeItem.FocusType.eFocusOnEraseStroke)
        {
          text = MLocalizer.TheLocalizer.LocalizedString("ToolTipEraseStroke", "Erase this stroke");
        }

        m_iconTooltips.SetToolTip(m_strokeListBox, text);
        m_lastToolTipFocus = focus;
      }
    }

    protected void StrokeWidth_SelectionChanged(object sender, EventArgs e)
    {
      if (m_cbStrokeWidth.Text == m_strokeWidth.ToString())
      {
        return;
      }

      // The Text binding is pushed by hand. WriteValue runs once the question is answered, and
      // ReadValue puts the bound value back into the box when the user cancels.
      Binding binding = m_cbStrokeWidth.DataBindings["Text"];

      if (AppInterface.GetPreference("AskHowToAdjustStrokeWidth", true))
      {
        // Only real strokes are counted, skipping separators and blank strokes. When none are
        // left, the width changes without asking.
        int numStrokes = 0;
        foreach (UIStrokeItem item in m_strokeListBox.Items)
        {
          if (!item.IsSeparator && !item.IsBlankStroke)
          {
            ++numStrokes;
          }
        }

        if (numStrokes > 0)
        {
          using (DlgStrokeResizeWarning dlog = new DlgStrokeResizeWarning())
          {
            dlog.Setup(AppInterface, true, false, numStrokes);

            if (dlog.ShowDialog() != DialogResult.OK)
            {
              binding.ReadValue();
              return;
            }
            // ReadOut runs only on OK and before WriteValue, so the user's choice is already in
            // the app interface when the new width arrives.
            dlog.ReadOut(AppInterface);
          }
        }
      }

      binding.WriteValue();
    }

    protected unsafe bool SetupDragDropData(IDataObject data)
    {
      if (data.GetDataPresent(typeof(DragDropImageItem)))
      {
        DragDropImageItem dropItem = (DragDropImageItem)data.GetData(typeof(DragDropImageItem));
        uint height = 0;
        uint width = 0;
        AppInterface.GetImageInfo(dropItem.GetCollectionId(0), dropItem[0], ref height, ref width, null);

        m_dragDropItemCount = (uint)dropItem.NumItems;
        m_dragDropFirstItemWidth = width;
        m_dragDropFirstItemHeight = height;
        return true;
      }

      if (data.GetDataPresent(DataFormats.FileDrop))
      {
        string[] files = (string[])data.GetData(DataFormats.FileDrop);
        // new Bitmap throws ArgumentException for a file it cannot read as an image, and that
        // turns the whole drag down. Only the first file's size is kept.
        try
        {
          // every file must load as an image
          for (int i = 0; i < files.Length; ++i)
          {
            using (Bitmap bmp = new Bitmap(files[i]))
            {
              if (i == 0)
              {
                m_dragDropFirstItemWidth = (uint)bmp.Width;
                m_dragDropFirstItemHeight = (uint)bmp.Height;
              }
            }
          }
        }
        catch (ArgumentException)
        {
          return false;
        }

        m_dragDropItemCount = (uint)files.Length;
        return true;
      }

      return false;
    }

    protected void UpdateManyItemDropTarget(DragEventArgs e, ref int actionId, ref int index)
    {
      Point clientPos = m_strokeListBox.PointToClient(new Point(e.X, e.Y));
      int itemIndex = m_strokeListBox.IndexFromPoint(clientPos);

      int targetAction = kDropActionAnywhere;
      int targetIndex = -1;

      // A set is aimed at only when the point is on a row that is not a separator and not below
      // the bottom of the last row. Anywhere else, the action stays kDropActionAnywhere with index
      // -1.
      if (itemIndex != -1 && !ItemAt(itemIndex).IsSeparator &&
        !(itemIndex == m_strokeListBox.Items.Count - 1 && clientPos.Y > m_strokeListBox.GetItemRectangle(itemIndex).Bottom))
      {
        // At 10 or more strokes per set, the action becomes kDropActionNone. Otherwise the target
        // row is the last stroke of the leading run, or the set's first stroke when that search
        // gives -1.
        if (AppInterface.GetNumberOfStrokesPerSet() < 10)
        {
          // the strokes go to the set's first blank, after its leading run of strokes
          int first = FindFirstStrokeInSetFromLength(ItemAt(itemIndex).Length);
          int last = FindLastNonDuplicateStrokeInSetFromIndex(first);

          targetAction = kDropActionInsertAtEndOfSet;
          targetIndex = last != -1 ? last : first;
        }
        else
        {
          targetAction = kDropActionNone;
        }
      }

      // The caller keeps actionId and index between calls through the ref parameters. The old and
      // new target rows are redrawn only when either of them changes.
      if (targetIndex != index || targetAction != actionId)
      {
        RefreshItem(index);
        index = targetIndex;
        actionId = targetAction;
        RefreshItem(index);
      }

      ShowDropAnywhereHighlight(actionId == kDropActionAnywhere);
    }

    protected void DropDataAnywhere(IDataObject data)
    {
      AddDroppedStrokes(data, -1, kDropActionAnywhere);
    }

    protected void DropDataOntoTarget(IDataObject data, int targetIndex, int actionId)
    {
      AddDroppedStrokes(data, targetIndex, actionId);
    }

    protected void AddDroppedStrokes(IDataObject data, int targetIndex, int actionId)
    {
      // every added stroke refills the list, so the records are made before the first is added
      List<style_maker.AddStrokeRecord> records = new List<style_maker.AddStrokeRecord>();
      style_maker.AddStrokeRecord record = new style_maker.AddStrokeRecord();

      if (data.GetDataPresent(typeof(DragDropImageItem)))
      {
        DragDropImageItem dropItem = (DragDropImageItem)data.GetData(typeof(DragDropImageItem));
        for (int i = 0; i < dropItem.NumItems; ++i)
        {
          InitAddStrokeRecord(ref record, null, dropItem, i, targetIndex);
          records.Add(record);
        }
      }
      else
      {
        foreach (string file in (string[])data.GetData(DataFormats.FileDrop))
        {
          InitAddStrokeRecord(ref record, new Bitmap(file), null, 0, targetIndex);
          records.Add(record);
        }
      }

      // Every record is added with the same action, one call each, in drop order.
      style_maker.AddStrokeActionId action = DropActionToAddStrokeAction(actionId);
      for (int i = 0; i < records.Count; ++i)
      {
        record = records[i];
        AppInterface.AddStroke(ref record, action);
      }
    }

    protected void UpdateStrokeSetList()
    {
      List<string> lengths = new List<string>();
      foreach (UIStrokeItem item in m_strokeListBox.Items)
      {
        // the first stroke of each set shows its length
        if (item.ShowLength)
        {
          lengths.Add(item.Length.ToString());
        }
      }

      // For example, sets of lengths 32, 64 and 128 show as "32, 64, 128". With no sets, the box
      // is empty.
      m_textStrokeSetList.Text = string.Join(", ", lengths);
    }
  }
}
