// Stands in for Unity's UI module (UnityEngine.UI): the two widgets the scripts write to.
namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; }

    public class Slider : Component { public float value; }
}
