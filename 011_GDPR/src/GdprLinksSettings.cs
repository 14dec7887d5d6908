using System.Collections.Generic;
using UnityEngine;

namespace GDPR
{
    [CreateAssetMenu(
        fileName = "DefaultLinkSettings",
        menuName = UrlHelper.ModuleName + "/Link settings")]
    public class GdprLinksSettings : ScriptableObject
    {
        public string DevCheckServerURL = "https://dev-consent.example/gdpr";
        public string ProdCheckServerURL = "https://consent.example/gdpr";

        [SerializeField]
        private string TermsOfUseURL = "https://studio.example/en-us/terms";

        [SerializeField]
        private string PrivacyPolicyURL = "https://studio.example/privacy-policy";

        [SerializeField]
        private string TermsOfUseURLPrileVan = "https://studio.example/en-us/terms";

        [SerializeField]
        private string PrivacyPolicyURLPrileVan = "https://studio.example/privacy-policy";

        [SerializeField]
        private bool PrileVanURLs;

        public List<LinkContainer> AdvertisementPartnersURLs =
            new List<LinkContainer>();

        public List<LinkContainer> AnalyticsAndSupportPartnersURLs =
            new List<LinkContainer>();

        [Multiline]
        public string ExplanationText;

        [Multiline]
        public string PrivacyPolicyDescription;

        public string TermsOfUseLink => null;

        public string PrivacyPolicyLink => null;

        public string GetAdsUrlsText() => null;

        public string GetSupportUrlsText() => null;

        private string ConvertToText(List<LinkContainer> containers) => null;
    }
}
