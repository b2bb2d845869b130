// Stand-in for Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes): plain values, no encryption,
// converting to and from their base types and printing the value.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// This stub has no tamper check, whereas the library's obscured types report altered memory to
	/// its cheating detector.
	/// </summary>
	public struct ObscuredInt
	{
		int value;

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt { value = value }; }
		public static implicit operator int(ObscuredInt value) { return value.value; }

		public override string ToString() { return value.ToString(); }
	}

	public struct ObscuredBool
	{
		bool value;

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool { value = value }; }
		public static implicit operator bool(ObscuredBool value) { return value.value; }

		public override string ToString() { return value.ToString(); }
	}

	public struct ObscuredFloat
	{
		float value;

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat { value = value }; }
		public static implicit operator float(ObscuredFloat value) { return value.value; }

		public override string ToString() { return value.ToString(); }
	}

	public struct ObscuredLong
	{
		long value;

		public static implicit operator ObscuredLong(long value) { return new ObscuredLong { value = value }; }
		public static implicit operator long(ObscuredLong value) { return value.value; }

		public override string ToString() { return value.ToString(); }
	}

	public sealed class ObscuredString
	{
		string value;

		public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString { value = value }; }
		public static implicit operator string(ObscuredString value) { return value == null ? null : value.value; }

		public override string ToString() { return value; }
	}
}
