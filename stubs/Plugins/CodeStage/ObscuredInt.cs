// Replacement for CodeStage Anti-Cheat's ObscuredInt: an int kept XOR-ed with a per-value key, so the plain
// number is not held in memory; it converts to and from int, and JSON reads and writes it as a plain number.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    [JsonConverter(typeof(ObscuredIntConverter))]
    public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>
    {
        static readonly Random keys = new Random();
        readonly int key;
        readonly int hidden;

        ObscuredInt(int value)
        {
            lock (keys) key = keys.Next(1, int.MaxValue);
            hidden = value ^ key;
        }

        /// <summary>
        /// Decoding here is only hidden XOR key, with no further check; CodeStage's ObscuredInt can
        /// also compare against a decoy copy and report changed memory to its cheat detector, which
        /// this stub lacks.
        /// </summary>
        int Value { get { return hidden ^ key; } }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.Value; }
        public static ObscuredInt operator ++(ObscuredInt value) { return new ObscuredInt(value.Value + 1); }
        public static ObscuredInt operator --(ObscuredInt value) { return new ObscuredInt(value.Value - 1); }
        public bool Equals(ObscuredInt other) { return Value == other.Value; }
        public int CompareTo(ObscuredInt other) { return Value.CompareTo(other.Value); }
        public override bool Equals(object obj) { return obj is ObscuredInt o && Equals(o) || obj is int i && Value == i; }
        public override int GetHashCode() { return Value.GetHashCode(); }
        public override string ToString() { return Value.ToString(); }
        public string ToString(string format) { return Value.ToString(format); }
    }

    public class ObscuredIntConverter : JsonConverter<ObscuredInt>
    {
        public override void WriteJson(JsonWriter writer, ObscuredInt value, JsonSerializer serializer) { writer.WriteValue((int)value); }
        public override ObscuredInt ReadJson(JsonReader reader, Type objectType, ObscuredInt existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            return reader.Value == null ? 0 : Convert.ToInt32(reader.Value);
        }
    }
}
