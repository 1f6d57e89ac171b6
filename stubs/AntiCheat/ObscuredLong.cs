// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredLong (Anti-Cheat Toolkit): a long that
// the real library hides in memory. Here it simply holds the value.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredLong : IEquatable<ObscuredLong>
    {
        readonly long value;

        ObscuredLong(long value) { this.value = value; }

        public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }
        public static implicit operator long(ObscuredLong obscured) { return obscured.value; }

        public bool Equals(ObscuredLong other) { return value == other.value; }
        public override bool Equals(object obj) { return obj is ObscuredLong other && Equals(other); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
    }
}
