// Stand-in for TextMeshPro's link lookup: the <link="ID">...</link> tags of a text, and the link under a
// pointer. Nothing is laid out, so each link stands on a row of its own: the pointer's y (0, 1, ...) picks it.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMPro
{
    public partial class TMP_Text
    {
        public TMP_TextInfo textInfo => new TMP_TextInfo
        {
            linkInfo = Regex.Matches(text ?? "", "<link=\"([^\"]*)\">").Select(m => new TMP_LinkInfo { linkId = m.Groups[1].Value }).ToArray()
        };
    }

    public class TMP_TextInfo
    {
        public TMP_LinkInfo[] linkInfo;
    }

    public struct TMP_LinkInfo
    {
        internal string linkId;
        public string GetLinkID() => linkId;
    }

    public static class TMP_TextUtilities
    {
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            int row = Mathf.FloorToInt(position.y);
            return row >= 0 && row < text.textInfo.linkInfo.Length ? row : -1;
        }
    }
}
