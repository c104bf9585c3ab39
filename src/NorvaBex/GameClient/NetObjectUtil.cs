/*
 * Decodes a binary snapshot into Lua tables: a property block of named, self-typed values, then a
 * record block where each record has a name, a column type list and rows of values. Integer
 * lengths, counts and values are read little-endian and passed through
 * IPAddress.HostToNetworkOrder, so on a little-endian host they come off the wire as big-endian;
 * floats and doubles are read unswapped. Record and row tables are made by the Lua-side
 * RecordCreator and TableCreator delegates, which must be assigned before any record is parsed.
 */
using System.IO;
using System.Text;
using XLua;
using System.Net;

namespace NorvaBex.GameClient
{
	public class NetObjectUtil
	{
		/// <summary>
		/// Invoking either delegate while it is unassigned throws NullReferenceException.
		/// </summary>
		public static RecordCreatorDelegate RecordCreator;
		public static TableCreatorDelegate TableCreator;

		/// <summary>
		/// Expects the data to start with the property count, followed directly by the record
		/// block.
		/// </summary>
		public static LuaTable BuildNetObject (LuaTable lua, byte[] data)
		{
			MemoryStream stream = new MemoryStream (data);
			BinaryReader reader = new BinaryReader (stream);

			ParseProperty (stream, reader, lua);

			ParseRecord (stream, reader, lua);

			return lua;
		}

		/// <summary>
		/// The caller supplies the property count, so the data holds only name and value pairs.
		/// </summary>
		public static LuaTable BuildSyncProperty (LuaTable lua, int count, byte[] data)
		{
			MemoryStream stream = new MemoryStream (data);
			BinaryReader reader = new BinaryReader (stream);

			ParseProperty (stream, reader, lua, count);

			return lua;
		}

		/// <summary>
		/// The caller supplies the record count; the target table must already hold a "records"
		/// table.
		/// </summary>
		public static LuaTable BuildRecord (LuaTable lua, int count, byte[] data)
		{
			MemoryStream stream = new MemoryStream (data);
			BinaryReader reader = new BinaryReader (stream);

			ParseRecord (stream, reader, lua, count);

			return lua;
		}

		/// <summary>
		/// Reads the column types and count back from the Lua record table's "raw_types" and
		/// "colSize" fields.
		/// </summary>
		public static LuaTable BuildRecordRow (LuaTable record, LuaTable row, byte[] data)
		{
			short[] types = record.Get<string, short[]> ("raw_types");
			int colSize = record.Get<string, int> ("colSize");
			return BuildRecordRow (types, row, colSize, data);
		}

		/// <summary>
		/// Fills row positions 1 to colSize, matching Lua's one-based arrays.
		/// </summary>
		public static LuaTable BuildRecordRow (short[] types, LuaTable row, int colSize, byte[] data)
		{
			MemoryStream stream = new MemoryStream (data);
			BinaryReader reader = new BinaryReader (stream);

			for (int c = 0; c < colSize; c++) {
				row.Set (c + 1, ReadValue (reader, types [c]));
			}

			return row;
		}

		public static object BuildRecordCellValue (int type, byte[] data)
		{
			MemoryStream stream = new MemoryStream (data);
			BinaryReader reader = new BinaryReader (stream);
			return ReadValue (reader, type);
		}

		static LuaTable ParseProperty (MemoryStream stream, BinaryReader reader, LuaTable lua)
		{
			//property length
			short count = IPAddress.HostToNetworkOrder (reader.ReadInt16 ());
			// Each property is a two-byte name length, the UTF-8 name, a two-byte type code and
			// the value.
			return ParseProperty (stream, reader, lua, count);
		}

		static LuaTable ParseProperty (MemoryStream stream, BinaryReader reader, LuaTable lua, int count)
		{
			//key + value
			for (int i = 0; i < count; i++) {
				short pLength = IPAddress.HostToNetworkOrder (reader.ReadInt16 ());
				byte[] bName = reader.ReadBytes (pLength);
				string name = Encoding.UTF8.GetString (bName);
				object value = ReadValueAutoGetType (reader);
				lua.Set (name, value);
			}

			return lua;
		}

		static LuaTable ParseRecord (MemoryStream stream, BinaryReader reader, LuaTable lua)
		{
			//record length
			short rc = IPAddress.HostToNetworkOrder (reader.ReadInt16 ());
			return ParseRecord (stream, reader, lua, rc);
		}

		static LuaTable ParseRecord (MemoryStream stream, BinaryReader reader, LuaTable lua, int rc)
		{
			// Each parsed record is stored in this table under its name, replacing any record of
			// the same name.
			LuaTable luaRecords = lua.Get<LuaTable> ("records");

			for (int i = 0; i < rc; i++) {
				short rLength = IPAddress.HostToNetworkOrder (reader.ReadInt16 ());
				byte[] bRName = reader.ReadBytes (rLength);
				string rName = Encoding.UTF8.GetString (bRName);

				//column size
				int cc = IPAddress.HostToNetworkOrder (reader.ReadInt16 ());
				short[] types = new short[cc];
				for (int j = 0; j < cc; j++) {
					// One type code per column; each row then holds exactly cc values in this
					// order.
					types [j] = IPAddress.HostToNetworkOrder (reader.ReadInt16 ());
				}
				LuaTable luaRecord = RecordCreator (rName, types);

				//row size
				int rowCount = IPAddress.HostToNetworkOrder (reader.ReadInt16 ());
				// AddRow is fetched once per record and called with the record as its first
				// argument, as a Lua method call would pass it.
				AddRowDelegate funAddRow = luaRecord.Get<AddRowDelegate> ("AddRow");
				for (int j = 0; j < rowCount; j++) {
					LuaTable luaRow = TableCreator ();
					for (int k = 0; k < cc; k++) {
						object value = ReadValue (reader, types [k]);
						// Columns go to keys 1 to cc.
						luaRow.Set (k + 1, value);
					}

					funAddRow (luaRecord, luaRow);
				}

				// A record with zero rows is still stored.
				luaRecords.Set (rName, luaRecord);
			}

			return lua;
		}

		static object ReadValue (BinaryReader reader, int type)
		{
			object value = null;
			// An unknown type code yields null and reads no bytes.
			switch (type) {
			case (int)DBType.DBT_SHORT:
				value = IPAddress.HostToNetworkOrder (reader.ReadInt16 ());
				break;
			case (int)DBType.DBT_INT:
				value = IPAddress.HostToNetworkOrder (reader.ReadInt32 ());
				break;
			case (int)DBType.DBT_LONG:
				value = IPAddress.HostToNetworkOrder (reader.ReadInt64 ());
				break;
			case (int)DBType.DBT_BOOL:
				// True only when the byte is the ASCII character '1'; any other byte gives false.
				value = reader.ReadByte () == '1' ? true : false;
				break;
			case (int)DBType.DBT_FLOAT:
				value = reader.ReadSingle ();
				break;
			case (int)DBType.DBT_DOUBLE:
				value = reader.ReadDouble ();
				break;
			// Strings carry a two-byte length followed by UTF-8 bytes.
			case (int)DBType.DBT_STRING:
				short vLength = IPAddress.HostToNetworkOrder (reader.ReadInt16 ());
				byte[] bValue = reader.ReadBytes (vLength);
				value = Encoding.UTF8.GetString (bValue);
				break;
			}
			return value;
		}

		static object ReadValueAutoGetType (BinaryReader reader)
		{
			short type = IPAddress.HostToNetworkOrder (reader.ReadInt16 ());
			return ReadValue (reader, type);
		}

		[CSharpCallLua]
		public delegate LuaTable RecordCreatorDelegate (string name, short[] types);

		[CSharpCallLua]
		public delegate LuaTable TableCreatorDelegate ();

		[CSharpCallLua]
		public delegate void AddRowDelegate (object a, object b);

		[CSharpCallLua]
		public delegate void AddRecordDelegate (LuaTable self, string name, LuaTable record);
	}
}
