/*
 * Plain serializable data holders: a GDPR response with dialog type, minimum age and country, plus
 * country-to-age, age-to-word and name-to-URL pairs.
 */
using System;

namespace GDPR
{    
    [Serializable]
    public class GdprResponse
    {
        public string dialogType;
        public int minAge;
        public string country;
    }

    [Serializable]
    public struct CountryAge
    {
        public string CountryCode;
        public int MinAge;
    }
    
    [Serializable]
    public struct AgeWord
    {
        public int Age;
        public string Word;
    }

    [Serializable]
    public class LinkContainer
    {
        public string Name;
        public string Url;
    }
}
