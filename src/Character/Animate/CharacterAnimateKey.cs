/*
 * Holds string keys for mouth index and mouth speed, and the mouth states a character can play.
 */
using UnityEngine;

namespace Character.Animate
{
    public static class CharacterAnimateKey
    {
        public const string MOUTH = "mouth_index";
        public const string MOUTH_SPEED = "mouth_speed";
    }
    public enum MouthAnimateKey
    {
        No_Talk,Talk,Smile,SmileTalk,
    }
}
