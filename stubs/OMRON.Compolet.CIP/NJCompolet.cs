// Stand-in for OMRON.Compolet.CIP, the driver of an NJ controller (a device, not to be had here):
// only the members that EncapsulationCompoletNJ.DataTransfer calls. The controller is its
// variable table, variables.txt beside this assembly, loaded when Active is set to true.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace OMRON.Compolet.CIP
{
    public enum ConnectionType { UCMM, Class3 }

    /// <summary>Timer to BCD_Long are the controller's own kinds; the rest are CIP type codes.</summary>
    public enum VariableType
    {
        Timer = 1, Counter = 2, Channel = 3, BCD = 4, BCD_Long = 5,
        Struct = 0xA2,
        Bool = 0xC1, SInt = 0xC2, Int = 0xC3, DInt = 0xC4, LInt = 0xC5,
        USInt = 0xC6, UInt = 0xC7, UDInt = 0xC8, ULInt = 0xC9, Real = 0xCA, LReal = 0xCB,
        String = 0xD0, Byte = 0xD1, Word = 0xD2
    }

    public class VariableInfo
    {
        public string Name { get; internal set; }
        public VariableType Type { get; internal set; }
        public bool IsArray { get { return Dimension > 0; } }
        public int Dimension { get { return NumberOfElements.Length; } }
        public int[] NumberOfElements { get; internal set; }
        public VariableInfo[] StructMembers { get; internal set; }

        internal Type ClrType
        {
            get
            {
                switch (Type)
                {
                    case VariableType.Bool: return typeof(bool);
                    case VariableType.SInt: return typeof(sbyte);
                    case VariableType.Int: return typeof(short);
                    case VariableType.DInt: return typeof(int);
                    case VariableType.LInt: return typeof(long);
                    case VariableType.USInt:
                    case VariableType.Byte: return typeof(byte);
                    case VariableType.UDInt:
                    case VariableType.BCD_Long: return typeof(uint);
                    case VariableType.ULInt: return typeof(ulong);
                    case VariableType.Real: return typeof(float);
                    case VariableType.LReal: return typeof(double);
                    case VariableType.String: return typeof(string);
                    case VariableType.Struct: return null;
                    default: return typeof(ushort);
                }
            }
        }

        /// <summary>Converts a value to this variable's type; throws when it does not fit.</summary>
        internal object Convert(object value)
        {
            if (ClrType == null || value == null)
                throw new ArgumentException("Variable " + Name + " cannot take this value");
            return System.Convert.ChangeType(value, ClrType, CultureInfo.InvariantCulture);
        }
    }

    public class NJCompolet
    {
        readonly Dictionary<string, VariableInfo> infos = new Dictionary<string, VariableInfo>();
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly List<string> topLevel = new List<string>();
        static readonly Regex Element = new Regex(@"^(.+?)((?:\[\d+\])+)$");

        /// <summary>
        /// ConnectionType is stored and never read in this stub, while the OMRON library uses it to
        /// choose unconnected (UCMM) or connected (Class 3) messaging.
        /// </summary>
        public ConnectionType ConnectionType { get; set; }
        public bool UseRoutePath { get; set; }
        public string PeerAddress { get; set; }
        public int LocalPort { get; set; }
        public string RoutePath { get; set; }
        public bool IsConnected { get; private set; }

        /// <summary>true connects to the controller at PeerAddress, or through RoutePath when UseRoutePath.</summary>
        public bool Active
        {
            get { return IsConnected; }
            set
            {
                if (value && string.IsNullOrEmpty(UseRoutePath ? RoutePath : PeerAddress))
                    throw new InvalidOperationException("No controller address");
                if (value && !IsConnected)
                    Load(Path.Combine(Path.GetDirectoryName(typeof(NJCompolet).Assembly.Location), "variables.txt"));
                IsConnected = value;
            }
        }

        public string[] VariableNames { get { Connected(); return topLevel.ToArray(); } }

        public VariableInfo GetVariableInfo(string name)
        {
            Connected();
            VariableInfo info;
            if (!infos.TryGetValue(name, out info))
                throw new ArgumentException("Unknown variable " + name);
            return info;
        }

        public object ReadVariable(string name)
        {
            Connected();
            object value;
            if (values.TryGetValue(name, out value))
                return value is Array ? ((Array)value).Clone() : value;
            int[] index;
            Array array = Resolve(name, out index);
            return array.GetValue(index);
        }

        public Hashtable ReadVariableMultiple(string[] names)
        {
            var table = new Hashtable();
            foreach (string name in names)
                table[name] = ReadVariable(name);
            return table;
        }

        public void WriteVariable(string name, object value)
        {
            Connected();
            VariableInfo info;
            if (infos.TryGetValue(name, out info) && !info.IsArray && values.ContainsKey(name))
            {
                values[name] = info.Convert(value);
                return;
            }
            int[] index;
            Array array = Resolve(name, out index);
            array.SetValue(infos[Element.Match(name).Groups[1].Value].Convert(value), index);
        }

        void Connected()
        {
            if (!IsConnected)
                throw new InvalidOperationException("Not connected");
        }

        /// <summary>The array and the indexes that an element name like A[1] or A[1][2] stands for.</summary>
        Array Resolve(string name, out int[] index)
        {
            Match m = Element.Match(name);
            object value;
            if (!m.Success || !values.TryGetValue(m.Groups[1].Value, out value) || !(value is Array))
                throw new ArgumentException("Unknown variable " + name);
            index = m.Groups[2].Value.Trim('[', ']').Split(new[] { "][" }, StringSplitOptions.None).Select(int.Parse).ToArray();
            Array array = (Array)value;
            if (index.Length != array.Rank)
                throw new ArgumentException("Unknown variable " + name);
            return array;
        }

        void Load(string file)
        {
            infos.Clear();
            values.Clear();
            topLevel.Clear();
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                    continue;
                string[] f = line.Split(new[] { ';' }, 4);
                var info = new VariableInfo
                {
                    Name = f[0].Substring(f[0].LastIndexOf('.') + 1),
                    Type = (VariableType)Enum.Parse(typeof(VariableType), f[1]),
                    NumberOfElements = f[2].Length == 0 ? new int[0] : f[2].Split('x').Select(int.Parse).ToArray(),
                    StructMembers = new VariableInfo[0]
                };
                infos[f[0]] = info;
                int dot = f[0].LastIndexOf('.');
                if (dot < 0)
                    topLevel.Add(f[0]);
                else
                {
                    VariableInfo parent = infos[f[0].Substring(0, dot)];
                    parent.StructMembers = parent.StructMembers.Concat(new[] { info }).ToArray();
                }
                if (info.Type == VariableType.Struct)
                    continue;
                if (!info.IsArray)
                {
                    values[f[0]] = info.Convert(f[3]);
                    continue;
                }
                Array array = Array.CreateInstance(info.ClrType, info.NumberOfElements);
                string[] items = f[3].Split(',');
                for (int i = 0; i < items.Length; i++)
                    array.SetValue(info.Convert(items[i]), info.Dimension == 1 ? new[] { i } : new[] { i / info.NumberOfElements[1], i % info.NumberOfElements[1] });
                values[f[0]] = array;
            }
        }
    }
}
