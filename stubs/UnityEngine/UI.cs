// Stand-in for the game engine's UI, which is not here and is not rebuilt: nothing is drawn.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text { get; set; }
    public Color color { get; set; }
}

public class Image : Component
{
    public Color color { get; set; }
}
