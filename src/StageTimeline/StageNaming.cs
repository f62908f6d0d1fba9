namespace StageTimeline
{
    public enum FocusCharacterPart { Head, Body };

    /// <summary>
    /// A camera target: the body part of the character at a stand index.
    /// </summary>
    [System.Serializable]
    public class CharacterTrack
    {
        public int standIndex;
        public FocusCharacterPart focusPart;
    }

    public static class StageNaming
    {
        /// <summary>
        /// Key for the main camera; lookups must match this string exactly.
        /// </summary>
        public const string CAMERA_KEY = "main_camera";
    }   
}
