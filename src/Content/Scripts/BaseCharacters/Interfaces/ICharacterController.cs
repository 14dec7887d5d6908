/*
 * Contract for character controllers: set up, tear down, and react to death.
 */
namespace Content.Scripts.BaseCharacters.Interfaces
{
    public interface ICharacterController
    {
        void Init();

        void DeInit();

        void OnCharacterDeath();
    }
}
