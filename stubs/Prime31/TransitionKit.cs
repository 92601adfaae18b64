// Stand-in for Prime31's TransitionKit: only the type that TransitionKitDelegate names.
namespace Prime31.TransitionKit
{
    public class TransitionKit : UnityEngine.MonoBehaviour { }
}
