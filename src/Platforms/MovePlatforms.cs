/*
 * Moves this object along x by its own velocity, in units per second.
 */
using UnityEngine;

namespace Assets.Scripts.Platforms
{
	public class MovePlatforms : MonoBehaviour
	{

		public float velocity;

		void Update()
		{
			var p = transform.position;
			p.x += velocity * Time.deltaTime;
			transform.position = p;
		}
	}
}
