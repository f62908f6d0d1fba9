/*
 * Contract for giving a character shadows: create them in a mode with lift distance and size,
 * toggle them, remove them, and query presence.
 */
using ObjectPools;

namespace Character
{
    public enum CharacterShadowMode
    {
        Foot,
    }
    public interface ICharacterShadow
    {
        bool HasShadow { get; }
        void CreateShadow(BasePoolPrefab prefab, CharacterShadowMode mode, float liftDistance = 5f, float shadowSize = 1f);

        void SetActiveShadow(bool isActive);

        void RemoveShadow();
    }
}
