/*
 * Asset wrapping a single PatternNote, created from the DataGame menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PatternNote", menuName = "DataGame/PatternNote", order = 0)]
public class PatternNoteScriptable : ScriptableObject
{
    public PatternNote patternNote;
}
