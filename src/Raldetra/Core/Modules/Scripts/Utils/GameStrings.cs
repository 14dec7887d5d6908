/*
 * Shortens large numbers for display: each loop step divides by 1000 while the value is at least
 * 1000, then the remainder gets the suffix for that many divisions; one overload takes doubles,
 * the other ints.
 */
using System;

namespace Raldetra.Core.Modules.Scripts.Utils
{
    public static class GameStrings
    {
        public static readonly string[] NUMBERS_NAMES = {"K", "M", "B", "T", "AA", "AB", "AC", "AD", "AE", "AF", "AG", "AH", "AI", "AJ", "AK", "AL", "AM", "AO", "AP", "AQ", "AR", "AS", "AU", "AW", "AX", "AY", "BA", "BB", "BC", "BD", "BE", "BF", "BH", "BI", "BJ", "BL", "BM", "CA", "CB", "CC", "CD", "CE", "CF", "CG", "CH", "CI", "CJ", "CK", "CL", "CM", "CN", "CO", "CP", "CQ", "CR", "CS", "CT", "CU", "CV", "CW", "CX", "CZ", "DA", "DB", "DC", "DE", "DH", "DJ", "DK", "DQ", "DR", "DW", "DX", "EA", "EB", "EC", "ED", "EE", "EF", "EG", "EH", "EI", "EJ", "EK", "EL", "EM", "EN", "EO", "EP", "EQ", "ER", "ES", "ET", "EU", "EV", "EW", "EX", "AAA", "AAB", "AAC", "AAD", "AAE", "AAG", "AAI", "AAK", "AAL", "AAM", "AAN", "AAO", "AAP", "AAR", "AAS", "AAT", "AAW", "AAX", "AAZ", "ABA", "ABB", "ABC", "ABF", "ABH", "ABK", "ABL", "ABM", "ABN", "ABO", "ABP", "ABQ", "ABS", "ABT", "ABV", "ABW", "ABX", "ACA", "ACC", "ACD", "ACE", "ACF", "ACH", "ACI", "ACJ", "ACM", "ACN", "ACO", "ACP", "ACQ", "ACU", "ACW", "ADA", "ADC", "ADE", "ADL", "ADM", "ADN", "ADO", "ADQ", "ADR", "ADV", "ADW", "ADY", "ADZ", "AEA", "AEC", "AEE", "AEF", "AEG", "AEH", "AEK", "AEL", "AEM", "AEN", "AEO", "AEP", "AEQ", "AER", "AES", "AET", "AEU", "AEV", "AEW", "AEX"};

        /// <summary>
        /// The counter starts at the last index and falls by one per division, so index Length-2-i
        /// equals divisions minus one; 2,500,000 divides twice to 2.5, i ends at Length-3, giving
        /// "2.5M".
        /// </summary>
        public static string GetMoneyShortVariant(double doubleValue, string defaultFormat = "0")
        {
            for (int i = NUMBERS_NAMES.Length - 1; i >= 0; i--)
            {
                if (doubleValue >= 1000)
                {
                    doubleValue /= 1000;
                }
                else
                {
                    if (i == NUMBERS_NAMES.Length - 1)
                    {
                        // No division happened, so values below 1000, negatives included, are
                        // rounded to a whole number and use the caller's format.
                        return Convert.ToInt64(doubleValue).ToString(defaultFormat);
                    }
                    // Up to two decimals survive, so 1,234,567 gives "1.23M".
                    return doubleValue.ToString("0.##") + NUMBERS_NAMES[NUMBERS_NAMES.Length - 2 - i];
                }
            }
            // Reached only if every step divided, as with positive infinity.
            return "";
        }
        /// <summary>
        /// For ints at most three divisions occur, so 2,147,483,647 gives "2.15B".
        /// </summary>
        public static string GetMoneyShortVariant(int value, string defaultFormat = "0")
        {
            double doubleValue = value;
            for (int idx = NUMBERS_NAMES.Length - 1; idx >= 0; idx--)
            {
                if (doubleValue >= 1000)
                {
                    doubleValue /= 1000;
                }
                else
                {
                    if (idx == NUMBERS_NAMES.Length - 1)
                    {
                        // Below 1000 the original int is formatted directly.
                        return value.ToString(defaultFormat);
                    }
                    return doubleValue.ToString("0.##") + NUMBERS_NAMES[NUMBERS_NAMES.Length - 2 - idx];
                }
            }
            return "";
        }
    }
}
