// Stand-in for the program's native core, which cannot be had here (see README). It keeps the
// stroke collections (one per folder of PNG images), one style document in memory, the style's
// settings for data binding and the preferences, and does the work plainly with System.Drawing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace style_maker
{
    public class Stroke
    {
        public int Length;
        public int Id;
        public Bitmap Image;
        public bool Blank;
        public int CollectionId;    // collection the image came from, 0 when none
    }

    public class StyleMakerApp : IStyleMakerApp
    {
        public const int kDefaultStrokeWidth = 16;

        private readonly Dictionary<int, string> collection_folders_ = new Dictionary<int, string>();
        private readonly Dictionary<string, Bitmap> image_cache_ = new Dictionary<string, Bitmap>();
        private readonly Dictionary<string, bool> preferences_ = new Dictionary<string, bool>();
        private readonly List<Stroke> strokes_ = new List<Stroke>();
        private readonly StyleSettings settings_;
        private int stroke_width_ = kDefaultStrokeWidth;
        private uint strokes_per_set_ = 3;
        private int next_stroke_id_ = 1;
        private string filename_ = "";
        private bool dirty_;

        /// <summary>Raised after every change of the document.</summary>
        public event EventHandler DocumentChanged;

        public StyleMakerApp(string[] collectionFolders)
        {
            settings_ = new StyleSettings(this);
            int id = 1;
            foreach (string folder in collectionFolders)
            {
                collection_folders_.Add(id++, Path.GetFullPath(folder));
            }
        }

        // ---- for the start

        public IList<KeyValuePair<int, string>> Collections
        {
            get
            {
                return collection_folders_.Select(c => new KeyValuePair<int, string>(
                    c.Key, Path.GetFileName(c.Value.TrimEnd(Path.DirectorySeparatorChar)))).ToList();
            }
        }

        /// <summary>The strokes, set by set from the shortest length, each set in its order.</summary>
        public IList<Stroke> Strokes
        {
            get { return strokes_.OrderBy(s => s.Length).ToList(); }
        }

        public int StrokeWidth
        {
            get { return stroke_width_; }
        }

        // ---- document

        public string GetDocumentFilename()
        {
            return filename_;
        }

        public bool GetDocumentIsDirtyState()
        {
            return dirty_;
        }

        public void DisassociateCollectionFromDocument(int collectionId)
        {
            // The strokes keep their own copies of the images; only the link goes.
            foreach (Stroke s in strokes_.Where(s => s.CollectionId == collectionId))
            {
                s.CollectionId = 0;
            }
        }

        public void NewDocumentFromCollection(int collectionId)
        {
            strokes_.Clear();
            filename_ = "";
            stroke_width_ = kDefaultStrokeWidth;
            strokes_per_set_ = 3;
            settings_.Reset();
            AddEntireCollectionToDocument(collectionId);
        }

        public void AddEntireCollectionToDocument(int collectionId)
        {
            foreach (string name in GetCollectionImageNames(collectionId))
            {
                AddStrokeToBestSet(LoadImage(collectionId, name), collectionId);
            }
            Changed();
        }

        public object GetBindingDataSource()
        {
            return settings_;
        }

        public unsafe void* GetAppCursor(uint cursorId)
        {
            // There is no native cursor here; the caller keeps its current one.
            return null;
        }

        public void SaveDocument(string filename)
        {
            using (StreamWriter w = new StreamWriter(filename))
            {
                foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(settings_))
                {
                    w.WriteLine("{0}={1}", p.Name, p.Converter.ConvertToInvariantString(p.GetValue(settings_)));
                }
                w.WriteLine("StrokesPerSet={0}", strokes_per_set_);
                foreach (Stroke s in Strokes)
                {
                    using (MemoryStream png = new MemoryStream())
                    {
                        s.Image.Save(png, ImageFormat.Png);
                        w.WriteLine("{0},{1},{2},{3}", s.Length, s.Id, s.Blank, Convert.ToBase64String(png.ToArray()));
                    }
                }
            }
            filename_ = filename;
            dirty_ = false;
        }

        public string GetStyleName()
        {
            return settings_.StyleName;
        }

        public bool DocumentHasBlankStrokes()
        {
            return strokes_.Any(s => s.Blank);
        }

        // ---- collections

        public void RemoveImageCollection(int collectionId)
        {
            collection_folders_.Remove(collectionId);
        }

        public string[] GetCollectionImageNames(int collectionId)
        {
            return Directory.GetFiles(collection_folders_[collectionId], "*.png")
                .Select(Path.GetFileNameWithoutExtension).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        public unsafe void GetImageInfo(int collectionId, string imageName, ref uint height, ref uint width, byte* pixels)
        {
            Bitmap image = LoadImage(collectionId, imageName);
            width = (uint)image.Width;
            height = (uint)image.Height;
            if (pixels != null)
            {
                Rectangle all = new Rectangle(0, 0, image.Width, image.Height);
                BitmapData data = image.LockBits(all, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                for (int y = 0; y < image.Height; y++)
                {
                    Buffer.MemoryCopy((byte*)data.Scan0 + y * data.Stride, pixels + y * image.Width * 4,
                        image.Width * 4, image.Width * 4);
                }
                image.UnlockBits(data);
            }
        }

        // ---- preferences

        public bool GetPreference(string name, bool defaultValue)
        {
            bool value;
            return preferences_.TryGetValue(name, out value) ? value : defaultValue;
        }

        public void SetPreference(string name, bool value)
        {
            preferences_[name] = value;
        }

        // ---- stroke sets

        public void ChangeNumberOfStrokesPerSet(uint strokesPerSet)
        {
            ResizeSets(strokesPerSet);
            Changed();
        }

        private void ResizeSets(uint strokesPerSet)
        {
            strokes_per_set_ = strokesPerSet;
            foreach (int length in SetLengths())
            {
                List<Stroke> set = SetOf(length);
                for (int i = set.Count; i < strokesPerSet; i++)
                {
                    strokes_.Add(NewBlank(length));
                }
                for (int i = set.Count - 1; i >= strokesPerSet; i--)
                {
                    strokes_.Remove(set[i]);
                }
            }
        }

        public uint GetNumberOfStrokesPerSet()
        {
            return strokes_per_set_;
        }

        public bool CanDeleteSet(int length)
        {
            return strokes_.Any(s => s.Length == length);
        }

        public void EraseStroke(int length, int id)
        {
            Stroke s = strokes_.First(x => x.Length == length && x.Id == id);
            s.Image = BlankImage(length);
            s.Blank = true;
            s.CollectionId = 0;
            Changed();
        }

        public void DeleteSet(int length)
        {
            strokes_.RemoveAll(s => s.Length == length);
            Changed();
        }

        public void AddStrokeSetToDocument(int length)
        {
            AddBlankSet(length);
            Changed();
        }

        private void AddBlankSet(int length)
        {
            if (!CanDeleteSet(length))
            {
                for (int i = 0; i < strokes_per_set_; i++)
                {
                    strokes_.Add(NewBlank(length));
                }
            }
        }

        public void AddStroke(ref AddStrokeRecord record, AddStrokeActionId action)
        {
            Bitmap image = record.bitmap ?? LoadImage(record.img.collectionId, record.img.imgName);
            int collectionId = record.bitmap == null ? record.img.collectionId : 0;
            int length = record.targetSetStrokeLength, id = record.targetStrokeId;
            Stroke target = strokes_.FirstOrDefault(s => s.Length == length && s.Id == id);

            switch (action)
            {
                case AddStrokeActionId.eUIReplaceExistingStroke:
                    target.Image = Fit(image, length, stroke_width_, true);
                    target.Blank = false;
                    target.CollectionId = collectionId;
                    break;
                case AddStrokeActionId.eUIAddBeforeExistingStroke:
                case AddStrokeActionId.eUIAddAfterExistingStroke:
                    int at = strokes_.IndexOf(target) + (action == AddStrokeActionId.eUIAddAfterExistingStroke ? 1 : 0);
                    strokes_.Insert(at, NewStroke(image, length, collectionId));
                    MakeRoom(length);
                    break;
                case AddStrokeActionId.eUIAddToSpecificSet:
                    AddStrokeToSet(image, length, collectionId);
                    break;
                default:
                    AddStrokeToBestSet(image, collectionId);
                    break;
            }
            Changed();
        }

        // ---- template

        public void GenerateTemplate(string filename, uint strokeWidth, uint strokesPerGroup, uint[] groupLengths)
        {
            const int margin = 10;
            int width = (int)groupLengths.Max() + 2 * margin;
            int height = margin + groupLengths.Length * (int)strokesPerGroup * ((int)strokeWidth + margin);
            using (Bitmap template = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(template))
            {
                g.Clear(Color.White);
                int y = margin;
                foreach (uint length in groupLengths)
                {
                    for (int i = 0; i < strokesPerGroup; i++)
                    {
                        g.DrawRectangle(Pens.Black, margin, y, length - 1, strokeWidth - 1);
                        y += (int)strokeWidth + margin;
                    }
                }
                template.Save(filename, ImageFormat.Png);
            }
        }

        // ---- settings, called by StyleSettings

        internal void SettingChanged()
        {
            Changed();
        }

        internal void SetStrokeWidth(int width)
        {
            if (width == stroke_width_)
            {
                return;
            }
            stroke_width_ = width;
            bool scale = GetPreference("ScaleToAdjustStrokeWidth", true);
            foreach (Stroke s in strokes_)
            {
                s.Image = s.Blank ? BlankImage(s.Length) : Fit(s.Image, s.Length, width, scale);
            }
            Changed();
        }

        // ---- helpers

        private void Changed()
        {
            dirty_ = true;
            DocumentChanged?.Invoke(this, EventArgs.Empty);
        }

        private List<int> SetLengths()
        {
            return strokes_.Select(s => s.Length).Distinct().OrderBy(l => l).ToList();
        }

        private List<Stroke> SetOf(int length)
        {
            return strokes_.Where(s => s.Length == length).ToList();
        }

        private void AddStrokeToBestSet(Bitmap image, int collectionId)
        {
            AddBlankSet(image.Width);
            AddStrokeToSet(image, image.Width, collectionId);
        }

        // Fills the set's first blank, else adds the stroke at the set's end.
        private void AddStrokeToSet(Bitmap image, int length, int collectionId)
        {
            Stroke blank = strokes_.FirstOrDefault(s => s.Length == length && s.Blank);
            if (blank != null)
            {
                blank.Image = Fit(image, length, stroke_width_, true);
                blank.Blank = false;
                blank.CollectionId = collectionId;
            }
            else
            {
                strokes_.Add(NewStroke(image, length, collectionId));
                MakeRoom(length);
            }
        }

        // After a stroke went into a set: drops the set's last blank, or else every other set
        // grows by one so that all sets keep the same number of strokes.
        private void MakeRoom(int length)
        {
            Stroke blank = strokes_.LastOrDefault(s => s.Length == length && s.Blank);
            if (blank != null && SetOf(length).Count > strokes_per_set_)
            {
                strokes_.Remove(blank);
            }
            else if (SetOf(length).Count > strokes_per_set_)
            {
                ResizeSets(strokes_per_set_ + 1);
            }
        }

        private Stroke NewStroke(Bitmap image, int length, int collectionId)
        {
            return new Stroke
            {
                Length = length,
                Id = next_stroke_id_++,
                Image = Fit(image, length, stroke_width_, true),
                CollectionId = collectionId
            };
        }

        private Stroke NewBlank(int length)
        {
            return new Stroke { Length = length, Id = next_stroke_id_++, Image = BlankImage(length), Blank = true };
        }

        private Bitmap BlankImage(int length)
        {
            Bitmap blank = new Bitmap(length, stroke_width_);
            using (Graphics g = Graphics.FromImage(blank))
            {
                g.Clear(Color.White);
            }
            return blank;
        }

        // Scales the image to length x width, or keeps its scale and crops or pads its height,
        // centred, on white.
        private static Bitmap Fit(Bitmap image, int length, int width, bool scale)
        {
            Bitmap fitted = new Bitmap(length, width);
            using (Graphics g = Graphics.FromImage(fitted))
            {
                g.Clear(Color.White);
                if (scale)
                {
                    g.DrawImage(image, new Rectangle(0, 0, length, width));
                }
                else
                {
                    g.DrawImage(image, new Rectangle(0, (width - image.Height) / 2, length, image.Height));
                }
            }
            return fitted;
        }

        private Bitmap LoadImage(int collectionId, string imageName)
        {
            string path = Path.Combine(collection_folders_[collectionId], imageName + ".png");
            Bitmap image;
            if (!image_cache_.TryGetValue(path, out image))
            {
                using (Bitmap file = new Bitmap(path))
                {
                    image = new Bitmap(file);
                }
                image_cache_.Add(path, image);
            }
            return image;
        }
    }
}
