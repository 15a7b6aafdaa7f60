/*
 * Keeps a run of platforms ahead of the player. A pool filled in Start with prefabs chosen by
 * spawnWeight supplies the platforms, and each new one is loaded at a reachable spot past the
 * previous platform's end. lastPlatform chains these placements, starting from initialPlatform.
 */
using UnityEngine;

using Assets.Scripts.Utilities;
using Assets.Scripts.Utilities.Pool;
using Assets.Scripts.Platforms;

namespace Assets.Scripts.Platforms
{

	[System.Serializable]
	public class PlatformProperties
	{
		public GameObject prefab;
		public int spawnWeight;
	}

	public class PlatformGeneration : MonoBehaviour
	{

		public PlatformProperties[] prefabs;

		public float poolUpdateTime;

		public int poolSize;
		public int minPlatforms;

		public int minLength = 2;
		public int maxLength = 10;

		public Platform initialPlatform;

		public float maxDepth;
		public Vector2 maxPlayerJump;

		private Pool<Platform> platforms;
		private Platform lastPlatform;

		void Start()
		{
			platforms = new Pool<Platform>(poolUpdateTime, true, "Platforms");
			for (int i = 0; i < poolSize; i++)
				platforms.AddObject(LoadPlatform());

			lastPlatform = initialPlatform;
		}

		void Update()
		{
			while (platforms.ActiveObjects < minPlatforms)
			{
				CreatePlatform();
			}
		}

		private Platform LoadPlatform()
		{
			GameObject prefab = Probability.Random(prefabs, (p => p.spawnWeight)).prefab;

			var obj = Instantiate(prefab) as GameObject;
			if (obj == null)
				throw new System.NullReferenceException("Wrong prefab");

			var platform = obj.GetComponent<Platform>();
			if (platform == null)
				throw new MissingComponentException("No Platform component");

			return platform;
		}

		private void CreatePlatform()
		{
			var newPosition = CalculateNewPosition();
			var platform = platforms.LoadActiveObject();
			// The integer overload excludes maxLength, so the defaults 2 and 10 give lengths 2 to
			// 9.
			var length = Random.Range(minLength, maxLength);

			platform.Load(newPosition, length);

			lastPlatform = platform;
		}

		private Vector2 CalculateNewPosition()
		{
			// The new spot lies between where a drop straight off the edge lands and where a drop
			// from the edge plus maxPlayerJump lands. Each drop gets its own random depth up to
			// maxDepth.
			var edge = lastPlatform.EndPoint;
			var fallPoint = edge + maxPlayerJump;
			var maxFall = CalculateFallPosition(fallPoint, Random.Range(0, maxDepth));
			var minFall = CalculateFallPosition(edge, Random.Range(0, maxDepth));
			var t = Random.Range(0f, 1f);
			return Vector2.Lerp(minFall, maxFall, t);
		}

		private Vector2 CalculateFallPosition(Vector2 fallPoint, float depth)
		{
			// Time to fall depth from rest. With gravity y -9.81 and depth 2 this is about 0.64 s,
			// and with Platform.velocity -5 the spot shifts about 3.2 to the right.
			var tFall = -Mathf.Sqrt(2 * Physics2D.gravity.y * -depth) / Physics2D.gravity.y;
			float xFall = -Platform.velocity * tFall;
			return new Vector2(fallPoint.x + xFall, fallPoint.y - depth);
		}
	}
}
