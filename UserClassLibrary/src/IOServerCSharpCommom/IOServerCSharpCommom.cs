/*
 * Shared delegates and enums: getHandleDelegate hands out the connection handle through its out
 * parameter, and the enums name call results and type codes.
 */
using System;

namespace IOServerCSharpCommom
{
    public delegate void getHandleDelegate(out Int64 handle);
    public delegate void writeHandleDelegate(Int64 handle);

    /// <summary>
    /// 接口调用的返回值
    /// </summary>
    public enum eCSharpCallResult
    {
        成功 = 0,
        结果无数据 = -1,
        结果无效 = -2
    }

    /// <summary>
    /// 变量类型码：0到dt_ts为整数，dt_ts+1和dt_ts+2为小数，其余为文本
    /// </summary>
    public enum enum_Sim_DataType
    {
        dt_ts = 8
    }

}
