// Stand-in for URP's 2D light: it holds its intensity for the host to print; nothing renders.
namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }
}
