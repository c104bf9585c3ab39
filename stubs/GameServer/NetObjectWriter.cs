// Part of the stand-in for the game's servers (stubs/GameServer).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace GameServer
{
    /// <summary>
    /// A typed value as the client's NetObject reads it: DBType codes 1..7 (short, int, long,
    /// bool, float, double, string); integers big-endian, float/double little-endian, bool as the
    /// character '1' or '0', strings as an int16 length and UTF-8.
    /// </summary>
    public class NetValue
    {
        private static readonly string[] TypeNames = { "", "short", "int", "long", "bool", "float", "double", "string" };

        public short Type;
        public object Value;

        public NetValue(short type, object value)
        {
            Type = type;
            Value = value;
        }

        /// <summary>Parses "type:value", e.g. "long:500" or "string:abc".</summary>
        public static NetValue Parse(string spec)
        {
            int colon = spec.IndexOf(':');
            string typeName = colon < 0 ? spec : spec.Substring(0, colon);
            string text = colon < 0 ? "" : spec.Substring(colon + 1);
            short type = (short)Array.IndexOf(TypeNames, typeName.ToLowerInvariant());
            CultureInfo inv = CultureInfo.InvariantCulture;
            switch (type)
            {
                case 1: return new NetValue(type, short.Parse(text, inv));
                case 2: return new NetValue(type, int.Parse(text, inv));
                case 3: return new NetValue(type, long.Parse(text, inv));
                case 4: return new NetValue(type, text == "1" || text.ToLowerInvariant() == "true");
                case 5: return new NetValue(type, float.Parse(text, inv));
                case 6: return new NetValue(type, double.Parse(text, inv));
                case 7: return new NetValue(type, text);
            }
            throw new FormatException("unknown value type: " + typeName);
        }

        public static short TypeOf(string typeName)
        {
            short type = (short)Array.IndexOf(TypeNames, typeName.ToLowerInvariant());
            if (type <= 0)
            {
                throw new FormatException("unknown value type: " + typeName);
            }
            return type;
        }
    }

    /// <summary>Builds the NetObject binary data: properties, records, rows and cells.</summary>
    public class NetObjectWriter
    {
        private readonly MemoryStream _ms = new MemoryStream();
        private readonly BinaryWriter _w;

        public NetObjectWriter()
        {
            _w = new BinaryWriter(_ms);
        }

        public byte[] ToArray()
        {
            _w.Flush();
            return _ms.ToArray();
        }

        public NetObjectWriter Short(int v)
        {
            _w.Write((byte)(v >> 8));
            _w.Write((byte)v);
            return this;
        }

        public NetObjectWriter Int(int v)
        {
            Short(v >> 16);
            return Short(v & 0xFFFF);
        }

        public NetObjectWriter Long(long v)
        {
            Int((int)(v >> 32));
            return Int((int)(v & 0xFFFFFFFF));
        }

        public NetObjectWriter Text(string s)
        {
            byte[] b = Encoding.UTF8.GetBytes(s);
            Short(b.Length);
            _w.Write(b);
            return this;
        }

        /// <summary>A value without its type code (record cells, single values).</summary>
        public NetObjectWriter Value(NetValue v)
        {
            switch (v.Type)
            {
                case 1: return Short((short)v.Value);
                case 2: return Int((int)v.Value);
                case 3: return Long((long)v.Value);
                case 4: _w.Write((bool)v.Value ? (byte)'1' : (byte)'0'); return this;
                case 5: _w.Write((float)v.Value); return this;
                case 6: _w.Write((double)v.Value); return this;
                default: return Text((string)v.Value);
            }
        }

        /// <summary>A property entry: name, type code, value (no leading count).</summary>
        public NetObjectWriter Property(string name, NetValue v)
        {
            Text(name);
            Short(v.Type);
            return Value(v);
        }

        /// <summary>A whole object: property count and entries, then record count and records.</summary>
        public static byte[] Object(IList<KeyValuePair<string, NetValue>> props, IList<NetRecord> records)
        {
            NetObjectWriter w = new NetObjectWriter();
            w.Short(props.Count);
            foreach (var p in props)
            {
                w.Property(p.Key, p.Value);
            }
            w.Short(records == null ? 0 : records.Count);
            if (records != null)
            {
                foreach (NetRecord r in records)
                {
                    w.Text(r.Name);
                    w.Short(r.Types.Length);
                    foreach (short t in r.Types)
                    {
                        w.Short(t);
                    }
                    w.Short(r.Rows.Count);
                    foreach (NetValue[] row in r.Rows)
                    {
                        foreach (NetValue cell in row)
                        {
                            w.Value(cell);
                        }
                    }
                }
            }
            return w.ToArray();
        }
    }

    public class NetRecord
    {
        public string Name;
        public short[] Types;
        public List<NetValue[]> Rows = new List<NetValue[]>();

        public NetRecord(string name, params short[] types)
        {
            Name = name;
            Types = types;
        }
    }
}
