// Stand-in for the FSL.SimConnect wrapper and for the flight simulator behind it, which can't be had
// here. Client data is laid out as the add-on in the simulator would receive it and kept in memory.
// The simulator itself is a plain stand-in: its aircraft carries eight lamps.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace FSL.SimConnect {
    /// <summary>Names the client data area that a class is sent to.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ClientDataStructAttribute : Attribute {
        public ClientDataStructAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }

    /// <summary>Places a field or property in its area by index; a string takes its size in bytes.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ClientDataItemAttribute : Attribute {
        public ClientDataItemAttribute(int index) : this(index, 4) { }
        public ClientDataItemAttribute(int index, int size) { Index = index; Size = size; }
        public int Index { get; private set; }
        public int Size { get; private set; }
    }

    public class SimConnectClient {
        private const int LampsOfTheAircraft = 8;

        private readonly Dictionary<string, byte[]> m_areas = new Dictionary<string, byte[]>();
        private bool m_connected;

        /// <summary>Connects to the simulator, which reports its lamps in the SpotLightRequest area.</summary>
        public void Open(string appName) {
            m_areas["SpotLightRequest"] = BitConverter.GetBytes(LampsOfTheAircraft);
            m_connected = true;
        }

        public bool IsConnected() { return m_connected; }

        /// <summary>Writes the object's items into its area: Int32 and float in 4 bytes, a string in its size, zero-padded.</summary>
        public void SetClientData(object data) {
            List<byte> area = new List<byte>();
            foreach (MemberInfo member in Items(data)) {
                int size = member.GetCustomAttribute<ClientDataItemAttribute>().Size;
                object value = member is FieldInfo ? ((FieldInfo)member).GetValue(data) : ((PropertyInfo)member).GetValue(data);
                byte[] bytes = value is string ? Encoding.ASCII.GetBytes((string)value)
                    : value is float ? BitConverter.GetBytes((float)value)
                    : value == null ? new byte[0] : BitConverter.GetBytes((int)value);
                area.AddRange(bytes.Take(size));
                area.AddRange(new byte[Math.Max(0, size - bytes.Length)]);
            }
            m_areas[AreaName(data)] = area.ToArray();
        }

        /// <summary>Fills the object back from its area; false when that area was never written.</summary>
        public bool RequestClientData(object data) {
            byte[] area;
            if (!m_areas.TryGetValue(AreaName(data), out area))
                return false;
            int offset = 0;
            foreach (MemberInfo member in Items(data)) {
                int size = member.GetCustomAttribute<ClientDataItemAttribute>().Size;
                Type type = member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
                object value = type == typeof(string) ? Encoding.ASCII.GetString(area, offset, size).Split('\0')[0]
                    : type == typeof(float) ? (object)BitConverter.ToSingle(area, offset)
                    : BitConverter.ToInt32(area, offset);
                if (member is FieldInfo)
                    ((FieldInfo)member).SetValue(data, value);
                else
                    ((PropertyInfo)member).SetValue(data, value);
                offset += size;
            }
            return true;
        }

        private static string AreaName(object data) {
            return data.GetType().GetCustomAttribute<ClientDataStructAttribute>().Name;
        }

        private static IEnumerable<MemberInfo> Items(object data) {
            return data.GetType().GetMembers()
                .Where(m => m.IsDefined(typeof(ClientDataItemAttribute)))
                .OrderBy(m => m.GetCustomAttribute<ClientDataItemAttribute>().Index);
        }
    }
}
