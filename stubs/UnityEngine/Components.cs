// Stand-in for the Unity engine: the components that hold data for the game's scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Positions without rotation: position is the parent's position plus localPosition times the parent's lossyScale.</summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 lossyScale => parent == null ? localScale : Times(parent.lossyScale, localScale);

		static Vector3 Times(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

		public Transform parent
		{
			get => parentTransform;
			// Keeps localPosition, so the world position moves with the new parent; Unity's parent
			// setter keeps the world position instead.
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + Times(parent.lossyScale, localPosition);
			set
			{
				if (parent == null) { localPosition = value; return; }
				Vector3 s = parent.lossyScale, d = value - parent.position;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		/// <summary>Turns the position about the axis through point by angle degrees.</summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			double n = Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			double kx = axis.x / n, ky = axis.y / n, kz = axis.z / n;
			Vector3 v = position - point;
			double c = Math.Cos(angle * Math.PI / 180), s = Math.Sin(angle * Math.PI / 180);
			double dot = (kx * v.x + ky * v.y + kz * v.z) * (1 - c);
			// Only position changes here; Unity's RotateAround also turns the rotation.
			position = point + new Vector3(
				(float)(v.x * c + (ky * v.z - kz * v.y) * s + kx * dot),
				(float)(v.y * c + (kz * v.x - kx * v.z) * s + ky * dot),
				(float)(v.z * c + (kx * v.y - ky * v.x) * s + kz * dot));
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	public class Collider2D : Behaviour { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool loop = true;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop in this stub; in Unity it turns false when the clip
		/// ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
