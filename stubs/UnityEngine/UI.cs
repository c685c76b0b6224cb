// A plain stand-in for the Unity engine's UI (UnityEngine.UI): only what the start menu uses.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
