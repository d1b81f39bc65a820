/*
 * Declares a COM-visible contract, fixed by its GUID, for a data adapter. Its members cover setup
 * (an IP address with a local port, a route path, an activation call), a connection check, and
 * typed reads and writes of variables by name. There are also methods for listing variable names
 * and fetching variable information.
 */
using System;

namespace EncapsulationCompoletNJ
{ 
    /// <summary>
    /// COM clients bind to this GUID, so changing it breaks clients built against the current
    /// value.
    /// </summary>
    [System.Runtime.InteropServices.Guid("64C8C027-6C04-4ca3-9670-6F76711B4988")]
    public interface DataAdapter
    {
        /// <summary>
        /// Each DispId is the fixed dispatch number that late-bound callers use, so renumbering or
        /// reusing one sends existing calls to a different method.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        bool Initialize();

        [System.Runtime.InteropServices.DispId(2)]
        bool SetIPAndPort(string strIPAddr, int nLocalPort);

        [System.Runtime.InteropServices.DispId(3)]
        bool SetRoutePath(string strRoutePath);

        [System.Runtime.InteropServices.DispId(4)]
        bool IsConnected();

        [System.Runtime.InteropServices.DispId(5)]
        bool ActiveConnetion(int nActiveType, int nConnectionType);

        /// <summary>
        /// This single-name getter returns its value directly and reports success through bRes.
        /// </summary>
        [System.Runtime.InteropServices.DispId(6)]
        Int64 GetIntergerValue(String strVarName, int nDataType, ref bool bRes);

        /// <summary>
        /// The array getters take several names at once, hand values back through an out array and
        /// report success through bRes.
        /// </summary>
        [System.Runtime.InteropServices.DispId(7)]
        int  GetFloatValue(String[] strVarName, int nDataType, out float[] lValue, ref bool bRes);

        [System.Runtime.InteropServices.DispId(8)]
        int  GetStringValue(string[] strVarname, int nDataType, out string[] sValue, ref bool bRes);

        [System.Runtime.InteropServices.DispId(9)]
        bool SetIntergerValue(string strVarName, int nDataType, Int64 lValue);

        [System.Runtime.InteropServices.DispId(10)]
        bool SetFloatValue(string strVarName, int nDataType, float fValue);

        [System.Runtime.InteropServices.DispId(11)]
        bool SetStringValue(string strVarname, string strValue);

        [System.Runtime.InteropServices.DispId(12)]
        string[] GetVariableNames(int nDataType);

        /// <summary>
        /// This member takes no arguments and yields only a bool.
        /// </summary>
        [System.Runtime.InteropServices.DispId(13)]
        bool GetVaribleInfo();

        [System.Runtime.InteropServices.DispId(14)]
        int GetDoubleValue(String[] strVarName, int nDataType, out double[] lValue, ref bool bRes);

        [System.Runtime.InteropServices.DispId(15)]
        bool SetDoubleValue(string strVarName, int nDataType, double dValue);

        [System.Runtime.InteropServices.DispId(16)]
        int GetIntValue(String[] strVarName, int nDataType, out Int64[] iValue, ref bool bRes);

        [System.Runtime.InteropServices.DispId(17)]
        int GetBitValue(String[] strVarName, int nDataType, out bool[] bitValue, ref bool bRes);

        [System.Runtime.InteropServices.DispId(18)]
        int GetByteValue(String[] strVarName, int nDataType, out byte[] bValue, ref bool bRes);  


    }
}
