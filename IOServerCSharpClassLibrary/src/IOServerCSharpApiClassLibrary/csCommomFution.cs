/*
 * Converts one tag reading from the KSIOTagValueArray wrapper into a csharpStruct_TagInfo, copying
 * its ID, quality, field ID and timestamp and sorting the value into a user type by the source
 * data type code. Codes 0–8 become type 0 (code 8 becomes type 3 and keeps its text), 9 and 10 are
 * rebuilt from their text into a double and an int part as type 1, and all other codes pass
 * through as text with type 2. An exception is logged through the instance's classLog and yields a
 * type 2 record whose text is "Value error".
 */
using System;
using UserClassLibrary;
using UAClientUI_ErrorLog;

namespace IOServerCSharpApiClassLibrary
{
    class csCommomFution
    {
        /// <summary>
        /// Built with each instance, and the classLog constructor prepares the log folder and file
        /// at that point, so every new converter touches the disk.
        /// </summary>
        private classLog ADF_LOG = new classLog();

        public void changeTagsReadTypeToUserType(KSIOTagValueArray TagValue, out csharpStruct_TagInfo csharpTagValue)//将TagValue转成userType
        {
            try
            {
                int dataType = TagValue.TagValueArray.TagValue.DataType;
                csharpTagValue = new csharpStruct_TagInfo();
                csharpTagValue.TagID = TagValue.TagValueArray.TagID;
                csharpTagValue.QualityStamp = TagValue.TagValueArray.QualityStamp;
                csharpTagValue.TagFieldID = TagValue.TagValueArray.TagFieldID;
                csharpTagValue.TimeStamp.millseconds = TagValue.TagValueArray.TimeStamp.millseconds;
                csharpTagValue.TimeStamp.seconds = TagValue.TagValueArray.TimeStamp.seconds;
                // seconds count from 1970-01-01; ToLocalTime treats this Unspecified date as UTC.
                // The text uses the current culture's format with the milliseconds appended as three
                // digits.
                DateTime timeStampStart = new System.DateTime(1970, 1, 1);
                timeStampStart = timeStampStart.AddSeconds(csharpTagValue.TimeStamp.seconds);
                timeStampStart = timeStampStart.ToLocalTime();
                csharpTagValue.TimeStamp.dateTime = timeStampStart.ToString() + "." + TagValue.TagValueArray.TimeStamp.millseconds.ToString("D3");
                // The int-like codes keep the raw integer in iTagValue, and strTagValue is a fixed
                // "NULL" marker except for code 8.
                if (dataType > -1 && dataType < 9)//int
                {
                    csharpTagValue.TagValue.DataType = 0;
                    csharpTagValue.TagValue.iTagValue = TagValue.TagValueArray.TagValue.iTagValue;
                    csharpTagValue.TagValue.strTagValue = "NULL";
                    csharpTagValue.TagValue.dTagValue = TagValue.TagValueArray.TagValue.iTagValue;//为了处理整形 类型的tag读取时 在strTagValue中没有数据 在应用层通过tagvalue.iTagValue取值
                    // Code 8 keeps the integer fields set above but is reported as type 3 with the
                    // source text.
                    if (dataType == 8)
                    {
                        csharpTagValue.TagValue.strTagValue = TagValue.TagValueArray.TagValue.strTagValue;
                        csharpTagValue.TagValue.DataType = 3;
                    }
                }
                else if (dataType == 9 || dataType == 10)//double && float
                {
                    // Nothing below clears the value fields, so if either part of the split is 19
                    // digits or longer they are left as the new instance set them.
                    csharpTagValue.TagValue.DataType = 1;

                    #region 将double/float转成以下形式 小数点前9位数  小数点后 5位数
                    //此方法先判断是不是小于0 如果是则先将负号去掉再转成整形和小数点形式
                    int isMinus = 0;
                    // Every "-" is stripped so both parts parse as unsigned; isMinus restores the
                    // sign at the end.
                    if (TagValue.TagValueArray.TagValue.strTagValue.IndexOf("-") > -1)
                    {
                        isMinus = 1;
                        TagValue.TagValueArray.TagValue.strTagValue = TagValue.TagValueArray.TagValue.strTagValue.Replace("-", "");
                    }
                    // A whole number comes without "."; it is read as the same number with ".0".
                    if (TagValue.TagValueArray.TagValue.strTagValue.IndexOf(".") < 0)
                    {
                        // The stored strTagValue also gets this suffix: "-7" ends up as "-7.0".
                        TagValue.TagValueArray.TagValue.strTagValue += ".0";
                    }
                    if (TagValue.TagValueArray.TagValue.strTagValue.IndexOf(".") > -1)//带小数点
                    {
                        // Only the first two pieces are used: "1.2.3" yields 1 and 2, and the rest
                        // is ignored.
                        string[] sArray = TagValue.TagValueArray.TagValue.strTagValue.Split('.');//小数点前如果多于20位数
                        // The 19-digit limit keeps each part within long's range, since any
                        // 18-digit number is below long.MaxValue.
                        if (sArray[0].Length < 19 && sArray[1].Length < 19)
                        {
                            long longIntegerTryTest = 0;
                            long longFloatTryTest = 0;
                            bool longIntegerFlag = long.TryParse(sArray[0], out longIntegerTryTest);//小数点前
                            bool longFloatFlag = long.TryParse(sArray[1], out longFloatTryTest);//小数点后
                            // Text with anything but digits, such as "1e5" (read as "1e5.0"),
                            // fails to parse, and the value becomes "Value error" with type 1.
                            if (longIntegerFlag && longFloatFlag)
                            {
                                // iTagValue gets the whole part only when it fits an int; larger
                                // whole parts leave iTagValue as it was and reach only dTagValue.
                                if (longIntegerTryTest < 2147483648)
                                {
                                    int intIntegerTryTest = 0;
                                    if (int.TryParse(sArray[0], out intIntegerTryTest))
                                    {
                                        csharpTagValue.TagValue.iTagValue = intIntegerTryTest;//这个是用来处理对整形和小数点前部分位数小于10数的情况 这样kepserver在sdk中处理小数点前小于10位数的tag值时为整形数据（不带小数点）而小于0（不带小数点的小数点前为0挂小数点后的）都被转为了0
                                    }
                                }
                                // Long fractions are cut by integer division: "3.1234567" gives
                                // 1234567 / 10000 = 123, then 123 / 10^3 = 0.123, so dTagValue is
                                // 3.123 and only the first length minus 4 digits remain.
                                if (sArray[1].Length > 5)
                                {
                                    longFloatTryTest = longFloatTryTest / 10000;
                                    csharpTagValue.TagValue.dTagValue = longFloatTryTest / Math.Pow(10, sArray[1].Length - 4);
                                }
                                else
                                {
                                    // Up to 5 digits are scaled by their count, so leading zeros
                                    // count: "0.05" gives 5 / 100 = 0.05.
                                    csharpTagValue.TagValue.dTagValue = longFloatTryTest / Math.Pow(10, sArray[1].Length);
                                }
                                csharpTagValue.TagValue.dTagValue = longIntegerTryTest + csharpTagValue.TagValue.dTagValue;

                                // The stored text is the reshaped, unsigned string, including any
                                // added ".0".
                                csharpTagValue.TagValue.strTagValue = TagValue.TagValueArray.TagValue.strTagValue;
                                //如果原字符串小于0 则重新还原为原值
                                if (isMinus == 1)
                                {
                                    // Example: "-12.5" was parsed as 12.5, giving iTagValue -12,
                                    // dTagValue -12.5 and strTagValue "-12.5".
                                    csharpTagValue.TagValue.dTagValue = -1 * csharpTagValue.TagValue.dTagValue;
                                    csharpTagValue.TagValue.iTagValue = -1 * csharpTagValue.TagValue.iTagValue;
                                    csharpTagValue.TagValue.strTagValue = "-" + csharpTagValue.TagValue.strTagValue;
                                }
                            }
                            else
                            {
                                csharpTagValue.TagValue.strTagValue = "Value error";
                            }
                        }
                    }
                    #endregion
                }
                else//其他都是string(字符串和Unicode)
                {
                    // Codes below 0 or above 10 land here too, not only text types.
                    csharpTagValue.TagValue.DataType = 2;
                    csharpTagValue.TagValue.iTagValue = 0;
                    csharpTagValue.TagValue.dTagValue = 0.0;
                    csharpTagValue.TagValue.strTagValue = TagValue.TagValueArray.TagValue.strTagValue;
                }
            }
            catch
            {
                // In the 9/10 branch, a null strTagValue throws at its first IndexOf and ends
                // here.
                string LOG = "***changeTagsReadTypeToUserType error";
                ADF_LOG.PRINT(true, LOG + "\n");

                csharpTagValue = new csharpStruct_TagInfo();
                csharpTagValue.TagID = TagValue.TagValueArray.TagID;
                csharpTagValue.QualityStamp = TagValue.TagValueArray.QualityStamp;
                csharpTagValue.TagFieldID = TagValue.TagValueArray.TagFieldID;
                csharpTagValue.TimeStamp.millseconds = TagValue.TagValueArray.TimeStamp.millseconds;
                csharpTagValue.TimeStamp.seconds = TagValue.TagValueArray.TimeStamp.seconds;
                DateTime timeStampStart = new System.DateTime(1970, 1, 1);
                timeStampStart = timeStampStart.AddSeconds(csharpTagValue.TimeStamp.seconds);
                timeStampStart = timeStampStart.ToLocalTime();
                csharpTagValue.TimeStamp.dateTime = timeStampStart.ToString() + "." + TagValue.TagValueArray.TimeStamp.millseconds.ToString("D3");

                csharpTagValue.TagValue.DataType = 2;
                csharpTagValue.TagValue.iTagValue = 0;
                csharpTagValue.TagValue.dTagValue = 0.0;
                csharpTagValue.TagValue.strTagValue = "Value error";
            }
        }
    }
}
