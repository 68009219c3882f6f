using UnityEngine;

/// <summary>
/// Keeps the per-layer cull distances of the camera beside it; a camera does not keep them itself.
/// </summary>
public class CameraLayersDistance : MonoBehaviour
{
	public float[] layerCullDistances;

	public bool HasLayer(int layer)
	{
		return (camera.cullingMask & (1 << layer)) != 0;
	}

	void Start()
	{
		if (layerCullDistances != null)
			camera.layerCullDistances = layerCullDistances;
	}
}
