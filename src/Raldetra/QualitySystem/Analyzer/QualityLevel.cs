/*
 * Four quality tiers, ordered from Low to Ultra.
 */
namespace Raldetra.QualitySystem.Analyzer
{
    public enum QualityLevel
    {
        Low,
        Medium,
        High,
        Ultra
    }
}
