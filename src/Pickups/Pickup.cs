/*
 * Base behaviour for a collectible that rides along with a moving object. On the first trigger
 * contact it runs its subclass's Collect once, then plays a scale and alpha fade from the two
 * curves and destroys itself. AssignFollow must run before the first LateUpdate, since LateUpdate
 * reads the follow target every frame.
 */
using UnityEngine;

namespace Assets.Scripts.Pickups
{
	public abstract class Pickup : MonoBehaviour
	{

		public AnimationCurve alphaCurve;
		public AnimationCurve scaleCurve;

		private Transform parent;
		private Vector3 offset;

		private bool running;
		private float currentTime;
		private float maxTime;

		private Color normalColor;

		private bool pickedUp;

		void Start()
		{
			// Both curves need at least one key. The fade lasts until the later final key: keys
			// ending at 0.5 s and 0.8 s give 0.8 s.
			var scaleMax = scaleCurve[scaleCurve.length - 1].time;
			var alphaMax = alphaCurve[alphaCurve.length - 1].time;
			maxTime = Mathf.Max(scaleMax, alphaMax);

			normalColor = renderer.material.GetColor("_Color");
		}

		public void AssignFollow(Transform p)
		{
			offset = transform.position - p.position;
			parent = p;

			pickedUp = false;
		}

		void OnTriggerEnter2D(Collider2D collision)
		{
			if (pickedUp)
				return;

			pickedUp = true;

			Collect(collision.gameObject);
			running = true;
			currentTime = 0;
		}

		void Update()
		{
			if (!running)
				return;

			transform.localScale = Vector3.one * scaleCurve.Evaluate(currentTime);
			var c = new Color(
				normalColor.r,
				normalColor.g,
				normalColor.b,
				alphaCurve.Evaluate(currentTime));
			renderer.material.SetColor("_Color", c);

			currentTime += Time.deltaTime;
			if (currentTime > maxTime)
			{
				running = false;
				Destroy(gameObject);
			}

		}

		void LateUpdate()
		{
			transform.position = parent.position + offset;
		}

		protected abstract void Collect(GameObject target);

	}
}
