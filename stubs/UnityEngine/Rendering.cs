// Stand-in for the Unity engine (the host program): rendering and audio are placeholders that keep their properties.
namespace UnityEngine
{
	public class Sprite : Object { }

	public class Material : Object { }

	public class RenderTexture : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;
		public float fieldOfView = 60f;

		// A plain pinhole projection onto a Screen.width × Screen.height view.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = Screen.height * 0.5f / (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float z = p.z == 0 ? 1e-5f : p.z;
			return new Vector3(Screen.width * 0.5f + p.x * f / z, Screen.height * 0.5f + p.y * f / z, p.z);
		}
	}
}
