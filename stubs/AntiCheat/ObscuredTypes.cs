// Stand-in for CodeStage Anti-Cheat Toolkit's obscured types: plain values with the same conversions
// and operators (nothing is hidden in memory here).
namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		readonly int value;
		ObscuredInt(int value) { this.value = value; }
		public static implicit operator ObscuredInt(int v) { return new ObscuredInt(v); }
		public static implicit operator int(ObscuredInt v) { return v.value; }
		public static ObscuredInt operator ++(ObscuredInt v) { return v.value + 1; }
		public static ObscuredInt operator --(ObscuredInt v) { return v.value - 1; }
		public override string ToString() { return value.ToString(); }
		public string ToString(string format) { return value.ToString(format); }
	}

	public struct ObscuredFloat
	{
		readonly float value;
		ObscuredFloat(float value) { this.value = value; }
		public static implicit operator ObscuredFloat(float v) { return new ObscuredFloat(v); }
		public static implicit operator float(ObscuredFloat v) { return v.value; }
		public override string ToString() { return value.ToString(); }
		public string ToString(string format) { return value.ToString(format); }
	}

	public struct ObscuredBool
	{
		readonly bool value;
		ObscuredBool(bool value) { this.value = value; }
		public static implicit operator ObscuredBool(bool v) { return new ObscuredBool(v); }
		public static implicit operator bool(ObscuredBool v) { return v.value; }
		public override string ToString() { return value.ToString(); }
	}

	public sealed class ObscuredString
	{
		readonly string value;
		ObscuredString(string value) { this.value = value; }
		public static implicit operator ObscuredString(string v) { return v == null ? null : new ObscuredString(v); }
		public static implicit operator string(ObscuredString v) { return v?.value; }
		public override string ToString() { return value; }
	}
}
