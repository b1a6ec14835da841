namespace Bravodex.Classes
{
    /// <summary>
    /// Skill names in rising order; GlobalItems.CalcSkillLevel picks one from the skill score.
    /// </summary>
    public enum SkillEnum
    {
        Novice,
        Apprentice,
        Journeyman,
        Expert,
        Master
    }
}
