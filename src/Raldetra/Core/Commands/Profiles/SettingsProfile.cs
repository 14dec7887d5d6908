/*
 * The settings profile that module scenes are given.
 */
namespace Raldetra.Core.Commands.Profiles
{
    public interface ISettingsProfile
    {
    }

    public class SettingsProfile : ISettingsProfile
    {
    }
}
