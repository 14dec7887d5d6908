/*
 * Asset mapping country codes to minimum ages and ages to words. Each lookup takes the first entry
 * whose code matches after both sides are trimmed, or whose age equals the given one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GDPR
{
    [CreateAssetMenu]
    public class OfflineCountryLimitations : ScriptableObject
    {
        public List<CountryAge> CountyLimitations;
        public List<AgeWord> AgeWords;

        public int GetMinAgeByRegion(string region)
        {
            var countryAge = CountyLimitations.Find(x => x.CountryCode.Trim() == region.Trim());

            return countryAge.MinAge;
        }

        public string GetWordFromAge(int age)
        {
            var ageWord = AgeWords.Find(x => x.Age == age);

            return ageWord.Word;
        }
    }
}
