/*
 * Gives boolean true and false the compile-time names YES and NO.
 */
namespace MagicArrows.YT.YTClasses.Defines
{
    public class androidDefine
    {
        public const bool YES = true;
        public const bool NO = false;
    }
}
