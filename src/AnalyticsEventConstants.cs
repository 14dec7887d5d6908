// The names of the UA and retention events and of their parameters.
public static class AnalyticsEventConstants
{
    /// <summary>
    /// Retention event names for the first to fourth returns; the Param constants below continue
    /// the same ordinal naming from third to eighth.
    /// </summary>
    public const string Event1stRetention = "retention_1st";
    public const string Event2ndRetention = "retention_2nd";
    public const string Event3rdRetention = "retention_3rd";
    public const string Event4thRetention = "retention_4th";

    /// <summary>
    /// Param3rdRetention and Param4thRetention hold the same strings as Event3rdRetention and
    /// Event4thRetention, so a name and a parameter can match.
    /// </summary>
    public const string Param3rdRetention = "retention_3rd";
    public const string Param4thRetention = "retention_4th";
    public const string Param5thRetention = "retention_5th";
    public const string Param6thRetention = "retention_6th";
    public const string Param7thRetention = "retention_7th";
    public const string Param8thRetention = "retention_8th";

    /// <summary>
    /// long_sessions is a single aggregate name, while the five session_N_length_long names below
    /// carry the ordinal of the session, first to fifth.
    /// </summary>
    public const string Event1stLongSessions = "long_sessions";
    public const string EventSession1stLengthLong = "session_1st_length_long";
    public const string EventSession2ndLengthLong = "session_2nd_length_long";
    public const string EventSession3rdLengthLong = "session_3rd_length_long";
    public const string EventSession4thLengthLong = "session_4th_length_long";
    public const string EventSession5thLengthLong = "session_5th_length_long";

    /// <summary>
    /// Name of the level-completion event; the constants after it are its parameter keys.
    /// </summary>
    public const string EventLevelCompleteName = "level_complete";
    public const string EventLevelCompleteParameterLevelsPlayed = "levels_played";
    public const string EventLevelCompleteParameterMaxLevel = "max_level";
    /// <summary>
    /// Total play time is sent under two keys, one of them in minutes; the unit of the plain key is
    /// not set here.
    /// </summary>
    public const string EventLevelCompleteParameterTotalPlayTime = "total_play_time";
    public const string EventLevelCompleteParameterTotalPlayTimeInMinutes = "total_play_time_in_minutes";
    /// <summary>
    /// Ten average buckets of ten levels each, from 1-10 up to 91-100; no key exists for levels
    /// past 100.
    /// </summary>
    public const string EventLevelCompleteParameterLevels1_10Avg = "levels_1_10_avg";
    public const string EventLevelCompleteParameterLevels11_20Avg = "levels_11_20_avg";
    public const string EventLevelCompleteParameterLevels21_30Avg = "levels_21_30_avg";
    public const string EventLevelCompleteParameterLevels31_40Avg = "levels_31_40_avg";
    public const string EventLevelCompleteParameterLevels41_50Avg = "levels_41_50_avg";
    public const string EventLevelCompleteParameterLevels51_60Avg = "levels_51_60_avg";
    public const string EventLevelCompleteParameterLevels61_70Avg = "levels_61_70_avg";
    public const string EventLevelCompleteParameterLevels71_80Avg = "levels_71_80_avg";
    public const string EventLevelCompleteParameterLevels81_90Avg = "levels_81_90_avg";
    public const string EventLevelCompleteParameterLevels91_100Avg = "levels_91_100_avg";
    /// <summary>
    /// Parameter key for whether the player came through the studio's own promotion.
    /// </summary>
    public const string EventLevelCompleteParameterPlayerIsFromOurPromotion = "player_is_from_our_promotion";

    /// <summary>
    /// Event name for a click on a rewarded-ad button.
    /// </summary>
    public const string AdvertisementRewardClickName = "advertisement_reward_click";
}
