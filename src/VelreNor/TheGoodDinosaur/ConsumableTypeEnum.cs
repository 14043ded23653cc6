/*
 * Kinds of consumable; ConsumableManager appends a member's name to its prefs key.
 */
namespace VelreNor.TheGoodDinosaur
{
    public enum ConsumableTypeEnum
    {
        BERRY
    }
}
