/*
 * These tests drive DataTransfer as a caller would. Each test builds a connection with Initialize,
 * then SetIPAndPort or SetRoutePath, then ActiveConnetion. It then checks the connection state,
 * the variable names grouped by type flag, every reader, every writer read back, and how missing
 * names, unfit values and unknown type codes are reported. Connected is the shared setup, and the
 * values asserted are the ones the variable table is expected to hold.
 */
using System.Linq;
using Xunit;

namespace EncapsulationCompoletNJ.Tests
{
    /// <summary>
    /// DataTransfer, as a caller uses it, on the OMRON.Compolet.CIP stand-in and its variable table.
    /// </summary>
    public class DataTransferTests
    {
        /// <summary>
        /// These are the one-bit type flags given to GetVariableNames; each call asks for one
        /// group, and BYTE is expected to name no variable.
        /// </summary>
        const int BIT = 0x1, BYTE = 0x2, INT = 0x4, UINT = 0x8, BCD = 0x10, LONG = 0x20, LONGBCD = 0x40, FLOAT = 0x80, STRING = 0x100, DOUBLE = 0x200;

        /// <summary>
        /// Each step is asserted true, so a later failure in a test cannot come from a connection
        /// that silently failed to open.
        /// </summary>
        static DataTransfer Connected()
        {
            var plc = new DataTransfer();
            Assert.True(plc.Initialize());
            Assert.True(plc.SetIPAndPort("127.0.0.1", 0));
            Assert.True(plc.ActiveConnetion(0, 0));
            return plc;
        }

        [Fact]
        public void ConnectsByAddressAndByRoutePath()
        {
            Assert.True(Connected().IsConnected());

            var plc = new DataTransfer();
            plc.Initialize();
            // An empty route path is expected to be refused, and a valid path set afterwards on
            // the same object is still accepted.
            Assert.False(plc.SetRoutePath(""));
            Assert.True(plc.SetRoutePath("2%127.0.0.1\\1%0"));
            Assert.True(plc.ActiveConnetion(1, 1));
            Assert.True(plc.IsConnected());
        }

        [Fact]
        public void UnknownConnectionTypeGivesFalseAndNoConnection()
        {
            var plc = new DataTransfer();
            plc.Initialize();
            plc.SetIPAndPort("127.0.0.1", 0);
            // A second argument of 2 is expected to fail and leave IsConnected false; with no
            // connection, GetVaribleInfo is expected to fail as well.
            Assert.False(plc.ActiveConnetion(0, 2));
            Assert.False(plc.IsConnected());
            Assert.False(plc.GetVaribleInfo());
        }

        [Fact]
        public void VariableNamesAreSortedByTypeFlag()
        {
            DataTransfer plc = Connected();
            Assert.True(plc.GetVaribleInfo());
            Assert.Equal(new[] { "RunFlag" }, plc.GetVariableNames(BIT));
            Assert.Empty(plc.GetVariableNames(BYTE));
            // Array and structure members are listed one name per element under their element
            // type, in the order asserted; for example, Matrix gives six LONG names, from [0][0]
            // to [1][2].
            Assert.Equal(new[] { "MotorSpeed", "Recipe.Steps[0]", "Recipe.Steps[1]", "Recipe.Steps[2]", "Recipe.Steps[3]" }, plc.GetVariableNames(INT));
            Assert.Equal(new[] { "Setpoint", "StatusWord", "CycleTimer", "PartCounter", "IOChannel" }, plc.GetVariableNames(UINT));
            Assert.Equal(new[] { "DisplayCode" }, plc.GetVariableNames(BCD));
            Assert.Equal(new[] { "TotalCount", "Matrix[0][0]", "Matrix[0][1]", "Matrix[0][2]", "Matrix[1][0]", "Matrix[1][1]", "Matrix[1][2]" }, plc.GetVariableNames(LONG));
            Assert.Equal(new[] { "LongCode" }, plc.GetVariableNames(LONGBCD));
            Assert.Equal(new[] { "Temperature", "Temps[0]", "Temps[1]", "Temps[2]", "Recipe.Speed" }, plc.GetVariableNames(FLOAT));
            Assert.Equal(new[] { "Operator", "Recipe.Name" }, plc.GetVariableNames(STRING));
            Assert.Equal(new[] { "Position" }, plc.GetVariableNames(DOUBLE));
            // StationNo is read as a byte in EachReaderGivesTheTableValues, yet no flag lists it,
            // and the BYTE list is empty.
            Assert.DoesNotContain(new[] { BIT, INT, UINT, BCD, LONG, LONGBCD, FLOAT, STRING, DOUBLE }.SelectMany(plc.GetVariableNames), n => n == "StationNo");
        }

        [Fact]
        public void EachReaderGivesTheTableValues()
        {
            DataTransfer plc = Connected();
            bool bRes = false;
            // bRes is passed by ref and starts false, so the following True shows that the read
            // set it.
            Assert.Equal(-120, plc.GetIntergerValue("MotorSpeed", 0xc3, ref bRes));
            Assert.True(bRes);
            Assert.Equal(6, plc.GetValue("Matrix[1][2]", ref bRes));
            // 9223372036854775809 does not fit in a long, and unchecked wraps it to
            // -9223372036854775807, the value expected for AlarmMask.
            Assert.Equal(unchecked((long)9223372036854775809UL), plc.GetIntergerValue("AlarmMask", 0xd4, ref bRes));

            bool[] bits;
            // The array readers return how many names they read and fill the out array in name
            // order; the second argument is 0 in every call here.
            Assert.Equal(1, plc.GetBitValue(new[] { "RunFlag" }, 0, out bits, ref bRes));
            Assert.Equal(new[] { true }, bits);
            byte[] bytes;
            Assert.Equal(1, plc.GetByteValue(new[] { "StationNo" }, 0, out bytes, ref bRes));
            Assert.Equal(new byte[] { 12 }, bytes);
            long[] ints;
            // A single call mixes an INT member, the LONGBCD LongCode and a LONG member, and gives
            // 30, 12345678 and 2.
            Assert.Equal(3, plc.GetIntValue(new[] { "Recipe.Steps[2]", "LongCode", "Matrix[0][1]" }, 0, out ints, ref bRes));
            Assert.Equal(new long[] { 30, 12345678, 2 }, ints);
            float[] floats;
            Assert.Equal(2, plc.GetFloatValue(new[] { "Temps[2]", "Recipe.Speed" }, 0, out floats, ref bRes));
            Assert.Equal(new[] { 22.25f, 1.5f }, floats);
            double[] doubles;
            Assert.Equal(1, plc.GetDoubleValue(new[] { "Position" }, 0, out doubles, ref bRes));
            Assert.Equal(new[] { 1234.5678 }, doubles);
            string[] texts;
            Assert.Equal(2, plc.GetStringValue(new[] { "Operator", "Recipe.Name" }, 0, out texts, ref bRes));
            Assert.Equal(new[] { "Smith", "Default" }, texts);
        }

        [Fact]
        public void EachWriterIsReadBack()
        {
            DataTransfer plc = Connected();
            bool bRes = false;
            // Each write is expected to return true and is checked by reading the same name back
            // with the reader of its kind.
            Assert.True(plc.SetIntergerValue("Matrix[0][1]", 0xc4, 77));
            Assert.Equal(77, plc.GetIntergerValue("Matrix[0][1]", 0xc4, ref bRes));
            Assert.True(plc.SetFloatValue("Recipe.Speed", 0xca, 2.75f));
            float[] floats;
            plc.GetFloatValue(new[] { "Recipe.Speed" }, 0, out floats, ref bRes);
            Assert.Equal(2.75f, floats[0]);
            Assert.True(plc.SetDoubleValue("Position", 0xcb, -2.25));
            double[] doubles;
            plc.GetDoubleValue(new[] { "Position" }, 0, out doubles, ref bRes);
            Assert.Equal(-2.25, doubles[0]);
            Assert.True(plc.SetStringValue("Recipe.Name", "Night"));
            string[] texts;
            plc.GetStringValue(new[] { "Recipe.Name" }, 0, out texts, ref bRes);
            Assert.Equal("Night", texts[0]);
        }

        [Fact]
        public void MissingNamesMisfitValuesAndTypeCodes()
        {
            DataTransfer plc = Connected();
            // bRes starts true, so the False that follows shows the reader cleared it for a
            // missing name.
            bool bRes = true;
            Assert.Equal(0, plc.GetIntergerValue("NoSuchVar", 0xc3, ref bRes));
            Assert.False(bRes);
            long[] ints;
            // One missing name among several makes the whole array read return 0, not a partial
            // count of 1.
            Assert.Equal(0, plc.GetIntValue(new[] { "MotorSpeed", "NoSuchVar" }, 0, out ints, ref bRes));
            // Temps is listed only as [0] to [2], so Temps[3] is treated as missing.
            Assert.Equal(0, plc.GetIntValue(new[] { "Temps[3]" }, 0, out ints, ref bRes));

            // An unrecognised type code gives 0 but leaves bRes true, unlike a missing name.
            Assert.Equal(0, plc.GetIntergerValue("TotalCount", 0x99, ref bRes));
            Assert.True(bRes);
            // RunFlag reads 1 through this code, accepts a write of 0, and then reads 0.
            Assert.Equal(1, plc.GetIntergerValue("RunFlag", 0xc1, ref bRes));
            Assert.True(plc.SetIntergerValue("RunFlag", 0xc1, 0));
            Assert.Equal(0, plc.GetIntergerValue("RunFlag", 0xc1, ref bRes));

            // Refused writes: 70000 to MotorSpeed, text to the FLOAT variable Temperature, and a
            // name not in the table; the final read shows that MotorSpeed still holds -120.
            Assert.False(plc.SetIntergerValue("MotorSpeed", 0xc3, 70000));
            Assert.False(plc.SetStringValue("Temperature", "warm"));
            Assert.False(plc.SetStringValue("NoSuchVar", "x"));
            Assert.Equal(-120, plc.GetIntergerValue("MotorSpeed", 0xc3, ref bRes));
        }
    }
}
