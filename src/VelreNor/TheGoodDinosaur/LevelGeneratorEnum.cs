/*
 * Kinds of run; OutOfGameShop sets ENDLESS before leaving to play.
 */
namespace VelreNor.TheGoodDinosaur
{
    public enum LevelGeneratorEnum
    {
        STORY,
        ENDLESS,
        BONANZA
    }
}
