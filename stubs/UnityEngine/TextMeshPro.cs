// Stand-in for the TextMesh Pro package of the Unity engine, written from the scripts' calls to
// let them run outside Unity; it is not Unity's code.
namespace TMPro
{
    public sealed class TextMeshPro : UnityEngine.Component
    {
        public string text { get; set; } = string.Empty;
    }
}
