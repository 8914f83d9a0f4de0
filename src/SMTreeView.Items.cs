/*
 * Fills and draws the rows of the tree view's list. AddCollection appends a collection's header
 * row, and PopulateCollection inserts that collection's image rows under it. DrawStrokeItem
 * owner-draws each image row, using pixels that the app interface copies into a bitmap. Every row
 * carries its collection id, and an image row's text is the image name, which is how drawing finds
 * the picture again.
 */
namespace StyleBuilderUI
{
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    public partial class SMTreeView
    {
        /// <summary>
        /// Appends the header row of a collection and returns its index.
        /// </summary>
        protected int AddCollection(string name, int id)
        {
            SMListItem item = new SMListItem();
            item.Text = name;
            item.CollectionId = id;
            item.SetTags(kItemTagHeader);

            return m_listView.Items.Add(item).Index;
        }

        /// <summary>
        /// Inserts one row per image of the collection right after its header.
        /// </summary>
        protected void PopulateCollection(SMListItem headerItem)
        {
            int index = headerItem.Index;

            m_listView.BeginUpdate();
            foreach (string name in AppInterface.GetCollectionImageNames(headerItem.CollectionId))
            {
                SMListItem item = new SMListItem();
                item.Text = name;
                item.CollectionId = headerItem.CollectionId;
                // The pre-increment keeps the images in the order they are returned. For example,
                // a header at 2 gets its images at 3, 4 and 5, and the rows below shift down.
                m_listView.Items.Insert(++index, item);
            }
            m_listView.EndUpdate();
        }

        protected string GetStrokeItemLabel(SMListItem item, int width, int height)
        {
            return string.Format("{0} x {1}", width, height);
        }

        /// <summary>
        /// Draws the image and its label in the rectangle that GetItemStrokeRectangle computes,
        /// highlighted when the row is selected.
        /// </summary>
        protected unsafe void DrawStrokeItem(SMListItem item, DrawListViewSubItemEventArgs e)
        {
            Rectangle strokeRc = GetItemStrokeRectangle(item);
            if (item.Selected)
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, strokeRc);
            }

            uint width = 0;
            uint height = 0;
            // This first call passes no buffer and is used only for the size, which the bitmap
            // below needs before any pixels can be copied.
            AppInterface.GetImageInfo(item.CollectionId, item.Text, ref height, ref width, null);

            using (Bitmap image = new Bitmap((int)width, (int)height, PixelFormat.Format32bppArgb))
            {
                Rectangle imageRc = new Rectangle(0, 0, (int)width, (int)height);
                BitmapData pixels = image.LockBits(imageRc, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                AppInterface.GetImageInfo(item.CollectionId, item.Text, ref height, ref width, (byte*)pixels.Scan0);
                image.UnlockBits(pixels);

                // Centres the image vertically in the row. For example, a 40-high rectangle and a
                // 16-high image give a top offset of 12.
                e.Graphics.DrawImage(image, strokeRc.Left, strokeRc.Top + (strokeRc.Height - (int)height) / 2, width, height);
            }

            string label = GetStrokeItemLabel(item, (int)width, (int)height);
            Font font = GetLabelFont();
            SizeF labelSize = e.Graphics.MeasureString(label, font);
            Brush brush = item.Selected ? SystemBrushes.HighlightText : Brushes.Black;
            // The label starts 2 pixels right of the image and is centred vertically using its
            // measured height.
            e.Graphics.DrawString(label, font, brush, strokeRc.Left + width + 2, strokeRc.Top + (strokeRc.Height - labelSize.Height) / 2);
        }
    }
}
