/*
 * Serializable coin amount per IncomeType, read by CustomGameConfig.GetCoinsCount.
 */
using System;

[Serializable]
public class CoinIncomeData
{
    public IncomeType IncomeType;
    public int CoinsCount;
}

public enum IncomeType
{
    Coin,
    EnemyDeath,
    BonusEnemyDeath
}
