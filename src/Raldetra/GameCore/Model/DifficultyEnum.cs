namespace Raldetra.GameCore.Model
{
    // The enemies' difficulty preset of the levels (CustomGameConfig.LevelDifficulty).
    public enum DifficultyEnum
    {
        Default,
        Easy,
        Medium,
        Hard
    }
}
