using UnityEngine;
using basic;
using System;
using Assets.Scripts.Attributes;
using Assets.Scripts.UI;

namespace Assets.Scripts.UI.Framework
{
	/// <summary>
	/// An empty rectangle that can have other GUIObjects as children.
	/// </summary>
	[MonoDoc("An empty rectangle that can have other GUIObjects as children.")]
	public class spriteFont2 : GUIObject
	{
		public Texture2D background;
		public Texture2D edge;
		public Texture2D corner;
		public int pixelInset;//used for corners

		private void Awake()
		{

		}

		/// <summary>
		/// Draws the current score one digit per slot, using background as a strip of ten
		/// equal-width digit cells read from left to right.
		/// </summary>
		protected override void OnGUIProtected()
		{
			Vector2 pos = gTransform.GetPixelPosition();
			Vector2 dim = gTransform.GetPixelDimensions();
			pos.x = Mathf.RoundToInt(pos.x);
			pos.y = Mathf.RoundToInt(pos.y);
			dim.x = Mathf.RoundToInt(dim.x);
			dim.y = Mathf.RoundToInt(dim.y);
			// A negative score would put "-" in the digit list, which Convert.ToInt32 cannot
			// parse.
			string score = Constants.currentScore.ToString();
			string[] scoreDigits = new string[score.Length];
			for(int i=0;i<score.Length;++i)
			{
				scoreDigits[i] = score.Substring(i,1);
			}

			for(int i=0;i<scoreDigits.Length;++i)
			{
				// Each slot sits dim.x further right but overlaps the previous one by 12 pixels;
				// for dim.x = 40, digits start at x, x+28, x+56.
				Rect position = new Rect(pos.x + dim.x*i - 12*i, pos.y, dim.x, dim.y);
				// Digit d maps to u from d*0.1 to d*0.1+0.1, so "7" samples the eighth tenth of
				// the texture.
				Rect placement = new Rect( Convert.ToInt32(scoreDigits[i]) * .10f, 0, .10f, 1);
				GUI.DrawTextureWithTexCoords(position, background, placement);
			}



			// The border needs both edge and corner set; only edge is checked here.
			if(edge==null)//Don't have an edge to draw
				return;
			
			/*border of screen*/
			Rect top = new Rect(pos.x, pos.y-edge.height+pixelInset, dim.x, edge.height);
			DrawEdge(top,0);
			
			// Right and left use dim.y as length because they are drawn rotated 90 and 270
			// degrees.
			Rect right = new Rect(pos.x + dim.x + edge.height-pixelInset-.5f, pos.y-1, dim.y, edge.height);
			DrawEdge(right,90);
			
			Rect bottom = new Rect(pos.x + dim.x-1, pos.y + dim.y + edge.height-pixelInset-1, dim.x, edge.height);
			DrawEdge(bottom, 180);
			
			Rect left = new Rect(pos.x-edge.height+pixelInset-.5f, pos.y + dim.y, dim.y, edge.height);
			DrawEdge(left, 270);			
		}
		
		/*Draws an edge(not corner) at an angle from the rectangle specified*/
		private void DrawEdge(Rect rect, float angle)
		{
			// Rotation changes GUI.matrix for every later GUI call, so it is saved and restored
			// after both draws.
			Matrix4x4 save = GUI.matrix;
			GUIUtility.RotateAroundPivot(angle, new Vector2(rect.x,rect.y));
			GUI.DrawTexture(rect, edge);
			
			// The corner is placed at the far end of the edge, pulled back by pixelInset so the
			// two overlap.
			rect.x += rect.width;
			rect.x -= pixelInset;
			rect.width = corner.width;
			rect.height = corner.height;
			GUI.DrawTexture(rect, corner);
			
			GUI.matrix = save;
		}
	}
}
