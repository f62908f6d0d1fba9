namespace StageTimeline
{
    public enum FocusCharacterPart { Head, Body };

    public static class StageNaming
    {
        /// <summary>
        /// Key for the main camera; lookups must match this string exactly.
        /// </summary>
        public const string CAMERA_KEY = "main_camera";
    }   
}
