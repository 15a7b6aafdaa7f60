/*
 * Scales this object's mesh so it spans the camera's full screen width while keeping the texture's
 * aspect ratio. It recomputes the scale whenever the screen width or height changes by more than a
 * pixel, and passes the resulting position and x scale to the effects camera.
 */
using UnityEngine;
using Assets.Scripts.Attributes;
using System;
using Assets.Scripts.Utilities;
using Assets.Scripts.Utilities.Extensions;

namespace Assets.Scripts.UI.Menus
{
	/// <summary>
	/// Scales a gameObject to fill the viewport, maintaining aspect ratio of texture
	/// </summary>
	[MonoDoc("Scales a gameObject to fill the viewport, maintaining aspect ratio of texture")]
	[RequireComponent(typeof(MeshRenderer))]
	public class Background : MonoBehaviour
	{
		public Camera cam;
		public EffectsCam effects;

		private Texture texture;
		private Vector2 textureSize;
		private Vector2 prevScreenDims;

		void Start()
		{
			var meshRend = GetComponent<MeshRenderer>();
			texture = meshRend.material.mainTexture;

			textureSize = new Vector2(texture.width, texture.height);
			CalculateSize();
			prevScreenDims = new Vector2( Screen.width, Screen.height );
		}

		void Update()
		{
			
			float lastW = prevScreenDims.x;
			float lastH = prevScreenDims.y;
			float currentW = Screen.width;
			float currentH = Screen.height;
			if( Math.Abs( lastW - currentW ) > 1f || Math.Abs( lastH - currentH ) > 1f )
			{
				CalculateSize();
			}
			prevScreenDims.x = currentW;
			prevScreenDims.y = currentH;
			
		}
		
		private void CalculateSize()
		{
			var scale = Vector3.one;
			// Uses texture height over width, so a 1024x512 texture gives an x scale of 0.5.
			scale.x = 1 / (textureSize.x / textureSize.y);
			
			var baseTransPos = transform.position;
			//the ratio * 1/2 * distance from center to side
			float left = cam.WorldToScreenPoint(new Vector3(baseTransPos.x - .5f,baseTransPos.y)).x;//center is required because depth is added in calc
			float right = cam.WorldToScreenPoint(new Vector3(baseTransPos.x + .5f,baseTransPos.y)).x;
			// Screen pixels covered by one world unit at this object's depth. Dividing the scale
			// by this unit's share of the screen width stretches it to the full width: if one unit
			// spans 400 of 800 pixels, the ratio is 0.5 and the scale doubles.
			float pixelWidth = right-left;
			float ratioWorldToScreen = pixelWidth/Screen.width;
			transform.localScale = scale/ratioWorldToScreen;
			effects.SetDimensions(transform.position, transform.localScale.x);
		}
	}
}
