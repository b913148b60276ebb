// Stands in for the render effects: Beautify (the camera's image effect) and the ShadowProjector /
// ShadowReceiver pair (the cube's blob shadow): plain components that keep the fields the scripts set.
using UnityEngine;

namespace BeautifyEffect
{
	/// <summary>
	/// Draws nothing, unlike Beautify, which post-processes the camera image.
	/// </summary>
	public class Beautify : MonoBehaviour
	{
	}
}

public class ShadowProjector : MonoBehaviour
{
	public float ShadowOpacity	= 1f;
	public float ShadowSize		= 1f;
}

public class ShadowReceiver : MonoBehaviour
{
}
