// Stand-in for Unity's animation side: Animator (Play records the state) and Animation and
// ParticleSystem (no particles).

namespace UnityEngine
{
	public struct AnimatorStateInfo { }

	public class Animator : Behaviour
	{
		public string StandInState { get; private set; }   // the last state Play was given

		public void Play(string aStateName) { StandInState = aStateName; }

		// Stable across runs: CRC-32 of the name.
		public static int StringToHash(string aName)
		{
			byte[] lBytes = System.Text.Encoding.UTF8.GetBytes(aName);
			return (int)(Texture2D.Crc32(lBytes, 0, lBytes.Length, 0xFFFFFFFFu) ^ 0xFFFFFFFFu);
		}
	}

	public class Animation : Behaviour { }

	public class ParticleSystem : Component
	{
		public float duration = 5f;
		public float startLifetime = 5f;
		public float startDelay;
		public bool loop = true;
		public bool enableEmission = true;
		public float emissionRate = 10f;
	}
}
