namespace Content.Scripts.Game.Items.Interfaces
{
    // Marks what can push objects (enemies, the statue); it has no members.
    public interface IObjectsPusher
    {
    }
}
