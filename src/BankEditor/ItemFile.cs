/*
 * Represents one pattern file in a list. Init stores the name and PatternNote, shows the name, and
 * counts tap, flick, hold and dual notes plus the last beat index, which the getters expose. A
 * click passes this instance to actionClck.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace BankEditor
{
	[System.Serializable]
	public class ItemFile :MonoBehaviour
	{
		public Text txtName;
		public Action<ItemFile> actionClck;

		public string strName;
		public PatternNote patternNote;

		int noteTap;
		int noteHold;
		int noteDual;

		int noteSwiftLeft;
		int noteSwiftRight;

		int lastIndex;


		public int GetNoteTap
		{
			get
			{
				return noteTap;
			}
		}
		public int GetNoteHold
		{
			get
			{
				return noteHold;
			}
		}
		public int GetNoteDual
		{
			get
			{
				return noteDual;
			}
		}

		public int GetNoteSwiftLeft
		{
			get
			{
				return noteSwiftLeft;
			}
		}
		public int GetNoteSwiftRight
		{
			get
			{
				return noteSwiftRight;
			}
		}

		public int GetLastIndex
		{
			get
			{
				return lastIndex;
			}
		}

		/// <summary>
		/// Returns the position in listBeatNotes of the first beat whose indexBeat equals
		/// _indexBeat, or -1 when no beat matches.
		/// </summary>
		public int GetIndexNote(int _indexBeat)
		{
			int indexReturn = -1;

			for (int i = 0; i < patternNote.listBeatNotes.Count; i++)
			{
				if (patternNote.listBeatNotes[i].indexBeat == _indexBeat)
				{
					indexReturn = i;
					break;
				}
			}
			return indexReturn;
		}



		public void Init(string _name, PatternNote _patternNote)
		{
			strName = _name;
			txtName.text = strName;

			patternNote = _patternNote;
			noteTap = 0;
			noteHold = 0;
			noteDual = 0;

			noteSwiftLeft = 0;
			noteSwiftRight = 0;
			// Each beat needs at least one note, since its first note decides whether the beat
			// adds one to noteDual.
			for (int beat = 0; beat < patternNote.listBeatNotes.Count; beat++)
			{
				if(patternNote.listBeatNotes[beat].listDataNote[0].isDual)
				{
					noteDual++;
				}

				for (int note = 0; note < patternNote.listBeatNotes[beat].listDataNote.Count;note++)
				{
					if (patternNote.listBeatNotes[beat].listDataNote[note].typeNote == PatternNote.DataNote.ETypeNote.tap)
					{
						noteTap++;
					}
					else if (patternNote.listBeatNotes[beat].listDataNote[note].typeNote == PatternNote.DataNote.ETypeNote.flickLeft)
					{
						noteSwiftLeft++;
					}
					else if (patternNote.listBeatNotes[beat].listDataNote[note].typeNote == PatternNote.DataNote.ETypeNote.flickRight)
					{
						noteSwiftRight++;
					}

					else if (patternNote.listBeatNotes[beat].listDataNote[note].typeNote != PatternNote.DataNote.ETypeNote.none)
					{
						noteHold++;
					}
				}
			}
			// lastIndex is the indexBeat of the final list entry, so listBeatNotes needs at least
			// one beat.
			lastIndex = patternNote.listBeatNotes[patternNote.listBeatNotes.Count - 1].indexBeat;
		}

		public void HandleClick()
		{
			if (actionClck != null)
			{
				actionClck(this);
			}
		}
	}
}
