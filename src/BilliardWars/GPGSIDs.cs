/*
 * Holds one string constant identifying an achievement.
 */
namespace BilliardWars
{
    public static class GPGSIDs
    {
        public const string achievement_and_another_one_falls = "YOUR_ACHIEVEMENT_ID";
    }
}
