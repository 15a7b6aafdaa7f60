/*
 * Poolable platform that moves by the shared static velocity. On Load it resizes its collider to
 * the given tile length and announces that length with PlatformGenerated on its own object. It
 * awards a jump-over score once when its right end passes pastPlayer, unless the player has
 * touched it first.
 */
using UnityEngine;

using Assets.Scripts.Utilities.Pool;
using Assets.Scripts.Player;
using Assets.Scripts.Application.Event;
using Assets.Scripts.Score.Events;
using Assets.Scripts.Score;

namespace Assets.Scripts.Platforms
{
	public class Platform : MonoBehaviour, Poolable
	{

		/// <summary>
		/// Shared by every platform; GlobalPlatformSettings sets it and boosts it.
		/// </summary>
		public static float velocity;
		public float globalVelocity;
		public float offScreen;
		public float pastPlayer;

		public string playerTag = "Player";
		public bool loadOnStart;
		public int lengthOnStart;

		private bool jumpedOver;

		public float Length { get; private set; }

		public float PosX
		{
			get { return transform.position.x; }
			private set
			{
				// Going through Vector2 resets z to 0 when the position is written.
				var vec = (Vector2)transform.position;
				vec.x = value;
				transform.position = vec;
			}
		}
		public float PosY
		{
			get { return transform.position.y; }
			private set
			{
				var vec = (Vector2)transform.position;
				vec.y = value;
				transform.position = vec;
			}
		}

		public Vector2 EndPoint
		{
			get
			{
				// Length is in tile units and x is half a tile right of the left edge; x 3 and
				// length 4 give an end at x 6.5.
				return new Vector2(PosX + Length - 0.5f, PosY);
			}
		}

		void Start()
		{
			if (loadOnStart)
				Load((Vector2)transform.position, lengthOnStart);
		}

		public void Load(Vector2 position, int length)
		{
			this.Length = length;
			jumpedOver = false;

			// Account for the tile offset
			var tilePosition = position.x + 0.5f;

			gameObject.transform.position = new Vector3(tilePosition, position.y);

			var collider = GetComponent<BoxCollider2D>();
			// Tiles sit at local x 0 to length-1, each one unit wide. For length 4 the collider
			// centre is 1.5 and it spans -0.5 to 3.5.
			collider.center = new Vector2(length / 2f - 0.5f, collider.center.y);
			collider.size = new Vector2(length, collider.size.y);

			EventManager.Trigger(new PlatformGenerated(length), gameObject);
		}

		void Update()
		{
			PosX += velocity * Time.deltaTime;

			if (!jumpedOver)
			{
				if (EndPoint.x < pastPlayer)
				{
					jumpedOver = true;

					EventManager.Trigger(new ScoreIncrement(ScoreAmmounts.instance.jumpOver));
				}
			}
		}

		void OnCollisionEnter2D(Collision2D collision)
		{
			if (collision.gameObject.tag.Equals(playerTag))
				jumpedOver = true;
		}

		public void Deactivate()
		{
			gameObject.SetActive(false);
		}

		public void Activate()
		{
			gameObject.SetActive(true);
		}

		/// <summary>
		/// Reports the platform as live only while its object is active and its x is still greater
		/// than offScreen.
		/// </summary>
		public bool IsActive()
		{
			return gameObject.activeInHierarchy && PosX > offScreen;
		}

		public Transform GetTransform()
		{
			return transform;
		}
	}
}
