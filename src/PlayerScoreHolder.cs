using System.Collections.Generic;
using Raldetra.Storage;

// The player's saved score record that the UA events report: best scores per level, the highest level,
// the play time (seconds), the average scores per ten levels, and how often the player came back the
// day after.
public class PlayerScoreHolder : IPersistence
{
    public class PlayerScore
    {
        public int DayOneRetentionCount;
        public List<int> LevelBestScores = new List<int>();
        public int MaxLevel;
        public float TotalPlaytime;
        public float PlayerLevels1_10Average;
        public float PlayerLevels11_20Average;
        public float PlayerLevels21_30Average;
        public float PlayerLevels31_40Average;
        public float PlayerLevels41_50Average;
        public float PlayerLevels51_60Average;
        public float PlayerLevels61_70Average;
        public float PlayerLevels71_80Average;
        public float PlayerLevels81_90Average;
        public float PlayerLevels91_100Average;
    }

    public PlayerScore Score { get; private set; } = new PlayerScore();

    public object Persistence
    {
        get => Score;
        set => Score = (PlayerScore)value;
    }

    public bool JustCreate { get; set; }
}
