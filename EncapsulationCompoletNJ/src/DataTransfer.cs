/*
 * Wraps one NJCompolet connection to an NJ controller so callers can connect, read and write
 * controller variables by name, and list the controller's variables grouped by data type. A caller
 * first runs Initialize, then SetIPAndPort or SetRoutePath, then ActiveConnetion, which copies the
 * stored settings onto the compolet and activates it; the connection, read and write methods all
 * work through that one compolet object. Reads come in two forms: single-variable reads through
 * GetValue and GetIntergerValue, which report failure through a ref flag, and batch reads that
 * fetch a whole name array in one ReadVariableMultiple call and return a count, 0 on failure.
 * GetVaribleInfo walks the connected controller's variable table, expands arrays and struct
 * members into element names, and files each name of a handled type into a per-type list;
 * GetVariableNames then hands out a copy of one list, chosen by a flag value. Writes pass the
 * value straight to WriteVariable and turn any exception into false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections;
using OMRON.Compolet.CIP;

namespace EncapsulationCompoletNJ
{
     /// <summary>
     /// Adapter around a single NJCompolet instance; the GUID attribute gives the class a fixed
     /// identity when it is exposed through COM interop. The connection settings and the per-type
     /// name lists are instance state, so each DataTransfer holds its own connection and its own
     /// catalogue of names.
     /// </summary>
     [System.Runtime.InteropServices.Guid("DB42967B-8EBB-4886-A87E-761C626A8323")]
    public class DataTransfer : DataAdapter
    {
        /// <summary>
        /// Small codes for GetIntergerValue's nDataType; they sit well below the 0xa0 to 0xd4 range
        /// of the codes that follow, so both groups can share that one switch without two cases
        /// having the same value.
        /// </summary>
        const int DATATYPE_TIMER = 1;
        const int DATATYPE_COUNTER = 2;
        const int DATATYPE_CHANNEL = 3;
        const int DATATYPE_UINT_BCD = 4;
        const int DATATYPE_UDINT_BCD = 5;
        const int DATATYPE_ULINT_BCD = 6; 

        /// <summary>
        /// Codes from 0xc1 upward; GetIntergerValue has cases for BOOL, BYTE, INT, DINT, UINT,
        /// UDINT, WORD, DWORD and LWORD from this group.
        /// </summary>
        const int DATATYPE_BOOL = 0x000000c1;
        const int DATATYPE_BYTE = 0x000000c2;
        const int DATATYPE_INT = 0x000000c3;
        const int DATATYPE_DINT = 0x000000c4;
        const int DATATYPE_LINT = 0x000000c5;

        const int DATATYPE_UINT = 0x000000c7;
        const int DATATYPE_UDINT = 0x000000c8;
        const int DATATYPE_ULINT = 0x000000c9;

        const int DATATYPE_REAL = 0x000000ca;
        const int DATATYPE_LREAL = 0x000000cb;
        const int DATATYPE_DOUBLE = 0x000000cc;

        const int DATATYPE_STRING = 0x000000d0;
        const int DATATYPE_WORD = 0x000000d2;
        const int DATATYPE_DWORD = 0x000000d3;
        const int DATATYPE_LWORD = 0x000000d4;

        /// <summary>
        /// The struct test in GetVaribleInfo and addStructMemberToList succeeds only when the
        /// library's VariableType value cast to int equals DATATYPE_STRUCT.
        /// </summary>
        const int DATATYPE_ASTRUCT = 0x000000a0;
        const int DATATYPE_STRUCT = 0x000000a2;
        const int DATATYPE_ARRAY = 0x000000a3;

        //定义读取子Type
        //NJ控制器的值没有特定的数据类型CIP可以定义：bit，Byte，Int，UInt，BCD，Long，LongBCD，Float，Double，String

        const int BIT_DATATYPE = 0x00000001;
        /// <summary>
        /// These flags, from BIT_DATATYPE above through DOUBLE_DATATYPE, each have a single bit
        /// set, but GetVariableNames matches them one exact value at a time, so a combined request
        /// such as BIT_DATATYPE | BYTE_DATATYPE (0x3) matches no case and gets an empty array.
        /// </summary>
        const int BYTE_DATATYPE = 0x00000002;
        const int INT_DATATYPE = 0x00000004;
        const int UINT_DATATYPE = 0x00000008;
        const int BCD_DATATYPE = 0x00000010;
        const int LONG_DATATYPE = 0x00000020;
        const int LONGBCD_DATATYPE = 0x00000040;
        const int FLOAT_DATATYPE = 0x00000080;
        const int STRING_DATATYPE = 0x00000100;
        const int DOUBLE_DATATYPE = 0x00000200;

        /// <summary>
        /// The one library object behind every connection, read and write call. It is null until
        /// Initialize runs, and methods that use it outside a try, such as IsConnected,
        /// GetVaribleInfo and ActiveConnetion with a valid connection type, throw
        /// NullReferenceException if called before then.
        /// </summary>
        internal OMRON.Compolet.CIP.NJCompolet objNJCompolet;
        /// <summary>
        /// Address and port stored by SetIPAndPort; they reach the compolet only when
        /// ActiveConnetion runs with nActiveType 0.
        /// </summary>
        public string m_strIPAddress;
        public int m_nPort;
        /// <summary>
        /// Route path stored by SetRoutePath and applied only by ActiveConnetion with nActiveType
        /// 1.
        /// </summary>
        public string m_strRoutePath;
        /// <summary>
        /// Backing field reused by GetVariableNames; each call replaces it with a fresh array, so
        /// an array handed out earlier is not changed by a later call.
        /// </summary>
        private string[] VarNames;
        /// <summary>
        /// Name lists, one per type group, filled by GetVaribleInfo and addStructMemberToList and
        /// read by GetVariableNames. This class only appends to them and never clears them, so
        /// running GetVaribleInfo twice lists every name twice.
        /// </summary>
        private List<String> listBoolVar = new List<String>();
        private List<String> listByteVar = new List<String>();
        private List<String> listIntVar = new List<String>();
        private List<String> listUintVar = new List<String>();
        private List<String> listBCDVar = new List<String>();
        private List<String> listLongVar = new List<String>();
        private List<String> listLongBCDVar = new List<String>();
        private List<String> listFloatVar = new List<String>();
        private List<String> listStringVar = new List<String>();
        private List<String> listDoubleVar = new List<String>();

        /// <summary>
        /// Creates the compolet; it has to run before any method that uses objNJCompolet. It does
        /// not open a connection, which is left to ActiveConnetion.
        /// </summary>
        public bool Initialize()
        {
            objNJCompolet = new OMRON.Compolet.CIP.NJCompolet();
            if (objNJCompolet == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only stores the address and port; nothing reaches the compolet here. A null or empty
        /// address is refused with false and leaves the stored values unchanged, while nLocalPort
        /// is stored without any range check.
        /// </summary>
        public bool SetIPAndPort(string strIPAddr,int nLocalPort )
        {
            if (strIPAddr ==null || strIPAddr =="")
            {
                return false;
            }
            m_strIPAddress = strIPAddr;
            m_nPort = nLocalPort;
            return true;
        }
        /// <summary>
        /// Stores the route path for a later ActiveConnetion with nActiveType 1; null or empty text
        /// is refused and the previously stored path is kept.
        /// </summary>
        public bool SetRoutePath(string strRoutePath)
        {
            if (strRoutePath == null || strRoutePath=="")
            {
                return false;
            }
            m_strRoutePath = strRoutePath;
            return true;
        }

        /// <summary>
        /// Reports the compolet's own IsConnected flag as a plain bool.
        /// </summary>
        public bool IsConnected()
        {
            if (objNJCompolet.IsConnected !=true )
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Configures and opens the connection in a fixed order: connection type first, then
        /// addressing, then Active. nConnectionType 0 selects UCMM and 1 selects Class3; any other
        /// value returns false before anything on the compolet is touched, so no partial setup is
        /// left behind.
        /// </summary>
        public bool ActiveConnetion(int nActiveType,int nConnectionType)
        {
            if(nConnectionType ==0)
            {
                objNJCompolet.ConnectionType = ConnectionType.UCMM;
            }
            else if (nConnectionType ==1)
            {
                objNJCompolet.ConnectionType = ConnectionType.Class3;
            }
            else
            {
                return false;
            }
            // nActiveType 0 turns route paths off and uses the stored IP address and local port; 1
            // turns route paths on and uses the stored route path. Any other value changes neither
            // setting, so whatever addressing the compolet already held is used when Active is
            // set.
            switch (nActiveType)
            {
                case 0:
                    {
                        objNJCompolet.UseRoutePath = false;
                        objNJCompolet.PeerAddress = m_strIPAddress;
                        objNJCompolet.LocalPort = m_nPort;
                        break;
                    }
                case 1:
                    {
                        objNJCompolet.UseRoutePath = true;
                        objNJCompolet.RoutePath = m_strRoutePath;
                        break;
                    }
            }
            // Set only after the type and address above are in place. The method returns true once
            // this assignment completes; an exception raised by it, or by the property sets above,
            // is not caught here and reaches the caller.
            objNJCompolet.Active = true;
            return true;
        }
        /// <summary>
        /// Reads one variable by name. On success the value is returned and bRes set to true; on
        /// any exception bRes is set to false and that false is returned boxed as the value, so
        /// callers must test bRes, because a failed read and a BOOL variable holding false return
        /// the same object value.
        /// </summary>
        public System.Object GetValue(string strVarName, ref bool bRes)
        {
            System.Object value;
            try
            {
                // The library's object is kept as it comes back; no conversion happens here, which
                // is why GetIntergerValue parses the value itself.
                value = objNJCompolet.ReadVariable(strVarName);
            }
            catch(Exception)
            {
                bRes = false;
                return bRes;
            }
            bRes = true;
            return value;
        }
        /// <summary>
        /// Reads one variable through GetValue and converts it to Int64 by parsing its ToString()
        /// text, with nDataType choosing the parsing rule. A failed read returns 0 with bRes false.
        /// There is no try here, so text that does not parse, such as a REAL holding 1.5 read with
        /// DATATYPE_INT, throws FormatException out of this method.
        /// </summary>
        public Int64 GetIntergerValue(string strVarName,int nDataType, ref bool bRes)
        {
            // bRes is passed on by reference, so GetValue's success flag becomes this method's
            // flag as well.
            System.Object value = GetValue(strVarName,ref bRes);
            if(bRes ==false)
            {
                return 0;
            }
            // Codes with no case here, such as DATATYPE_LINT, DATATYPE_ULINT, DATATYPE_ULINT_BCD
            // or DATATYPE_REAL, reach default and return 0 while bRes stays true, so 0 with bRes
            // true can mean either a zero value or an unhandled code.
            switch(nDataType)
            {
                // Signed and unsigned types up to 32 bits all fit in Int64, so the text parse
                // keeps every value; a UDINT of 4294967295 comes back as 4294967295.
                case DATATYPE_TIMER:
                case DATATYPE_COUNTER:
                case DATATYPE_CHANNEL:
                case DATATYPE_BYTE:
                case DATATYPE_INT:
                case DATATYPE_DINT:
                case DATATYPE_UINT:
                case DATATYPE_UDINT:
                    {
                        return System.Int64.Parse(value.ToString());
                    }
                // BCD codes go through the same text parse as plain integers; no BCD digit
                // conversion is done here, so the result is whatever number the library's value
                // prints as.
                case DATATYPE_UINT_BCD:
                case DATATYPE_UDINT_BCD:
                    {
                        return System.Int64.Parse(value.ToString());
                    }
                case DATATYPE_WORD:
                case DATATYPE_DWORD:
                case DATATYPE_LWORD:
                    {
                        // A word is unsigned; its bits are kept, so an LWORD with the top bit set
                        // comes back negative.
                        return unchecked((Int64)System.UInt64.Parse(value.ToString()));
                    }
                // Boolean.Parse accepts the text True or False in any letter case, which is what a
                // bool's ToString produces; the result is mapped to 1 or 0.
                case DATATYPE_BOOL:
                    {
                        if(System.Boolean.Parse(value.ToString()))
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                default:
                    {
                        return 0;
                    }
            }
        }
        /// <summary>
        /// Batch read of BOOL variables: all names go to the controller in one ReadVariableMultiple
        /// call, and the Hashtable it returns is looked up by each name so results come back in the
        /// order of strVarName. On success it returns the name count, which equals the length of
        /// bitValue; on any exception it returns 0 and bitValue still holds the entries parsed
        /// before the failure, with false in the rest.
        /// </summary>
        public int GetBitValue(string[] strVarName, int nDataType, out bool[] bitValue, ref bool bRes)
        {
            string[] strNames = strVarName;
            // A null strVarName throws here, outside the try, so it reaches the caller rather than
            // producing 0. An empty array gives nCount 0, so a return of 0 on its own does not
            // tell an empty request from a failure.
            int nCount = strNames.Length;
            bool[] nL = new bool[nCount];
            Hashtable htValues;
            try
            {
                htValues = objNJCompolet.ReadVariableMultiple(strNames);
                for(int idx =0;idx<strNames.Length;idx++)
                {
                    string strVarname = strNames[idx];
                    // A name absent from the Hashtable yields null, and the GetType call on it
                    // then throws NullReferenceException, which the catch below turns into a
                    // return of 0.
                    object objValue = htValues[strVarname];
                    string strValue = string.Empty;
                    if(objValue.GetType().IsArray)
                    {
                        Array ary = objValue as Array;
                        foreach (object item in ary)
                        {
                            strValue += item.ToString() + ",";
                        }
                        strValue = strValue.TrimEnd(new char[] { ',' });
                    }
                    else
                    {
                        strValue = objValue.ToString();
                        // bool.Parse accepts only True or False text; a numeric value such as 1
                        // throws FormatException and ends the whole batch with 0.
                        nL[idx] = bool.Parse(strValue);
                    }              
                }
                bitValue = nL;
                return nCount;
            }
            catch (Exception)
            {
                // Any failure, whether from the read or from parsing one entry, abandons the
                // remaining names; the out array is still assigned so the caller always receives
                // an array of nCount entries.
                bitValue = nL;
                return 0;
            }           
        }
        /// <summary>
        /// Same batch pattern as GetBitValue, parsing each scalar value as a byte. Text outside 0
        /// to 255, such as -1 or 300, makes byte.Parse throw OverflowException, and a value with a
        /// fraction throws FormatException; either way the method returns 0 with bValue filled only
        /// up to that entry.
        /// </summary>
        public int GetByteValue(string[] strVarName, int nDataType, out byte[] bValue, ref bool bRes)
        {
            string[] strNames = strVarName;
            int nCount = strNames.Length;
            byte[] nL = new byte[nCount];
            Hashtable htValues;
            try
            {
                htValues = objNJCompolet.ReadVariableMultiple(strNames);
                for (int idx = 0; idx < strNames.Length; idx++)
                {
                    string strVarname = strNames[idx];
                    object objValue = htValues[strVarname];
                    string strValue = string.Empty;
                    if (objValue.GetType().IsArray)
                    {
                        Array ary = objValue as Array;
                        foreach (object item in ary)
                        {
                            strValue += item.ToString() + ",";
                        }
                        strValue = strValue.TrimEnd(new char[] { ',' });
                    }
                    else
                    {
                        strValue = objValue.ToString();
                        nL[idx] = byte.Parse(strValue);
                    }
                }
                bValue = nL;
                return nCount;
            }
            catch (Exception)
            {
                bValue = nL;
                return 0;
            }
        }
        /// <summary>
        /// Same batch pattern, parsing each scalar into a long, so signed values up to 64 bits come
        /// through unchanged. An unsigned value above Int64.MaxValue, for example
        /// 18446744073709551615, overflows Int64.Parse and fails the batch with 0, as does any text
        /// with a decimal point.
        /// </summary>
        public int GetIntValue(string[] strVarName, int nDataType,out long[] iValue,ref bool bRes)
        {
            string[] strNames = strVarName;
            int nCount = strNames.Length;
            long[] lList=new long [nCount] ;
            Hashtable htValues;
            try
            {
                htValues = objNJCompolet.ReadVariableMultiple(strNames);
                for (int idx = 0; idx < strNames.Length; idx++)
                {
                    string strVarname = strNames[idx];
                    object objValue = htValues[strVarname];
                    string strValue = string.Empty;
                    if (objValue.GetType().IsArray)
                    {
                        Array ary = objValue as Array;
                        foreach (object item in ary)
                        {
                            strValue += item.ToString() + ",";
                        }
                        strValue = strValue.TrimEnd(new char[] { ',' });
                    }
                    else
                    {
                        strValue = objValue.ToString();
                        lList[idx] = Int64.Parse(strValue);
                    }
                }
                iValue = lList;
                return nCount;
            }
            catch (Exception)
            {
                iValue = lList;
                return 0;
            }
        } 
        /// <summary>
        /// Same batch pattern, parsing each scalar as float; ToString and float.Parse both use the
        /// current culture, so the text round trip agrees. Float keeps about seven significant
        /// digits, so a DINT of 123456789 comes back as 123456792, while an integer such as 7
        /// becomes exactly 7.0.
        /// </summary>
        public int GetFloatValue(string[] strVarName, int nDataType,out float[] lValue, ref bool bRes)
        {
            string[] strNames = strVarName;
            int nCount = strNames.Length;
            float [] lList=new float [nCount] ;
            Hashtable htValues;
            try
            {
                htValues = objNJCompolet.ReadVariableMultiple(strNames);
                for (int idx = 0; idx < strNames.Length; idx++)
                {
                    string strVarname = strNames[idx];
                    object objValue = htValues[strVarname];
                    string strValue = string.Empty;
                    if (objValue.GetType().IsArray)
                    {
                        Array ary = objValue as Array;
                        foreach (object item in ary)
                        {
                            strValue += item.ToString() + ",";
                        }
                        strValue = strValue.TrimEnd(new char[] { ',' });
                    }
                    else
                    {
                        strValue = objValue.ToString();
                        lList[idx] = float.Parse(strValue);
                    }
                }
                lValue = lList;                
                return nCount;
            }
            catch (Exception)
            {
                lValue = lList;
                return 0;
            }
        }
        /// <summary>
        /// Same batch pattern, parsing each scalar as double; integers up to 9007199254740992
        /// convert exactly, and text that is not a number, such as a BOOL's True, fails the batch
        /// with 0.
        /// </summary>
        public int GetDoubleValue(string[] strVarName, int nDataType, out double[] lValue, ref bool bRes)
        {
            string[] strNames = strVarName;
            int nCount = strNames.Length;
            double[] lList = new double[nCount];
            Hashtable htValues;
            try
            {
                htValues = objNJCompolet.ReadVariableMultiple(strNames);
                for (int idx = 0; idx < strNames.Length; idx++)
                {
                    string strVarname = strNames[idx];
                    object objValue = htValues[strVarname];
                    string strValue = string.Empty;
                    if (objValue.GetType().IsArray)
                    {
                        Array ary = objValue as Array;
                        foreach (object item in ary)
                        {
                            strValue += item.ToString() + ",";
                        }
                        strValue = strValue.TrimEnd(new char[] { ',' });
                    }
                    else
                    {
                        strValue = objValue.ToString();
                        lList[idx] = Double.Parse(strValue);
                    }
                }
                lValue = lList;
                return nCount;
            }
            catch (Exception)
            {
                lValue = lList;
                return 0;
            }
        }
        /// <summary>
        /// Same batch pattern, but nothing is parsed: every value is kept as text, so this reader
        /// accepts any variable type without a format failure. Only a read exception or a name
        /// absent from the result ends it with 0.
        /// </summary>
        public int GetStringValue(string[] strVarName, int nDataType, out string[] sValue, ref bool bRes)
        {
            string[] strNames = strVarName;
            int nCount = strNames.Length;
            string [] lList=new String [nCount] ;
            Hashtable htValues;
            try
            {
                htValues = objNJCompolet.ReadVariableMultiple(strNames);
                for (int idx = 0; idx < strNames.Length; idx++)
                {
                    string strVarname = strNames[idx];
                    object objValue = htValues[strVarname];
                    string strValue = string.Empty;
                    // Array values are flattened into one comma-separated string: elements 1, 2
                    // and 3 build 1,2,3, with a trailing comma and the TrimEnd drops it to give
                    // 1,2,3. TrimEnd removes every trailing comma, so elements at the end that
                    // print as empty text vanish, and an empty array stays an empty string.
                    if (objValue.GetType().IsArray)
                    {
                        Array ary = objValue as Array;
                        foreach (object item in ary)
                        {
                            strValue += item.ToString() + ",";
                        }
                        strValue = strValue.TrimEnd(new char[] { ',' });
                        lList[idx] = strValue;
                    }
                    else
                    {
                        // A string variable comes back as its own text; other scalar types give
                        // their ToString form, so a bool gives True or False.
                        strValue = objValue.ToString();
                        lList[idx] = strValue;
                    }
                }
                sValue = lList;                
                return nCount;
            }
            catch (Exception)
            {
                sValue = lList;
                return 0;
            }
        }

        /// <summary>
        /// Writes the value as an Int64 whatever the target variable's type, leaving any conversion
        /// to WriteVariable; the return only tells whether WriteVariable threw.
        /// </summary>
        public bool SetIntergerValue(string strVarName, int nDataType ,Int64 lValue)
        {
            try
            {
                objNJCompolet.WriteVariable(strVarName, lValue);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes a float through WriteVariable; any exception becomes false.
        /// </summary>
        public bool SetFloatValue(string strVarName, int nDataType,float fValue)
        {
            try
            {
                objNJCompolet.WriteVariable(strVarName, fValue);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes a double through WriteVariable; any exception becomes false.
        /// </summary>
        public bool SetDoubleValue(string strVarName, int nDataType, double dValue)
        {
            try
            {
                objNJCompolet.WriteVariable(strVarName, dValue);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Hands the text to WriteVariable unchanged, with no length check here; any exception
        /// becomes false.
        /// </summary>
        public bool SetStringValue(string strVarname, string strValue)
        {
            try
            {
                objNJCompolet.WriteVariable(strVarname, strValue);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

     
        /// <summary>
        /// Returns the names GetVaribleInfo filed under one type flag, copied into a new array in
        /// list order. Before GetVaribleInfo has run, or for a flag with no names, the result is an
        /// empty array and never null; a value that is not one of the flags, including a
        /// combination of them, also gives an empty array.
        /// </summary>
        public string[] GetVariableNames(int nDataType)
        {
            switch (nDataType)
            {
                case BIT_DATATYPE:
                    {
                        // Each case sizes a new array to the list's current count and copies
                        // element by element.
                        VarNames = new string[listBoolVar.Count]; 
                        for(int index = 0;index<listBoolVar.Count; index++)
                        {
                            VarNames[index] = listBoolVar[index].ToString();
                        }
                        break;
                    }
                case BYTE_DATATYPE:
                    {
                        VarNames = new string[listByteVar.Count];
                        for (int index = 0; index < listByteVar.Count; index++)
                        {
                            VarNames[index] = listByteVar[index].ToString();
                        }
                        break;
                    }
                case INT_DATATYPE:
                    {
                        VarNames = new string[listIntVar.Count];
                        for (int index = 0; index < listIntVar.Count; index++)
                        {
                            VarNames[index] = listIntVar[index].ToString();
                        }
                        break;
                    }
                // UINT_DATATYPE returns more than UINT variables: GetVaribleInfo also files Timer,
                // Counter, Channel and Word names in this list.
                case UINT_DATATYPE:
                    {
                        VarNames = new string[listUintVar.Count];
                        for (int index = 0; index < listUintVar.Count; index++)
                        {
                            VarNames[index] = listUintVar[index].ToString();
                        }
                        break;
                    }
                case BCD_DATATYPE:
                    {
                        VarNames = new string[listBCDVar.Count];
                        for (int index = 0; index < listBCDVar.Count; index++)
                        {
                            VarNames[index] = listBCDVar[index].ToString();
                        }
                        break;
                    }
                // LONG_DATATYPE holds DInt names, not LInt; LInt names are skipped by
                // GetVaribleInfo.
                case LONG_DATATYPE:
                    {
                        VarNames = new string[listLongVar.Count];
                        for (int index = 0; index < listLongVar.Count; index++)
                        {
                            VarNames[index] = listLongVar[index].ToString();
                        }
                        break;
                    }
                case LONGBCD_DATATYPE:
                    {
                        VarNames = new string[listLongBCDVar.Count];
                        for (int index = 0; index < listLongBCDVar.Count; index++)
                        {
                            VarNames[index] = listLongBCDVar[index].ToString();
                        }
                        break;
                    }
                // FLOAT_DATATYPE holds Real names, while DOUBLE_DATATYPE below holds LReal names.
                case FLOAT_DATATYPE:
                    {
                        VarNames = new string[listFloatVar.Count];
                        for (int index = 0; index < listFloatVar.Count; index++)
                        {
                            VarNames[index] = listFloatVar[index].ToString();
                        }
                        break;
                        
                    }
                case DOUBLE_DATATYPE:
                    {
                        VarNames = new string[listDoubleVar.Count];
                        for (int index = 0; index < listDoubleVar.Count; index++)
                        {
                            VarNames[index] = listDoubleVar[index].ToString();
                        }
                        break;
                    }
                case STRING_DATATYPE:
                    {
                        VarNames = new string[listStringVar.Count];
                        for (int index = 0; index < listStringVar.Count; index++)
                        {
                            VarNames[index] = listStringVar[index].ToString();
                        }
                        break;
                    }
                default:
                    {
                        VarNames = new string[0];
                        break;
                    }
            }
            return VarNames;
        }
        /// <summary>
        /// Builds the per-type name lists from the controller's variable table. It returns false at
        /// once without a live connection, and returns false if looking up any one variable throws;
        /// names filed before that failure stay in the lists. Exceptions thrown while expanding a
        /// struct are not caught here and reach the caller.
        /// </summary>
        public bool GetVaribleInfo()
        {
            //判断是否连接
            if (!objNJCompolet.IsConnected)
            {
                return false;
            }
            // Every name from VariableNames gets its own GetVariableInfo lookup before it is
            // classified.
            foreach (string varname in objNJCompolet.VariableNames)
            {
                VariableInfo varInfo;
                try
                {
                    varInfo = objNJCompolet.GetVariableInfo(varname);
                }
                catch (Exception)
                {
                    return false;
                }
                // Arrays are filed by element type, one name per element; only one- and
                // two-dimensional arrays are expanded, and arrays of any other dimension add
                // nothing. Struct expansion happens only in the non-array branch below, so an
                // array is never expanded into struct member names.
                if (varInfo.IsArray)  //数组
                {
                    if (varInfo.Dimension==1)
                    {
                        // Indices run from 0 to NumberOfElements[0]-1: a three-element array named
                        // Speeds gives Speeds[0], Speeds[1] and Speeds[2].
                        for (int idx = 0; idx < varInfo.NumberOfElements[0]; idx++)
                        {
                            string strName = varname ;
                            strName += "[" + idx.ToString() + "]";
                            //判断数据类型
                            switch(varInfo.Type)
                            {
                                case VariableType.SInt:
                                    {
                                        // Here continue moves on to the next index of the for
                                        // loop; it also ends each switch section, since C#
                                        // sections cannot fall through.
                                        continue;
                                    }
                                case VariableType.LInt:
                                    {
                                        continue;
                                    }
                                case VariableType.USInt:
                                    {
                                        continue;
                                    }
                                case VariableType.UDInt:
                                    {
                                        continue;
                                    }
                                case VariableType.ULInt:
                                    {
                                        continue;
                                    }
                                case VariableType.Byte:
                                    {
                                        continue;
                                    }
                                case VariableType.Bool:
                                    {
                                        listBoolVar.Add(strName);
                                        continue;
                                    }
                                case VariableType.Int:
                                    {                    
                                        listIntVar.Add(strName);
                                        continue;
                                    }
                                // These five types share one list, so their names are mixed
                                // together in the order they are found.
                                case VariableType.Timer:
                                case VariableType.Counter:
                                case VariableType.Channel:
                                case VariableType.UInt:
                                case VariableType.Word:
                                    {
                                        listUintVar.Add(strName);
                                        continue;
                                    }
                                case VariableType.BCD:
                                    {
                                        listBCDVar.Add(strName);
                                        continue;
                                    }
                                case VariableType.DInt:
                                    {
                                        listLongVar.Add(strName);
                                        continue;
                                    }
                                case VariableType.BCD_Long:
                                    {
                                        listLongBCDVar.Add(strName);
                                        continue;
                                    }
                                case VariableType.Real:
                                    {
                                        listFloatVar.Add(strName);
                                        continue;
                                    }
                                case VariableType.LReal:
                                    {                   
                                        listDoubleVar.Add(strName);
                                        continue;
                                    }
                                case VariableType.String:
                                    {
                                        listStringVar.Add(strName);
                                        continue;
                                    }
                                default:
                                    {
                                        continue;
                                    }
                            }
                            
                        }
                    }
                    else if (varInfo.Dimension == 2) //二维数组
                    {
                        // Two-dimensional arrays are walked row by row, each index in its own
                        // brackets: NumberOfElements of 2 and 3 on a variable M gives M[0][0],
                        // M[0][1], M[0][2], M[1][0], M[1][1] and M[1][2], six names in all.
                        for (int i = 0; i < varInfo.NumberOfElements[0]; i++)
                        {
                            // The continue statements in the switch below advance j, the inner
                            // index.
                            for (int j = 0; j < varInfo.NumberOfElements[1]; j++)
                            {
                                string strName = varname;
                                strName += "[" + i.ToString() + "][" + j.ToString() + "]";

                                switch (varInfo.Type)
                                {
                                    case VariableType.SInt:
                                        {
                                            continue;
                                        }
                                    case VariableType.LInt:
                                        {
                                            continue;
                                        }
                                    case VariableType.USInt:
                                        {
                                            continue;
                                        }
                                    case VariableType.UDInt:
                                        {
                                            continue;
                                        }
                                    case VariableType.ULInt:
                                        {
                                            continue;
                                        }
                                    case VariableType.Byte:
                                        {
                                            continue;
                                        }
                                    case VariableType.Bool:
                                        {
                                            listBoolVar.Add(strName);
                                            continue;
                                        }
                                    case VariableType.Int:
                                        {
                                            listIntVar.Add(strName);
                                            continue;
                                        }
                                    case VariableType.Timer:
                                    case VariableType.Counter:
                                    case VariableType.Channel:
                                    case VariableType.UInt:
                                    case VariableType.Word:
                                        {
                                            listUintVar.Add(strName);
                                            continue;
                                        }
                                    case VariableType.BCD:
                                        {
                                            listBCDVar.Add(strName);
                                            continue;
                                        }
                                    case VariableType.DInt:
                                        {
                                            listLongVar.Add(strName);
                                            continue;
                                        }
                                    case VariableType.BCD_Long:
                                        {
                                            listLongBCDVar.Add(strName);
                                            continue;
                                        }
                                    case VariableType.Real:
                                        {
                                            listFloatVar.Add(strName);
                                            continue;
                                        }
                                    case VariableType.LReal:
                                        {
                                            listDoubleVar.Add(strName);
                                            continue;
                                        }
                                    case VariableType.String:
                                        {
                                            listStringVar.Add(strName);
                                            continue;
                                        }
                                    default:
                                        {
                                            continue;
                                        }
                                }
                            }
                        }
                    }
                }
                else //非数组
                {
                    // A struct is recognised by the numeric value of its VariableType and then
                    // expanded member by member; a false result stops the whole scan with false,
                    // keeping the members already filed.
                    if ((int)varInfo.Type == DATATYPE_STRUCT)  //结构体
                    {
                        bool bResult = addStructMemberToList(varname, varInfo);
                        if(bResult)
                        {
                            continue;
                        }
                        else
                        {
                            return false;
                        }    
                    }
                    else
                    {
                        // Scalars are filed under their own name, and continue here moves to the
                        // next variable in the outer foreach.
                        switch (varInfo.Type)
                        {
                            case VariableType.SInt:
                                {
                                    continue;
                                }
                            case VariableType.LInt:
                                {
                                    continue;
                                }
                            case VariableType.USInt:
                                {
                                    continue;
                                }
                            case VariableType.UDInt:
                                {
                                    continue;
                                }
                            case VariableType.ULInt:
                                {
                                    continue;
                                }
                            case VariableType.Byte:
                                {
                                    continue;
                                }
                            case VariableType.Bool:
                                {
                                    listBoolVar.Add(varname);
                                    continue;
                                }
                            case VariableType.Int:
                                {
                                    listIntVar.Add(varname);
                                    continue;
                                }
                            case VariableType.Timer:
                            case VariableType.Counter:
                            case VariableType.Channel:
                            case VariableType.UInt:
                            case VariableType.Word:
                                {
                                    listUintVar.Add(varname);
                                    continue;
                                }
                            case VariableType.BCD:
                                {
                                    listBCDVar.Add(varname);
                                    continue;
                                }
                            case VariableType.DInt:
                                {
                                    listLongVar.Add(varname);
                                    continue;
                                }
                            case VariableType.BCD_Long:
                                {
                                    listLongBCDVar.Add(varname);
                                    continue;
                                }
                            case VariableType.Real:
                                {
                                    listFloatVar.Add(varname);
                                    continue;
                                }
                            case VariableType.LReal:
                                {
                                    listDoubleVar.Add(varname);
                                    continue;
                                }
                            case VariableType.String:
                                {
                                    listStringVar.Add(varname);
                                    continue;
                                }
                            default:
                                {
                                    continue;
                                }
                        }
                    }
                }
            }
            // Reached only when every variable lookup and struct expansion succeeded.
            return true;
        }


        /// <summary>
        /// Files the members of a struct variable under dotted names and recurses into nested
        /// structs, so a REAL member X inside a struct member Pos of a variable Axis is listed as
        /// Axis.Pos.X in the float list. Member arrays are expanded the same way as top-level ones,
        /// for example Axis.Vals[0]. It returns true after all members and false only when a nested
        /// call returns false; exceptions are not caught here.
        /// </summary>
        private bool addStructMemberToList(string varname, VariableInfo varInfo)
        {
            foreach (VariableInfo subVarInfo in varInfo.StructMembers)
            {
                // The dotted name is built once per member and reused as the prefix for element
                // names and for nested members.
                string strSubVarName = string.Format("{0}.{1}", varname, subVarInfo.Name);
                   if (subVarInfo.IsArray)  //数组
                {
                    if (subVarInfo.Dimension == 1)  //一位
                    {
                        for (int idx = 0; idx < subVarInfo.NumberOfElements[0]; idx++)
                        {
                            string strName = strSubVarName;
                            strName += "[" + idx.ToString() + "]";
                            //判断数据类型
                            switch (subVarInfo.Type)
                            {
                                case VariableType.SInt:
                                {
                                    continue;
                                }
                                case VariableType.LInt:
                                {
                                    continue;
                                }
                                case VariableType.USInt:
                                {
                                    continue;
                                }
                                case VariableType.UDInt:
                                {
                                    continue;
                                }
                                case VariableType.ULInt:
                                {
                                    continue;
                                }
                                case VariableType.Byte:
                                {
                                    continue;
                                }
                                case VariableType.Bool:
                                {
                                    listBoolVar.Add(strName);
                                    continue;
                                }
                                case VariableType.Int:
                                {
                                    listIntVar.Add(strName);
                                    continue;
                                }
                                case VariableType.Timer:
                                case VariableType.Counter:
                                case VariableType.Channel:
                                case VariableType.UInt:
                                case VariableType.Word:
                                {
                                    listUintVar.Add(strName);
                                    continue;
                                }
                                case VariableType.BCD:
                                {
                                    listBCDVar.Add(strName);
                                    continue;
                                }
                                case VariableType.DInt:
                                {
                                    listLongVar.Add(strName);
                                    continue;
                                }
                                case VariableType.BCD_Long:
                                {
                                    listLongBCDVar.Add(strName);
                                    continue;
                                }
                                case VariableType.Real:
                                {
                                    listFloatVar.Add(strName);
                                    continue;
                                }
                                case VariableType.LReal:
                                {
                                    listDoubleVar.Add(strName);
                                    continue;
                                }
                                case VariableType.String:
                                {
                                    listStringVar.Add(strName);
                                    continue;
                                }
                                default:
                                {
                                    continue;
                                }
                            }

                        }
                    }
                    else if (subVarInfo.Dimension == 2) //二维数组
                    {
                        // Two-dimensional member arrays give names such as Axis.Grid[1][0], in the
                        // same row-by-row order as top-level arrays.
                        for (int i = 0; i < subVarInfo.NumberOfElements[0]; i++)
                        {
                            for (int j = 0; j < subVarInfo.NumberOfElements[1]; j++)
                            {
                                string strName = strSubVarName;
                                strName += "[" + i.ToString() + "][" + j.ToString() + "]";

                                switch (subVarInfo.Type)
                                {
                                    case VariableType.SInt:
                                    {
                                        continue;
                                    }
                                    case VariableType.LInt:
                                    {
                                        continue;
                                    }
                                    case VariableType.USInt:
                                    {
                                        continue;
                                    }
                                    case VariableType.UDInt:
                                    {
                                        continue;
                                    }
                                    case VariableType.ULInt:
                                    {
                                        continue;
                                    }
                                    case VariableType.Byte:
                                    {
                                        continue;
                                    }
                                    case VariableType.Bool:
                                    {
                                        listBoolVar.Add(strName);
                                        continue;
                                    }
                                    case VariableType.Int:
                                    {
                                        listIntVar.Add(strName);
                                        continue;
                                    }
                                    case VariableType.Timer:
                                    case VariableType.Counter:
                                    case VariableType.Channel:
                                    case VariableType.UInt:
                                    case VariableType.Word:
                                    {
                                        listUintVar.Add(strName);
                                        continue;
                                    }
                                    case VariableType.BCD:
                                    {
                                        listBCDVar.Add(strName);
                                        continue;
                                    }
                                    case VariableType.DInt:
                                    {
                                        listLongVar.Add(strName);
                                        continue;
                                    }
                                    case VariableType.BCD_Long:
                                    {
                                        listLongBCDVar.Add(strName);
                                        continue;
                                    }
                                    case VariableType.Real:
                                    {
                                        listFloatVar.Add(strName);
                                        continue;
                                    }
                                    case VariableType.LReal:
                                    {
                                        listDoubleVar.Add(strName);
                                        continue;
                                    }
                                    case VariableType.String:
                                    {
                                        listStringVar.Add(strName);
                                        continue;
                                    }
                                    default:
                                    {
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                }
                else //非数组
                {
                    // Nested structs recurse with the dotted name as the new prefix; a false from
                    // that call is passed straight up and the remaining members are skipped.
                    if ((int)subVarInfo.Type == DATATYPE_STRUCT)  //结构体
                    {
                        bool bRes = addStructMemberToList(strSubVarName, subVarInfo);
                        if (bRes)
                        {
                            continue;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Scalar members land in the same lists as top-level variables, so
                        // GetVariableNames returns them mixed with top-level names in the order
                        // they were found.
                        switch (subVarInfo.Type)
                        {
                            case VariableType.SInt:
                            {
                                continue;
                            }
                            case VariableType.LInt:
                            {
                                continue;
                            }
                            case VariableType.USInt:
                            {
                                continue;
                            }
                            case VariableType.UDInt:
                            {
                                continue;
                            }
                            case VariableType.ULInt:
                            {
                                continue;
                            }
                            case VariableType.Byte:
                            {
                                continue;
                            }
                            case VariableType.Bool:
                            {
                                listBoolVar.Add(strSubVarName);
                                continue;
                            }
                            case VariableType.Int:
                            {
                                listIntVar.Add(strSubVarName);
                                continue;
                            }
                            case VariableType.Timer:
                            case VariableType.Counter:
                            case VariableType.Channel:
                            case VariableType.UInt:
                            case VariableType.Word:
                            {
                                listUintVar.Add(strSubVarName);
                                continue;
                            }
                            case VariableType.BCD:
                            {
                                listBCDVar.Add(strSubVarName);
                                continue;
                            }
                            case VariableType.DInt:
                            {
                                listLongVar.Add(strSubVarName);
                                continue;
                            }
                            case VariableType.BCD_Long:
                            {
                                listLongBCDVar.Add(strSubVarName);
                                continue;
                            }
                            case VariableType.Real:
                            {
                                listFloatVar.Add(strSubVarName);
                                continue;
                            }
                            case VariableType.LReal:
                            {
                                listDoubleVar.Add(strSubVarName);
                                continue;
                            }
                            case VariableType.String:
                            {
                                listStringVar.Add(strSubVarName);
                                continue;
                            }
                            default:
                            {
                                continue;
                            }
                        }
                    }
                }
            }
            return true;
        }
    }
}
