/*
 * Editor-created asset holding the consent server addresses, the terms and privacy links, the
 * partner link lists and the dialog texts that GdprController and its interface read. The
 * serialized PrileVanURLs flag picks which of two terms and privacy URL pairs the public link
 * properties return. The partner lists are turned into newline-separated rich-text links for
 * display.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GDPR
{
    [CreateAssetMenu(
        fileName = "DefaultLinkSettings",
        menuName = UrlHelper.ModuleName + "/Link settings")]
    public class GdprLinksSettings : ScriptableObject
    {
        /// <summary>
        /// GdprController.ServerRequest chooses between these two by whether the build is a debug
        /// build.
        /// </summary>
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

        /// <summary>
        /// When true, TermsOfUseLink and PrivacyPolicyLink return the PrileVan pair instead of the
        /// default pair.
        /// </summary>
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

        public string TermsOfUseLink => PrileVanURLs ? TermsOfUseURLPrileVan : TermsOfUseURL;

        public string PrivacyPolicyLink => PrileVanURLs ? PrivacyPolicyURLPrileVan : PrivacyPolicyURL;

        public string GetAdsUrlsText() => ConvertToText(AdvertisementPartnersURLs);

        public string GetSupportUrlsText() => ConvertToText(AnalyticsAndSupportPartnersURLs);

        /// <summary>
        /// Each container becomes one link tag with its Url as target and its Name as visible text,
        /// e.g. two partners give two tags on two lines, and an empty list yields no links.
        /// </summary>
        private string ConvertToText(List<LinkContainer> containers) =>
            string.Join("\n", containers.ConvertAll(container => $"<link=\"{container.Url}\">{container.Name}</link>"));
    }
}
