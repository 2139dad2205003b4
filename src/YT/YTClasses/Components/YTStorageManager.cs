using MagicArrows.YT.YTClasses.Defines;
using MagicArrows.YT.YTClasses.Core;


namespace MagicArrows.YT.YTClasses.Components
{
	/// <summary>
	/// Holds one stored setting with a flag for a change not yet written out.
	/// </summary>
	public class BoolData
	{
		public bool		bData;
		public bool		bUpDate;
		
		public BoolData ()
		{
		}
	}

	public class UIntData
	{
		public uint		uData;
		public bool		bUpDate;
		
		public UIntData ()
		{
		}
	}

	public class FloatData
	{
		public float	fData;
		public bool		bUpDate;
		
		public FloatData ()
		{
		}
	}

	/// <summary>
	/// The array is char[], so each entry is a 16-bit char, not a byte.
	/// </summary>
	public class ByteArrayData
	{
		public uint		uSize;
		public char[]	byData;

		public ByteArrayData ()
		{
		}
	}

	public class IntArrayData
	{
		public uint		uSize;
		public uint[]	uData;

		public IntArrayData ()
		{
		}
	}
	
	/// <summary>
	/// uSize is the number of entries in use, which GetBoolArrayNumFromUserSet reports for the
	/// 60-day daily record.
	/// </summary>
	public class BoolArrayData
	{
		public uint		uSize;
		public bool[]	bData;

		public BoolArrayData ()
		{
		}
	}
}
