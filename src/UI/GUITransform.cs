using System.Collections.Generic;
using Assets.Scripts.Attributes;
using Assets.Scripts.Utilities.Extensions;
using UnityEngine;

namespace Assets.Scripts.UI
{
	/// <summary>
	/// A 2D transform that allows parenting to other GUITransforms.
	/// </summary>
	[MonoDoc("A 2D transform that allows parenting to other GUITransforms."), ExecuteInEditMode]
	public class GUITransform : MonoBehaviour
	{
		/// <summary>
		/// Defaults to full size, so a percentage-mode child fills its parent.
		/// </summary>
		public Vector2 userDimensions = Vector3.one;
		public Vector2 userPosition;

		public Vector2 positionResult;
		public Vector2 dimensionsResult;

		/// <summary>
		/// Position in pixels from the screenAnchor
		/// </summary>
		private Vector2 pixelPosition;
		/// <summary>
		/// Dimensions in pixels
		/// </summary>
		private Vector2 pixelDimensions;

		public Anchor screenAnchor;
		public Anchor objectAnchor;

		public Mode positionMode;
		public Mode dimensionsMode;

		private bool isRoot;
		private List<GUITransform> children;
		private GUITransform parent;

		public void Start()
		{
			//check if this is the root node (no GUITransform parent known)
			isRoot = (parent==null);
			// Only the root drives the tree; children have isRoot false and rely on the root's
			// calls.
			if(isRoot)//Initialize the tree
			{
				StartTransform();
				// StartTransform already recursed into these children, so each is started twice;
				// results are the same, just recomputed.
				foreach(GUITransform trans in children)
				{
					trans.StartTransform();
				}
			}
		}

		public void Update()
		{
			if(isRoot)
			{
				UpdateTransform();
				// UpdateTransform already recurses, so direct children and their subtrees are
				// computed twice per frame.
				foreach(GUITransform trans in children)
				{
					trans.UpdateTransform();
				}
			}
		}

		/// <summary>
		/// Store parent and children for fast lookup when performing calculations.
		/// </summary>
		private void StartTransform()
		{
			if(transform.parent!=null)
			{
				// Parent must be set before UpdateTransform because both calculations read it.
				parent = transform.parent.GetComponent<GUITransform>();//usually null for root, and used by children in calc
			}
			
			children = new List<GUITransform>();
			foreach(Transform child in transform)//step through child tree
			{
				// Enumerating a Transform yields only direct children; this check keeps that rule
				// explicit.
				if(child.parent != transform)//extra check to make sure we try to do it down the tree, not up
					continue;
				
				var gameObject = child.gameObject;
				GUITransform childTrans = gameObject.GetComponent<GUITransform>();//get child's transform and add to children list
				
				if(childTrans == null)
				{
					continue;
				}
				
				children.Add(childTrans);
			}
			
			foreach(GUITransform trans in children)//update all children
			{
				trans.StartTransform();
			}

			UpdateTransform();
		}
		
		/// <summary>
		/// Calculate the position and dimensions of this and children transforms.
		/// </summary>
		private void UpdateTransform()
		{
			// Position uses the previous pixelDimensions for the object anchor, so a size change
			// shows in placement one update later.
			CalculatePosition();
			CalculateDimensions();
			
			foreach(GUITransform trans in children)//update all children
			{
				trans.UpdateTransform();
			}
		}
		
		/// <summary>
		/// Calculates the position of this gui transform.
		/// </summary>
		private void CalculatePosition()
		{
			//determine the position on screen this GUITransform should be in
			Vector2 thisPosition = new Vector2(userPosition.x, userPosition.y);
			if(positionMode == Mode.Percentage)
			{
				// In percentage mode userPosition is a fraction of the screen: 0.5 on a 800-wide
				// screen gives 400 pixels.
				thisPosition.x *= Screen.width;
				thisPosition.y *= Screen.height;
			}
		
			//shift position by this.objectAnchor
			Vector2 objectAnchorPosition = objectAnchor.Position(pixelDimensions);
			thisPosition -= objectAnchorPosition;

			//set starting position to screenAnchor
			Vector2 screenAnchorPosition = parent ? screenAnchor.Position(parent.pixelDimensions) : screenAnchor.Position();
			// Without a parent the anchor is resolved against the whole screen.
			pixelPosition = (screenAnchorPosition + thisPosition);
			
			//if parent==null, position from top left corner
			//offset position by parent's position, as was calculated last iteration
			if(parent!=null)
			{
				// Parent position must already be computed this frame, which holds because updates
				// run top down.
				pixelPosition += parent.pixelPosition;
			}
			
			positionResult = pixelPosition;
		}
		
		/// <summary>
		/// Returns the user dimensions of this gui transform, scaled by those of its parents.
		/// </summary>
		private Vector2 GetRecursiveUserDimensions()
		{
			// Sizes multiply down the tree: 0.5 inside a 0.5 parent gives 0.25 of the screen.
			return parent==null ? 
				new Vector2(userDimensions.x, userDimensions.y) : 
				 MultiplyValues(userDimensions, parent.GetRecursiveUserDimensions());
		}

		/// <summary>
		/// Calculates the dimensions of this gui transform.
		/// </summary>
		private void CalculateDimensions()
		{
			//convert the user dimensions into absolute dimensions in pixels
			Vector2 result = GetRecursiveUserDimensions();
			if(dimensionsMode == Mode.Percentage)
			{
				// Screen scaling is applied once to the combined product, not at each level.
				result.x *= Screen.width;
				result.y *= Screen.height;
			}
			
			pixelDimensions = result;
			dimensionsResult = result;
		}

		private Vector2 MultiplyValues(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x*b.x,a.y*b.y);
		}

		/// <summary>
		/// Get calculations for this transform.
		/// </summary>
		public Vector2 GetPixelPosition()
		{
			// Outside play mode Update is not driven every frame, so values are recomputed on
			// request.
			if(!UnityEngine.Application.isPlaying)
			{
				Update();
			}
			
			return pixelPosition;
		}
	
		/// <summary>
		/// Get dimensions for this transform.
		/// </summary>
		public Vector2 GetPixelDimensions()
		{
			if(!UnityEngine.Application.isPlaying)
			{
				Update();
			}
			
			return pixelDimensions;
		}

		/// <summary>
		/// Returns the position and dimensions of this transform as a Rect.
		/// </summary>
		public Rect GetPixelRect()
		{
			var result = GetPixelPosition();
			var dims = GetPixelDimensions();

			return new Rect( result.x, result.y, dims.x, dims.y );
		}
	}

}
