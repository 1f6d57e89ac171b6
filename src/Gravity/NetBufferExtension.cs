using System;
using System.Collections.Generic;
using Gravity.DataBinding;
using Lidgren.Network;
using Newtonsoft.Json;

namespace Gravity
{
    /// <summary>
    /// Wire forms NetBuffer has no writer for: dates, nested messages, dictionary deltas and whole
    /// objects.
    /// </summary>
    public static class NetBufferExtension
    {
        #region DateTime
        /// <summary>
        /// Sent as its ticks (a long); the Kind is not sent and reads back Unspecified.
        /// </summary>
        public static void Write(this NetBuffer buffer, DateTime value)
        {
            buffer.Write(value.Ticks);
        }

        public static DateTime ReadDateTime(this NetBuffer buffer)
        {
            return new DateTime(buffer.ReadInt64());
        }
        #endregion

        #region Nested messages
        /// <summary>
        /// A nested message is written in place, with its own dirty mask, so an unchanged one costs
        /// its empty mask.
        /// </summary>
        public static void WriteMessage(NetBuffer buffer, IMessage message)
        {
            message.Serialize(buffer);
        }

        /// <summary>
        /// Fills the existing message in place.
        /// </summary>
        public static void ReadMessage(NetBuffer buffer, IMessage message)
        {
            message.Deserialize(buffer);
        }
        #endregion

        #region Dictionary delta
        /// <summary>
        /// Writes the changes of current since lastSent, then makes lastSent a copy of current.
        /// Layout: removed count and keys; then entry count and, per entry, key and message. An
        /// entry absent from lastSent (or replaced by another object) is sent whole; an entry sent
        /// before is sent as its own delta, a zero mask when unchanged.
        /// </summary>
        public static void WriteMessageDictionaryDelta<TKey, TValue>(NetBuffer buffer, ObservableDictionary<TKey, TValue> current, Dictionary<TKey, TValue> lastSent)
            where TValue : MarkableObject, IMessage, new()
        {
            var removed = new List<TKey>();
            foreach (var key in lastSent.Keys)
            {
                if (!current.ContainsKey(key))
                {
                    removed.Add(key);
                }
            }

            buffer.Write(removed.Count);
            foreach (var key in removed)
            {
                WriteKey(buffer, key);
            }

            buffer.Write(current.Count);
            foreach (var pair in current)
            {
                TValue sent;
                if (!lastSent.TryGetValue(pair.Key, out sent) || !ReferenceEquals(sent, pair.Value))
                {
                    // New to the other side: every field is flagged, so the entry arrives whole.
                    ((IMarkable)pair.Value).DirtyFlags = -1;
                }

                WriteKey(buffer, pair.Key);
                pair.Value.Serialize(buffer);
            }

            lastSent.Clear();
            foreach (var pair in current)
            {
                lastSent.Add(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Applies a delta in place: removed keys are dropped, known keys read into their existing
        /// object, unknown keys into a new one that is then added. Entries the delta does not name
        /// keep their values.
        /// </summary>
        public static void ReadMessageDictionaryDelta<TKey, TValue>(NetBuffer buffer, ObservableDictionary<TKey, TValue> target)
            where TValue : MarkableObject, IMessage, new()
        {
            int removedCount = buffer.ReadInt32();
            for (int i = 0; i < removedCount; i++)
            {
                target.Remove(ReadKey<TKey>(buffer));
            }

            int count = buffer.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                TKey key = ReadKey<TKey>(buffer);
                TValue value;
                if (target.TryGetValue(key, out value))
                {
                    value.Deserialize(buffer);
                }
                else
                {
                    value = new TValue();
                    value.Deserialize(buffer);
                    target.Add(key, value);
                }
            }
        }

        /// <summary>
        /// Dictionary keys are ints or strings.
        /// </summary>
        private static void WriteKey<TKey>(NetBuffer buffer, TKey key)
        {
            object boxed = key;
            if (boxed is int)
            {
                buffer.Write((int)boxed);
            }
            else if (boxed is string)
            {
                buffer.Write((string)boxed);
            }
            else
            {
                throw new NotSupportedException("Unsupported dictionary key type " + typeof(TKey));
            }
        }

        private static TKey ReadKey<TKey>(NetBuffer buffer)
        {
            if (typeof(TKey) == typeof(int))
            {
                return (TKey)(object)buffer.ReadInt32();
            }

            if (typeof(TKey) == typeof(string))
            {
                return (TKey)(object)buffer.ReadString();
            }

            throw new NotSupportedException("Unsupported dictionary key type " + typeof(TKey));
        }
        #endregion

        #region Objects
        /// <summary>
        /// Sent as JSON text. Types with get-only properties read back through their constructor,
        /// whose parameters are matched to the properties by name.
        /// </summary>
        public static void WriteObject(this NetBuffer buffer, object value)
        {
            buffer.Write(JsonConvert.SerializeObject(value));
        }

        public static object ReadObject(this NetBuffer buffer, Type type)
        {
            return JsonConvert.DeserializeObject(buffer.ReadString(), type);
        }
        #endregion
    }
}
