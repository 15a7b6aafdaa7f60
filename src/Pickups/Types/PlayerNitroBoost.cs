using UnityEngine;
using System.Collections;

using Assets.Scripts.Application.Event;

namespace Assets.Scripts.Pickups.Types
{

	/// <summary>
	/// Widens the player's box collider during a nitro boost and restores it later.
	/// </summary>
	public class PlayerNitroBoost : MonoBehaviour, EventListener<NitroBoostEvent>
	{

		private BoxCollider2D box;
		private Vector2 normalScale;

		public float xScale = 1.5f;
		public float expandTimeMultiplier = 1.2f;

		void Start()
		{
			EventManager.RegisterListener<NitroBoostEvent>(this, gameObject);

			box = GetComponent<BoxCollider2D>();
			normalScale = box.size;
		}

		public void HandleEvent(NitroBoostEvent evt)
		{
			// Width is always scaled from the size stored in Start, so overlapping boosts do not
			// compound.
			box.size = new Vector2(normalScale.x * xScale, normalScale.y);

			// The undo waits expandTimeMultiplier times the boost time; with 2 s and 1.2, that is
			// 2.4 s. An earlier boost's undo is stopped, so a renewed boost keeps its width.
			StopAllCoroutines();
			StartCoroutine(UndoInTime(evt.Time * expandTimeMultiplier));
		}

		private IEnumerator UndoInTime(float time)
		{
			yield return new WaitForSeconds(time);

			box.size = normalScale;
		}
	}
}
