/*
 * A message class whose only data is one bool named volume.
 */
namespace Content.Scripts.Signals
{
    public class VolumeChangeSignal
    {
        public bool volume;
    }
}
