/*
 * Plain class holding a collection id and the player's album records.
 */
using System.Collections.Generic;

namespace DataStruct{
	public class DataPlayerCollection
	{
		public string playerCollectionId;
		public List<DataPlayerAlbumPlay> playerAlbumPlayList = new List<DataPlayerAlbumPlay> ();
	}
}
