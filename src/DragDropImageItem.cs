/*
 * Stores an ordered list of collection id and image name pairs. The list is only created on the
 * first AddItem, so NumItems reports 0 until then, and both accessors return a default for a bad
 * index instead of throwing.
 */
using System;
using System.Collections;

namespace StyleBuilderUI
{
	public class DragDropImageItem
	{
		protected class ImageData
		{
			public int collectionId;
			public string imageName;

			public ImageData( int collId, string imgName)
			{
				collectionId = collId;
				// String.Copy throws ArgumentNullException when imgName is null.
				imageName = String.Copy( imgName);
			}
		}

		protected ArrayList m_items;

		public DragDropImageItem()
		{
			m_items = null;
		}
		
		public void AddItem( int collectionId, string imgName)
		{
			if( m_items == null)
			{
				m_items = new ArrayList();
			}
			m_items.Add( new ImageData( collectionId, imgName));
		}
		//---------------------------------------------
		//
		// get NumItems
		//
		//---------------------------------------------
		public int NumItems
		{
			get
			{
				return m_items == null ? 0 : m_items.Count;
			}
		}

		public int GetCollectionId( int iItem)
		{
			// An out-of-range index yields 0, which looks the same as a stored id of 0.
			if( iItem < 0 || iItem >= NumItems)
				return 0;

			return ((ImageData) m_items[iItem]).collectionId;
		}
		//---------------------------------------------
		//
		// get String[]
		//
		//---------------------------------------------
		[System.Runtime.CompilerServices.IndexerName("ImageName")]
		public string this[ int iItem]
		{
			get
			{
				// An out-of-range index yields null rather than throwing.
				if( iItem < 0 || iItem >= NumItems)
					return null;

				return ((ImageData) m_items[iItem]).imageName;
			}
		}
	}
}
