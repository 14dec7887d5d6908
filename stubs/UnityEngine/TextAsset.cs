// Stand-in for Unity's TextAsset: a text kept as an asset. Its asset file is
// {"$type": "UnityEngine.TextAsset", "m_text": "..."}; it derives from ScriptableObject (not Object, as
// in Unity) only so that the asset database loads it like the other value assets.
namespace UnityEngine
{
    public class TextAsset : ScriptableObject
    {
        private string m_text = "";

        public string text => m_text;
    }
}
