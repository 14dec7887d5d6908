/*
 * The level's result as the result screen pays it: the coins (Gold) the level earned. Gameplay sets
 * Gold; the asset holds the coins of a level until it does.
 */
using UnityEngine;

namespace Raldetra.ResultScreen
{
    [CreateAssetMenu(fileName = "ResultScreenData", menuName = "Raldetra/Modules/ResultScreen/ResultScreenData")]
    public class ResultScreenData : ScriptableObject
    {
        [SerializeField] private double m_gold;

        public double Gold
        {
            get => m_gold;
            set => m_gold = value;
        }
    }
}
