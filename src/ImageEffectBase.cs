/*
 * Base for camera image effects. Start switches the component off when image effects or the
 * assigned shader are unsupported. Subclasses render through a material that is built lazily from
 * the shader.
 */
using UnityEngine;

[AddComponentMenu ("")]
[RequireComponent (typeof(Camera))]
public class ImageEffectBase : MonoBehaviour {
	public Shader shader;
	private Material m_Material;
	
	// Called when start
	protected virtual void Start () {
		// Check for image effect support
		if (!SystemInfo.supportsImageEffects) {
			enabled = false;
			return;
		}
		
		// Check shaders
		if (!shader || !shader.isSupported)
			enabled = false;
	}
	
	protected Material material {
		get {
			if (m_Material == null) {
				m_Material = new Material (shader);
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_Material;
		}
	}

	protected virtual void OnDisable () {
		if (m_Material) {
			// Frees the hidden material. The getter builds a new one on its next use.
			DestroyImmediate (m_Material);
		}
	}
}
