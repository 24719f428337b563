/*
 * A mutable float 3D point that raises Changed when a setter stores a different value. To batch
 * edits, call SuspendChanged, set coordinates, then call ResumeChanged, which clears the flag and
 * by default raises one Changed. The copy, distance and exact-equality helpers use coordinates
 * only, and copies get no subscribers.
 */
using System;

namespace Temper.Controller
{
	public class Point3d
	{
		private float m_X;

		private float m_Y;

		private float m_Z;

		/// <summary>
		/// This is a plain flag, not a count, so two SuspendChanged calls are undone by one
		/// ResumeChanged.
		/// </summary>
		private bool m_ChangedSuspended;

		public float X
		{
			get
			{
				return m_X;
			}
			set
			{
				if (m_X != value)
				{
					m_X = value;
					OnChanged(this, EventArgs.Empty);
				}
			}
		}

		public float Y
		{
			get
			{
				return m_Y;
			}
			set
			{
				if (m_Y != value)
				{
					m_Y = value;
					OnChanged(this, EventArgs.Empty);
				}
			}
		}

		public float Z
		{
			get
			{
				return m_Z;
			}
			set
			{
				if (m_Z != value)
				{
					m_Z = value;
					OnChanged(this, EventArgs.Empty);
				}
			}
		}

		public event EventHandler Changed;

		public Point3d(Point3d point)
		{
			if (point != null)
			{
				m_X = point.X;
				m_Y = point.Y;
				m_Z = point.Z;
				OnChanged(this, EventArgs.Empty);
			}
		}

		public Point3d(float x, float y, float z)
		{
			m_X = x;
			m_Y = y;
			m_Z = z;
			OnChanged(this, EventArgs.Empty);
		}

		public Point3d()
		{
		}

		protected void OnChanged(object sender, EventArgs e)
		{
			if (Changed != null && !m_ChangedSuspended)
			{
				Changed(sender, e);
			}
		}

		public void SuspendChanged()
		{
			m_ChangedSuspended = true;
		}

		public void ResumeChanged()
		{
			ResumeChanged(callOnChanged: true);
		}

		/// <summary>
		/// Passing false ends a batch silently, while true fires one Changed even if no coordinate
		/// changed.
		/// </summary>
		public void ResumeChanged(bool callOnChanged)
		{
			m_ChangedSuspended = false;
			if (callOnChanged)
			{
				OnChanged(this, EventArgs.Empty);
			}
		}

		public Point3d GetCopy()
		{
			return new Point3d
			{
				X = X,
				Y = Y,
				Z = Z
			};
		}

		/// <summary>
		/// A null source resets the point to zero, and each differing coordinate raises its own
		/// Changed.
		/// </summary>
		public void CopyFrom(Point3d src)
		{
			if (src == null)
			{
				src = new Point3d();
			}
			X = src.X;
			Y = src.Y;
			Z = src.Z;
		}

		public override string ToString()
		{
			return "{x=" + X + " y=" + Y + " z=" + Z + "}";
		}

		/// <summary>
		/// Computes the Euclidean distance in double precision, so from (0,0,0) to (3,4,0) it is 5.
		/// </summary>
		public float GetDistance(Point3d p)
		{
			return (float)Math.Sqrt(Math.Pow((double)p.X - (double)X, 2.0) + Math.Pow((double)p.Y - (double)Y, 2.0) + Math.Pow((double)p.Z - (double)Z, 2.0));
		}

		public bool IsEqual(Point3d p)
		{
			if (p != null && p.X == X && p.Y == Y && p.Z == Z)
			{
				return true;
			}
			return false;
		}
	}
}
