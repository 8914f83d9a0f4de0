// Stand-in for the program's native core, which cannot be had here (see README): the surface
// that the UI calls, and the records it hands over.
using System.Drawing;

namespace style_maker
{
    public enum AddStrokeActionId
    {
        eUIDefaultAddStrokeToDocument,
        eUIAddToSpecificSet,
        eUIReplaceExistingStroke,
        eUIAddBeforeExistingStroke,
        eUIAddAfterExistingStroke,
        eUIFindBestUse
    }

    public struct CollectionImage
    {
        public int collectionId;
        public string imgName;
    }

    public struct AddStrokeRecord
    {
        public Bitmap bitmap;
        public int targetSetStrokeLength;
        public int targetStrokeId;
        public CollectionImage img;
    }

    public interface IStyleMakerApp
    {
        string GetDocumentFilename();
        bool GetDocumentIsDirtyState();
        void DisassociateCollectionFromDocument(int collectionId);
        void NewDocumentFromCollection(int collectionId);
        void AddEntireCollectionToDocument(int collectionId);
        object GetBindingDataSource();
        unsafe void* GetAppCursor(uint cursorId);
        void RemoveImageCollection(int collectionId);
        unsafe void GetImageInfo(int collectionId, string imageName, ref uint height, ref uint width, byte* pixels);
        string[] GetCollectionImageNames(int collectionId);
        bool GetPreference(string name, bool defaultValue);
        void SetPreference(string name, bool value);
        void ChangeNumberOfStrokesPerSet(uint strokesPerSet);
        uint GetNumberOfStrokesPerSet();
        bool CanDeleteSet(int length);
        void EraseStroke(int length, int id);
        void DeleteSet(int length);
        void AddStrokeSetToDocument(int length);
        void AddStroke(ref AddStrokeRecord record, AddStrokeActionId action);
        void SaveDocument(string filename);
        string GetStyleName();
        bool DocumentHasBlankStrokes();
        void GenerateTemplate(string filename, uint strokeWidth, uint strokesPerGroup, uint[] groupLengths);
    }
}
