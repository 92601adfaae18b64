/*
 * Interface that supplies a transition's shader, display mesh and texture, plus an IEnumerator
 * step that receives the TransitionKit.
 */
namespace Prime31.TransitionKit
{
	public interface TransitionKitDelegate
	{
		UnityEngine.Shader shaderForTransition();
		UnityEngine.Mesh meshForDisplay();
		UnityEngine.Texture2D textureForDisplay();
		System.Collections.IEnumerator onScreenObscured(Prime31.TransitionKit.TransitionKit transitionKit);
	}
}
