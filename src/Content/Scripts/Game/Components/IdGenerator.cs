namespace Content.Scripts.Game.Components
{
    // Hands out ids unique in the running game (used for tween ids).
    public class IdGenerator
    {
        private int m_lastId;

        public static IdGenerator Instance { get; } = new IdGenerator();

        public string GenerateId()
        {
            return (++m_lastId).ToString();
        }
    }
}
