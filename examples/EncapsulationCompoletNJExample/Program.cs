/*
 * Drives a DataTransfer through one fixed session and prints every return value rather than
 * checking it. Main sets up the connection first, then lists names per type mask, does single
 * reads, group reads through ReadAll, a run of writes, and a second ReadAll over just the written
 * variables. Names merges type masks into one list for a group reader, and Pairs prints each name
 * beside the value at the same index.
 */
using System;
using EncapsulationCompoletNJ;

namespace EncapsulationCompoletNJExample
{
    /// <summary>
    /// EncapsulationCompoletNJExample ip [port]: uses DataTransfer as a caller would: connects,
    /// lists the variable names per type, reads through each reader, writes through each writer
    /// and reads the values back.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// A name's index i is its mask bit, 1 &lt;&lt; i: Int at index 2 is 0x4, Float at 7 is
        /// 0x80, Double at 9 is 0x200.
        /// </summary>
        static readonly string[] TypeNames = { "Bit", "Byte", "Int", "UInt", "BCD", "Long", "LongBCD", "Float", "String", "Double" };

        static int Main(string[] args)
        {
            string ip = args.Length > 0 ? args[0] : "127.0.0.1";
            int port = args.Length > 1 ? int.Parse(args[1]) : 0;
            DataAdapter plc = new DataTransfer();
            // Shared by the single reads below; the concatenation is evaluated left to right, so
            // each line prints bRes after its call has set it.
            bool bRes = false;

            Console.WriteLine("Initialize: " + plc.Initialize());
            Console.WriteLine("SetIPAndPort " + ip + ":" + port + ": " + plc.SetIPAndPort(ip, port));
            // The second 0 is the value of ConnectionType.UCMM in the OMRON enum, as the label
            // says.
            Console.WriteLine("ActiveConnetion(0, UCMM): " + plc.ActiveConnetion(0, 0));
            Console.WriteLine("IsConnected: " + plc.IsConnected());
            Console.WriteLine("GetVaribleInfo: " + plc.GetVaribleInfo());
            for (int i = 0; i < TypeNames.Length; i++)
                Console.WriteLine("  " + TypeNames[i] + " (0x" + (1 << i).ToString("x") + "): " + string.Join(", ", plc.GetVariableNames(1 << i)));

            // 0xc3 and 0xc1 are VariableType.Int and VariableType.Bool in the OMRON enum; the
            // writes below use 0xc4 DInt, 0xc2 SInt, 0xca Real and 0xcb LReal the same way.
            Console.WriteLine("GetIntergerValue MotorSpeed INT: " + plc.GetIntergerValue("MotorSpeed", 0xc3, ref bRes) + " " + bRes);
            Console.WriteLine("GetIntergerValue RunFlag BOOL: " + plc.GetIntergerValue("RunFlag", 0xc1, ref bRes) + " " + bRes);
            Console.WriteLine("GetValue Matrix[1][2]: " + ((DataTransfer)plc).GetValue("Matrix[1][2]", ref bRes) + " " + bRes);
            // The lists follow ReadAll's parameter order: the integer reader gets the Int, UInt,
            // BCD, Long and LongBCD names (0x4 to 0x40), then Float (0x80), Double (0x200) and
            // String (0x100), which is why the last two masks look swapped.
            ReadAll(plc, new[] { "RunFlag" }, new[] { "StationNo" }, Names(plc, 0x4, 0x8, 0x10, 0x20, 0x40), Names(plc, 0x80), Names(plc, 0x200), Names(plc, 0x100));

            Console.WriteLine("SetIntergerValue MotorSpeed=-300: " + plc.SetIntergerValue("MotorSpeed", 0xc3, -300));
            Console.WriteLine("SetIntergerValue Matrix[0][1]=77: " + plc.SetIntergerValue("Matrix[0][1]", 0xc4, 77));
            Console.WriteLine("SetIntergerValue RunFlag=0: " + plc.SetIntergerValue("RunFlag", 0xc1, 0));
            Console.WriteLine("SetIntergerValue StationNo=200: " + plc.SetIntergerValue("StationNo", 0xc2, 200));
            Console.WriteLine("SetFloatValue Temps[2]=30.5: " + plc.SetFloatValue("Temps[2]", 0xca, 30.5f));
            Console.WriteLine("SetDoubleValue Position=-2.25: " + plc.SetDoubleValue("Position", 0xcb, -2.25));
            Console.WriteLine("SetStringValue Recipe.Name=Night: " + plc.SetStringValue("Recipe.Name", "Night"));
            // 70000 is above 32767, the largest 16-bit INT value, so this line shows what a write
            // that cannot fit returns.
            Console.WriteLine("SetIntergerValue MotorSpeed=70000 (too big for INT): " + plc.SetIntergerValue("MotorSpeed", 0xc3, 70000));
            Console.WriteLine("SetStringValue NoSuchVar: " + plc.SetStringValue("NoSuchVar", "x"));
            Console.WriteLine("read back:");
            ReadAll(plc, new[] { "RunFlag" }, new[] { "StationNo" }, new[] { "MotorSpeed", "Matrix[0][1]" }, new[] { "Temps[2]" }, new[] { "Position" }, new[] { "Recipe.Name" });
            return 0;
        }

        static string[] Names(DataAdapter plc, params int[] types)
        {
            var names = new System.Collections.Generic.List<string>();
            foreach (int type in types)
                names.AddRange(plc.GetVariableNames(type));
            return names.ToArray();
        }

        static void ReadAll(DataAdapter plc, string[] bitNames, string[] byteNames, string[] intNames, string[] floatNames, string[] doubleNames, string[] stringNames)
        {
            bool bRes = false;
            bool[] bits;
            byte[] bytes;
            long[] ints;
            float[] floats;
            double[] doubles;
            string[] texts;
            Console.WriteLine("  GetBitValue: " + plc.GetBitValue(bitNames, 0, out bits, ref bRes) + " -> " + Pairs(bitNames, bits));
            Console.WriteLine("  GetByteValue: " + plc.GetByteValue(byteNames, 0, out bytes, ref bRes) + " -> " + Pairs(byteNames, bytes));
            Console.WriteLine("  GetIntValue: " + plc.GetIntValue(intNames, 0, out ints, ref bRes) + " -> " + Pairs(intNames, ints));
            Console.WriteLine("  GetFloatValue: " + plc.GetFloatValue(floatNames, 0, out floats, ref bRes) + " -> " + Pairs(floatNames, floats));
            Console.WriteLine("  GetDoubleValue: " + plc.GetDoubleValue(doubleNames, 0, out doubles, ref bRes) + " -> " + Pairs(doubleNames, doubles));
            Console.WriteLine("  GetStringValue: " + plc.GetStringValue(stringNames, 0, out texts, ref bRes) + " -> " + Pairs(stringNames, texts));
        }

        /// <summary>
        /// values[i] is paired with names[i], so values needs at least as many entries as names or
        /// indexing throws; names {"A","B"} with values {1,2} give "A=1 B=2 ", trailing space
        /// included, and empty names give "".
        /// </summary>
        static string Pairs<T>(string[] names, T[] values)
        {
            string text = "";
            for (int i = 0; i < names.Length; i++)
                text += names[i] + "=" + values[i] + " ";
            return text;
        }
    }
}
