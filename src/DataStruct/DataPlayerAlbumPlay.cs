/*
 * Serializable per-player album state: an unlock flag and the player's songs, kept both as ids and
 * as objects.
 */
using System;
using System.Collections.Generic;

namespace DataStruct{
	[Serializable]
	public class DataPlayerAlbumPlay
	{
		public string idPlayerAlbumPlay;
		public string idPlayer;
        public string idAlbumPlay;
        public bool isUnlock = false;
		public List<string> listIdPlayerSongPlay = new List<string>();
		public List<DataPlayerSongPlay> listPlayerSongPlay = new List<DataPlayerSongPlay>();

		/// <summary>
		/// The constructor creates both lists again, matching the field initializers.
		/// </summary>
		public DataPlayerAlbumPlay(){
			listIdPlayerSongPlay = new List<string>();
			listPlayerSongPlay = new List<DataPlayerSongPlay>();
		}

		public int GetStarAlbum{
			get{
				// Sums star over every level of every song. Songs A (2 and 3 stars) and B (1 star)
				// give 6, and empty lists give 0.
				int _star = 0;
				for (int i = 0; i < listPlayerSongPlay.Count; i++) {
					for (int j = 0; j < listPlayerSongPlay[i].listPlayerSongLevel.Count; j++) {
						_star += listPlayerSongPlay [i].listPlayerSongLevel [j].star;
					}
				}
				return _star;
			}
		}
	}
}
