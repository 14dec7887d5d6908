namespace Content.Scripts.BaseCharacters.Player
{
    // What enemies read of the player: ReconnaissanceLevels.All - they can make him out at all (he
    // is in sight: not in an item, not made invisible); RecognitionDistanceBoost - widens their close
    // range by half (nothing in this game sets it).
    public class PlayerModel
    {
        public PlayerModel(PlayerController player)
        {
            ReconnaissanceLevels = new Levels(player);
        }

        public Levels ReconnaissanceLevels { get; }
        public bool RecognitionDistanceBoost { get; set; }

        public class Levels
        {
            private readonly PlayerController m_player;

            public Levels(PlayerController player)
            {
                m_player = player;
            }

            public bool All => m_player.VisibilityState == PlayerVisibilityState.Visible && !m_player.InItem;
        }
    }
}
