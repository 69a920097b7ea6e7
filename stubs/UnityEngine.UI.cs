// A plain stand-in for Unity's UI: the texts and images that the scripts in src/ colour and fill. It draws nothing.
namespace UnityEngine.UI;

public class Graphic : Component
{
    /// <summary>
    /// All zeros here, while Unity's Graphic starts white.
    /// </summary>
    public Color color;
}

public class Text : Graphic
{
    public string text;
}

public class Image : Graphic
{
}
