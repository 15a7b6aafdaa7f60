/*
 * Base class for on-screen GUI components drawn through Unity's OnGUI. Each frame it applies this
 * object's depth and skin, then hands drawing to the subclass override, but only once a
 * GUITransform has been found. Start gates the subclass start hook on that transform in the same
 * way.
 */
using UnityEngine;

namespace Assets.Scripts.UI
{
	using Assets.Scripts.Attributes;
	
	[MonoDoc("GUIObjects can be placed on screen and linked to each other through parent-child relationships.")]
	[RequireComponent(typeof(GUITransform)), ExecuteInEditMode]
	public class GUIObject : MonoBehaviour
	{

		public int depth;
		public GUISkin skin;
		
		protected GUITransform gTransform;

		public GUITransform GTransform
		{
			get { return gTransform ?? (gTransform = GetComponent<GUITransform>()); }
		}

		private bool onGuiCalled;

		private void Start()
		{
			if(gTransform == null)
			{
				gTransform = GetComponent<GUITransform>();
			}
			
			if(gTransform == null)
			{
				Debug.LogWarning(gameObject.name + " did not have a GUI Transform");
				return;
			}
			
			StartProtected();
		}

		public void OnGUI()
		{
			GUI.depth = depth;
			GUI.skin = skin;
			
			if(gTransform == null)
			{
				Debug.LogWarning(gameObject.name + " did not have a GUI Transform");
				// The lookup is retried here so that a transform found now is used on the next
				// OnGUI call.
				gTransform = GetComponent<GUITransform>();
				return;
			}

			OnGUIProtected();
		}

		protected virtual void StartProtected()
		{
		}

		protected virtual void OnGUIProtected()
		{
		}
	}
}
