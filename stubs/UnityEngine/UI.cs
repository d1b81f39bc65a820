// Stand-in for UnityEngine.UI (part of the Unity engine stand-in): the Text the scripts set.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }
}
