// Stand-in for the PlayStation Mobile SDK (Sce.PlayStation.Core.Input), which can't be had here:
// the device lies at rest, and the finger comes from SystemEvents.CheckEvents.
using System.Collections.Generic;

namespace Sce.PlayStation.Core.Input
{
	public struct MotionData
	{
		public Vector3 Acceleration;
		public Vector3 AngularVelocity;
	}

	public static class Motion
	{
		public static MotionData GetData(int deviceIndex)
		{
			return new MotionData();
		}
	}

	public enum TouchStatus { None, Down, Up, Move }

	public struct TouchData
	{
		public TouchStatus Status;
		/// <summary>
		/// -0.5 at the left or top edge of the screen to 0.5 at the right or bottom edge.
		/// </summary>
		public float X;
		public float Y;
	}

	public static class Touch
	{
		private static TouchData s_Finger;

		public static List<TouchData> GetData(int deviceIndex)
		{
			List<TouchData> touches = new List<TouchData>();
			if (s_Finger.Status != TouchStatus.None) touches.Add(s_Finger);
			return touches;
		}

		/// <summary>
		/// One frame of the device: a finger at this pixel of the 960x544 screen, or none (null).
		/// </summary>
		internal static void SetFrame(float[] pixel)
		{
			bool bWasDown = s_Finger.Status == TouchStatus.Down || s_Finger.Status == TouchStatus.Move;
			if (pixel == null) {
				s_Finger.Status = bWasDown ? TouchStatus.Up : TouchStatus.None;
				return;
			}
			s_Finger.Status = bWasDown ? TouchStatus.Move : TouchStatus.Down;
			s_Finger.X = pixel[0] / 960.0f - 0.5f;
			s_Finger.Y = pixel[1] / 544.0f - 0.5f;
		}
	}
}
