/*
 * Numbered save slots are held in memory as one UserSet and stored as UTF-8 JSON in
 * PersistentMemory. Defaults fill only empty slots, the Load methods copy saved slots over the
 * in-memory ones, and WaitSynchronizedOfUserSet writes the whole set back. Getters and setters
 * touch memory only. GameMain sets defaults, then loads, then reads and changes slots, then
 * writes. A getter on a slot that was never set or loaded throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Sce.PlayStation.Core.Environment;

using MagicArrows.YT.YTClasses.Defines;
using MagicArrows.YT.YTClasses.Core;


namespace MagicArrows.YT.YTClasses.Components
{
	/// <summary>
	/// Each setter stores a fresh instance with bUpDate true; the write clears the flag again for
	/// bool, uint and float slots.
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
	
	public class BoolArrayData
	{
		public uint		uSize;
		public bool[]	bData;

		public BoolArrayData ()
		{
		}
	}

	/// <summary>
	/// ストレージマネージャー.
	/// シングルトンクラス. Numbered save slots ("UserSet") of each kind, kept in PersistentMemory.
	/// </summary>
	public class YTStorageManager : YTTask
	{
		/// <summary>
		/// Every slot by kind; PersistentMemory holds it as JSON. Bool arrays are the save's byte
		/// arrays, and dates are read back with the uints.
		/// </summary>
		public class UserSet
		{
			public Dictionary<int, BoolData>		Bool = new Dictionary<int, BoolData>();
			public Dictionary<int, UIntData>		UInt = new Dictionary<int, UIntData>();
			public Dictionary<int, FloatData>		Float = new Dictionary<int, FloatData>();
			public Dictionary<int, BoolArrayData>	BoolArray = new Dictionary<int, BoolArrayData>();
			public Dictionary<int, DateTime>		Date = new Dictionary<int, DateTime>();
			public Dictionary<int, IntArrayData>	IntArray = new Dictionary<int, IntArrayData>();
		}

		static private YTStorageManager		SharedInstance = new YTStorageManager();
		/// <summary>
		/// IncludeFields is needed because the slot classes keep their values in public fields,
		/// which System.Text.Json skips by default.
		/// </summary>
		static private JsonSerializerOptions	s_JsonOptions = new JsonSerializerOptions { IncludeFields = true };
		/// <summary>
		/// Changed slot by slot and never replaced as a whole; every accessor goes through it.
		/// </summary>
		private UserSet						m_UserSet = new UserSet();

		/// <summary>
		/// Always returns the same instance; a non-null parent reparents it.
		/// </summary>
		static public YTStorageManager CreateTask ( YTTask pParentTask )
		{
			if ( pParentTask != null ) {
				SharedInstance.SetParent( pParentTask );
			}

			SharedInstance.ProcAfterCreateTask();

			return SharedInstance;
		}

		static public YTStorageManager GetSharedInstance ()
		{
			return SharedInstance;
		}

		// A default gives a slot its value unless it already has one.
		public void SetDefaultBoolToUserSet ( bool bValue, int nKey )
		{
			if ( !m_UserSet.Bool.ContainsKey( nKey ) ) SetBoolToUserSet( bValue, nKey );
		}

		public void SetDefaultUIntToUserSet ( uint uValue, int nKey )
		{
			if ( !m_UserSet.UInt.ContainsKey( nKey ) ) SetUIntToUserSet( uValue, nKey );
		}

		public void SetDefaultFloatToUserSet ( float fValue, int nKey )
		{
			if ( !m_UserSet.Float.ContainsKey( nKey ) ) m_UserSet.Float[nKey] = new FloatData { fData = fValue, bUpDate = true };
		}

		public void SetDefaultBoolArrayToUserSet ( bool[] bValues, int nNum, int nKey )
		{
			if ( !m_UserSet.BoolArray.ContainsKey( nKey ) ) SetBoolArrayToUserSet( bValues, nNum, nKey );
		}

		public void SetDefaultDateToUserSet ( int nYear, int nMonth, int nDay, int nHour, int nMinute, int nSecond, int nKey )
		{
			if ( !m_UserSet.Date.ContainsKey( nKey ) ) m_UserSet.Date[nKey] = new DateTime( nYear, nMonth, nDay, nHour, nMinute, nSecond );
		}

		/// <summary>
		/// Each Load method reads and parses persistent memory again, so the five calls at boot
		/// parse the save five times.
		/// </summary>
		public void LoadBoolALL ()
		{
			Load( m_UserSet.Bool, ReadUserSet().Bool );
		}

		public void LoadUIntALL ()
		{
			UserSet saved = ReadUserSet();
			Load( m_UserSet.UInt, saved.UInt );
			Load( m_UserSet.Date, saved.Date );
		}

		public void LoadFloatALL ()
		{
			Load( m_UserSet.Float, ReadUserSet().Float );
		}

		public void LoadBytesArrayALL ()
		{
			Load( m_UserSet.BoolArray, ReadUserSet().BoolArray );
		}

		public void LoadIntArrayALL ()
		{
			Load( m_UserSet.IntArray, ReadUserSet().IntArray );
		}

		/// <summary>
		/// The dictionary indexer throws KeyNotFoundException for a missing key, which is why slots
		/// need a default or a loaded value before these getters are used.
		/// </summary>
		public bool GetBoolFromUserSet ( int nKey )
		{
			return m_UserSet.Bool[nKey].bData;
		}

		public uint GetUIntFromUserSet ( int nKey )
		{
			return m_UserSet.UInt[nKey].uData;
		}

		public float GetFloatFromUserSet ( int nKey )
		{
			return m_UserSet.Float[nKey].fData;
		}

		public uint GetBoolArrayNumFromUserSet ( int nKey )
		{
			return m_UserSet.BoolArray[nKey].uSize;
		}

		/// <summary>
		/// Throws if nIndex is outside the stored array, whose length equals its uSize.
		/// </summary>
		public bool GetValueInBoolArrayFromUserSet ( int nIndex, int nKey )
		{
			return m_UserSet.BoolArray[nKey].bData[nIndex];
		}

		public uint GetYearInDateFromUserSet ( int nKey )
		{
			return (uint)m_UserSet.Date[nKey].Year;
		}

		public uint GetMonthInDateFromUserSet ( int nKey )
		{
			return (uint)m_UserSet.Date[nKey].Month;
		}

		public uint GetDayInDateFromUserSet ( int nKey )
		{
			return (uint)m_UserSet.Date[nKey].Day;
		}

		/// <summary>
		/// Null while the slot holds no array.
		/// </summary>
		public uint[] GetIntArrayFromUserSet ( int nKey )
		{
			IntArrayData data;
			return m_UserSet.IntArray.TryGetValue( nKey, out data ) ? data.uData : null;
		}

		public void SetBoolToUserSet ( bool bValue, int nKey )
		{
			m_UserSet.Bool[nKey] = new BoolData { bData = bValue, bUpDate = true };
		}

		public void SetUIntToUserSet ( uint uValue, int nKey )
		{
			m_UserSet.UInt[nKey] = new UIntData { uData = uValue, bUpDate = true };
		}

		/// <summary>
		/// Read, then write: the slot must exist. A stored 5, for example, becomes 6 in a fresh
		/// UIntData marked updated.
		/// </summary>
		public void CountUpUIntInUserSet ( int nKey )
		{
			SetUIntToUserSet( GetUIntFromUserSet( nKey ) + 1, nKey );
		}

		public void SetBoolArrayToUserSet ( bool[] bValues, int nNum, int nKey )
		{
			// The range copies the first nNum entries, so later changes to bValues do not reach
			// the slot; an nNum above bValues.Length throws.
			m_UserSet.BoolArray[nKey] = new BoolArrayData { uSize = (uint)nNum, bData = bValues[..nNum] };
		}

		public void SetIntArrayToUserSet ( uint[] uValues, int nNum, int nKey )
		{
			m_UserSet.IntArray[nKey] = new IntArrayData { uSize = (uint)nNum, uData = uValues[..nNum] };
		}

		/// <summary>
		/// Writes every slot to PersistentMemory, after which none is marked updated.
		/// </summary>
		public void WaitSynchronizedOfUserSet ()
		{
			// The JSON is copied to the start of a zeroed 64 KiB buffer, so the bytes after it
			// stay zero and mark its end for ReadUserSet. JSON longer than the buffer makes CopyTo
			// throw before anything is written.
			byte[] data = new byte[64 * 1024];
			JsonSerializer.SerializeToUtf8Bytes( m_UserSet, s_JsonOptions ).CopyTo( data, 0 );
			PersistentMemory.Write( data );

			// Bool-array, date and int-array slots carry no such flag.
			foreach ( BoolData slot in m_UserSet.Bool.Values ) slot.bUpDate = false;
			foreach ( UIntData slot in m_UserSet.UInt.Values ) slot.bUpDate = false;
			foreach ( FloatData slot in m_UserSet.Float.Values ) slot.bUpDate = false;
		}

		static private UserSet ReadUserSet ()
		{
			byte[] data = PersistentMemory.Read();
			// The JSON ends at the first zero byte; a memory never written is all zeros.
			int nLength = Array.IndexOf( data, (byte)0 );
			if ( nLength == 0 ) return new UserSet();
			// No zero byte, where IndexOf returns -1, means the JSON fills the whole buffer.
			return JsonSerializer.Deserialize<UserSet>( new ReadOnlySpan<byte>( data, 0, nLength < 0 ? data.Length : nLength ), s_JsonOptions );
		}

		/// <summary>
		/// Saved entries overwrite same-numbered slots and add new ones, while in-memory slots
		/// absent from the save are kept; this is how defaults survive a load.
		/// </summary>
		static private void Load<T> ( Dictionary<int, T> slots, Dictionary<int, T> saved )
		{
			foreach ( KeyValuePair<int, T> slot in saved ) {
				slots[slot.Key] = slot.Value;
			}
		}
	}
}
