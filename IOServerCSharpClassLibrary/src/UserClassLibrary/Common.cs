/*
 * Defines the value types handed to user code: status records, tag values and infos, property
 * records, data-type codes and user callback signatures. Unlike the interop structs they carry no
 * layout attributes. Status events and read results are copied into them from the interop structs,
 * and writes are copied back out of them.
 */
using System;

namespace UserClassLibrary
{
    #region csharpStruct
    /// <summary>
    /// connectFlag is 1 only in the copy passed for a connect event and 0 otherwise; connectStatus
    /// keeps its last value.
    /// </summary>
    public struct csharpStruct_ConnectStatus
    {
        public int connectFlag;
        public int connectStatus;
    }

    /// <summary>
    /// workFlag is 1 only in the copy passed for a worked event. nodeType and workedStatus hold the
    /// latest values.
    /// </summary>
    public struct csharpStruct_WorkedStatus
    {
        public int workFlag;
        public int nodeType;
        public int workedStatus;
    }

    /// <summary>
    /// runningFlag is 1 only in the copy passed for a running event; the other fields keep the
    /// latest values.
    /// </summary>
    public struct csharpStruct_RunningStatus
    {
        public int runningFlag;
        public int nodeType;
        public int runningStatus;
    }

    /// <summary>
    /// Filled from the API's operate-change struct, with CollectElementFlag marking the event that
    /// fired.
    /// </summary>
    public struct Struct_OperateChange
    {
        public int CollectElementFlag;
        public int CollectElementType;
        public int CollectElementOperateType;
        public string CollectElementName;
    }

    /// <summary>
    /// The three name fields come from splitting the device event's NodeName on ':'.
    /// DeviceStatusFlag is 1 only in the copy for a device event.
    /// </summary>
    public struct Struct_DeviceStatus
    {
        public int DeviceStatusFlag;
        public int ChannelID;
        public int DeviceID;
        public int DeviceStatus;
        public string IOServerName;
        public string ChannelName;
        public string DeviceName;
    }

    /// <summary>
    /// A single record shared by all status events. statusChangedCount rises by one per event,
    /// including device events whose handler fails before reaching the user callback. Only the
    /// block of the event that fired has its flag set to 1.
    /// </summary>
    public struct csharpStruct_IOServerStatus
    {
        /// <summary>
        /// Unsigned 64-bit, so it won't wrap in any practical run.
        /// </summary>
        public UInt64 statusChangedCount;
        public csharpStruct_ConnectStatus stuConnectStatus;
        public csharpStruct_WorkedStatus stuWorkedStatus;
        public csharpStruct_RunningStatus stuRunningStatus;
        public Struct_OperateChange stuOperateChange;
        public Struct_DeviceStatus stuDeviceStatus;
    }

    public struct csharpStruct_TimeStamp
    {
        public int seconds;         //秒，从1970年1月1日0时开始计算
        public int millseconds;     //毫秒
        public string dateTime;     //日期时间
    };

    public struct csharpStruct_TagValue
    {
        /// <summary>
        /// DataType picks the field a write uses: 0 iTagValue, 1 dTagValue, 2 strTagValue. The
        /// other fields are ignored for writes.
        /// </summary>
        public int DataType;
        public int iTagValue;
        /// <summary>
        /// Sent as invariant-culture text with a decimal point, so 5 goes out as "5.0".
        /// </summary>
        public double dTagValue;
        public string strTagValue;
    };

    public struct csharpStruct_TagInfo
    {
        public int TagID;                      //变量编号
        public int TagFieldID;            //域编号
        public csharpStruct_TagValue TagValue;                    //变量值
        public csharpStruct_TimeStamp TimeStamp;       //变量时间戳
        public int QualityStamp;                //变量质量戳
    }

    public struct csharpStruct_AsyncWriteTag
    {
        /// <summary>
        /// Must be above 0 or the tag counts as a failure.
        /// </summary>
        public int TagId;
        public csharpStruct_TagValue TagValue;
    }

    public struct csharpStruct_AsyncWriteTagsArray
    {
        /// <summary>
        /// Must be 1..20000 and not greater than TagsArray.Length, because writes index the array
        /// up to this count.
        /// </summary>
        public int number;//变量个数
        public csharpStruct_AsyncWriteTag[] TagsArray;
    }

    /// <summary>
    /// In each property array struct, number counts the entries in the array beside it.
    /// </summary>
    public struct csharpStruct_IOServerPropertyArray
    {
        public int number;   //arrayServerInfo中的个数
        public csharpStruct_ServerProperty[] serverProperty;
    }

    public struct csharpStruct_ChannelPropertyArray
    {
        public int number;                  //arrayChannelinfo中的个数
        public csharpStruct_ChannelProperty[] channelProperty;
    }

    public struct csharpStruct_DevicePropertyArray
    {
        public int number;    //arraydeviceInfo中的个数
        public csharpStruct_DeviceProperty[] deviceProperty;
    }

    public struct csharpStruct_TagPropertyArray
    {
        public int number;    //array中的个数
        public csharpStruct_TagProperty[] tagProperty;
    }

    //IOServer的属性
    public struct csharpStruct_ServerProperty
    {
        public string BackUpIP;                              //备用主站IP地址
        public int bUseSpecNetCard;							//冗余主备站, 是否使用特定网卡
        public string ConfigFilePath;							//配置文件的完整路径
        public int HeartBeatDetectInterval;					//冗余主备站, 心跳时间间隔, 单位毫秒
        public string IOServerIP;								//IOServer IP
        public string IOServerName;							//IOServer名称
        public int IOServerPort;								//IOServer端口
        public string LocalSpecNetCardIP;							//冗余主备站运行IP地址
        public int MaxAllowErrorsBeforeDisconnect;			//冗余主备站, 切换启动最大心跳包异常次数
        public int RedunFailoverMode;							//冗余主备站, 切换方式
        public string RedunSpecNetCardIP;							//冗余主备站网关IP
        public string RedunStationBackUpIP;					//冗余备站BackUpIP
        public string RedunStationIP;							//冗余备站IP
    }

    //IOServer通道的属性
    public struct csharpStruct_ChannelProperty
    {
        public string ChannelDescription;                 //描述
        public string ChannelDriver;                             //驱动名
        public int ChannelID;                                       //通道ID
        public string ChannelName;                              //通道名
        public int ChannelType;                                    //通道类型
        public string ClsID;                                           //通道ClsID

        public int Timeout;                                //采集超时(毫秒)
        public int Baudrate;                               //波特率
        public int Databits;                              //数据位
        public int Stopbit;                               //停止位
        public int Paritycheck;                             //校验位
        public int Flowcontrol;                            //流控制
        public string SerialportId;                          //GPS串口号

        public string Reserverd7;
        public string Reserverd8;
        public string Reserverd9;
        public string Reserverd10;
    };

    //IOServer设备的属性
    public struct csharpStruct_DeviceProperty
    {
        public int ChannelID;                                    //通道号
        public string DeviceAddrString;                            //设备地址
        public string DeviceDescription;                            //设备描述
        public int DeviceID;                                     //设备号
        public string DeviceName;                            	//设备名称
        public string DeviceSeries;                       			//设备系列
        public int MainDevicePriority;							//冗余通道优先级
        public int MaxRetryTime;									//最大重试次数
        public int MaxRetryTimeUnit;							//最大重试次数单位
        public int RedundanceStyle;							//冗余类型
        public int RedunDeviceChannelID;						//冗余备用设备的通道ID
        public int RedunDeviceID;							    //冗余备用设备的ID
        public int RetryInterval;								//间隔时间
        public int RetryIntervalUnit;						//间隔时间单位

        public string ChannelName;                //通道名称
    }

    //IOServer变量的属性
    public struct csharpStruct_TagProperty
    {
        public int ChannelID;                    //通道ID
        public string ChannelName;              //通道名称
        public int CollectControl;               //Boolean： 通道的变化控制
        public int CollectInterval;              //cs1kCollectorInterval：采集周期
        public int CollectOffset;                //采集偏移
        public int ConvertType;                        //变换类型
        public int DataBlockID;                  //块读时，分块内部ID号
        public int DeadBand;                     //数值型的死区大小
        public string Description;              //变量描述
        public int DeviceID;                     //设备ID
        public string DeviceName;               //设备名称
        public string GroupName;                 //变量组名
        public int IsFilter;                     //采样过滤
        public int ItemAccessMode;               //用于OPC方式：访问模式： OPC_READABLE = 0x1, OPC_WRITEABLE = 0x2, 可读为1，可写为2，可读可写为3
        public int ItemDataType;                 //读写方式： 0：混合采集，1：始终采集，2：中断采集, 用于OPC方式：OPC变量的数据类型
        public string ItemName;                  //用于OPC方式：变量名称
        public csharpStruct_TagValue MaxRawValue;    //变量设定的最大原始值
        public csharpStruct_TagValue MaxValue;       //转换后的最大值
        public csharpStruct_TagValue MinRawValue;    //最小原始值
        public csharpStruct_TagValue MinValue;       //转换后的最小值
        public string RegName;                   //寄存器名
        public int RegType;                          //对应于寄存器的类型
        public int TagAccessID;                  //变量的访问类型（0: R/O, 1: W/O, 2: R/W）
        public int TagDataType;                  //变量的数据类型
        public string TagFullName;               //全名	通道名\设备名\变量名
        public string TagName;                       //变量名
        public int TimeAdjustment;                   //相对于质量戳新旧的修正秒数
        public int TimeZoneBias;                         //表示变量数据所在地的时区，单位小时

        public int TagGeneral1;                    //通用参数
        public int TagGeneral2;
        public int TagGeneral3;
        public int TagGeneral4;
        public int TagGeneral5;

        public string TagGeneral11;                   //通用参数
        public string TagGeneral12;
        public string TagGeneral13;
        public string TagGeneral14;
        public string TagGeneral15;
    }

    #endregion

    /// <summary>
    /// 写变量的类型，即csharpStruct_TagValue.DataType
    /// </summary>
    public enum csharpEnum_DataType
    {
        /// <summary>
        /// These codes match the DataType switch in AsyncWriteTags, where 3 is not accepted and
        /// counts as a failure.
        /// </summary>
        DataX_IOST_INT4 = 0,
        DataX_IOST_REAL8 = 1,
        DataX_IOST_STR = 2,
        DataX_IOST_BOOL = 3
    }

    #region delegate
    // 回调函数的定义
    public delegate void callbackIOServerStatusDelegate(csharpStruct_IOServerStatus structStatus);
    public delegate int callbackUserTagValueDelegate(csharpStruct_TagInfo[] TagValueArray);

    /// <summary>
    /// Invoked once per read batch, after the last tag arrives; number equals the array's length.
    /// </summary>
    public delegate void callbackUserReadDelegate(int handle, int number, csharpStruct_TagInfo[] csharpTagsValueArray);

    /// <summary>
    /// Receives the IDs as strings, split from the API's ':'-separated text with the last part
    /// dropped.
    /// </summary>
    public delegate void callbackUserWriteDelegate(int handle, string[] TagId); 
    #endregion
}
