/*
 * Converts one native tag record, as the read callbacks receive it, into the managed
 * csharpStruct_TagInfo that user callbacks get. The native type code picks the managed DataType.
 * Codes 0 to 7 become 0, with the integer in iTagValue and dTagValue. Code 8 becomes 3 and also
 * carries the native text. Codes 9 and 10 become 1, with the number parsed out of the native text.
 * Every other code becomes 2 with the text copied. Any exception is written to the log and falls
 * back to DataType 2 with the text "Value error".
 */
using System;

using UAClientUI_ErrorLog;
using UserClassLibrary;
using IOServerCSharpCommom;
namespace IOServerCSharpApiClassLibrary
{
    class csCommomFution
    {
        private classLog ADF_LOG = new classLog();

        /// <summary>
        /// TagValue is a struct passed by value, so the sign and ".0" edits made to its text below
        /// change only this copy, never the caller's record.
        /// </summary>
        public void changeTagsReadTypeToUserType(KSIOTagValueArray TagValue, out csharpStruct_TagInfo csharpTagValue)
        {//优化后，构建csharp元数据对象的改变类型方案。

            try
            {
                long tagType = TagValue.TagValueArray.TagValue.DataType;
                csharpTagValue = new csharpStruct_TagInfo();

                // ID, quality and field ID are narrowed from Int64 to int by plain casts.
                csharpTagValue.TagID = (int)TagValue.TagValueArray.TagID;
                csharpTagValue.QualityStamp = (int)TagValue.TagValueArray.QualityStamp;
                csharpTagValue.TagFieldID = (int)TagValue.TagValueArray.TagFieldID;

                csharpTagValue.TimeStamp.millseconds = (int)TagValue.TagValueArray.TimeStamp.millseconds;
                csharpTagValue.TimeStamp.seconds = (int)TagValue.TagValueArray.TimeStamp.seconds;

                // Seconds count from 1970-01-01. DateTime(1970, 1, 1) has Kind Unspecified, which
                // ToLocalTime treats as UTC, so the result is local time. Milliseconds are
                // appended as three digits, so 5 ms becomes ".005".
                System.DateTime currentTime = new System.DateTime(1970, 1, 1);
                currentTime = currentTime.AddSeconds(csharpTagValue.TimeStamp.seconds);
                currentTime = currentTime.ToLocalTime();
                // The date part is formatted by the current culture through DateTime.ToString().
                csharpTagValue.TimeStamp.dateTime = (currentTime.ToString() + '.' + TagValue.TagValueArray.TimeStamp.millseconds.ToString("D3"));

                // Codes 0 to 8 are the integer range that the enum_Sim_DataType comment gives as 0
                // to dt_ts.
                if (((-1 < tagType) && (tagType < 9)))
                {
                    csharpTagValue.TagValue.DataType = 0;
                    csharpTagValue.TagValue.iTagValue = (int)TagValue.TagValueArray.TagValue.iTagValue;
                    csharpTagValue.TagValue.strTagValue = ("NULL");
                    csharpTagValue.TagValue.dTagValue = TagValue.TagValueArray.TagValue.iTagValue;


                    // Code 8 keeps the integer set above, adds the native text and is reported as
                    // DataType 3.
                    if (tagType == 8)
                    {
                        csharpTagValue.TagValue.strTagValue = TagValue.TagValueArray.TagValue.strTagValue;
                        csharpTagValue.TagValue.DataType = 3;
                    }
                }
                else if ((tagType == 9) || (tagType == 10))
                {
                    csharpTagValue.TagValue.DataType = 1;

                    int isMinus = 0;//正负

                    // Any '-' anywhere marks the value negative, and every '-' is removed so the
                    // parse below sees digits only; the sign is put back after parsing.
                    if (TagValue.TagValueArray.TagValue.strTagValue.IndexOf("-") > -1)
                    {
                        isMinus = 1;//作为正负标志
                        TagValue.TagValueArray.TagValue.strTagValue = TagValue.TagValueArray.TagValue.strTagValue.Replace("-", "");//格式化
                    }

                    // A whole number comes without '.'; it is read as the same number with ".0".
                    if (TagValue.TagValueArray.TagValue.strTagValue.IndexOf(".") < 0)
                    {
                        TagValue.TagValueArray.TagValue.strTagValue += ".0";
                    }
                    // After the ".0" step there is always at least one '.', so sArray[1] exists;
                    // text after a second '.' is not read.
                    String[] sArray = TagValue.TagValueArray.TagValue.strTagValue.Split('.');

                    //限定小数部分最大精度18位
                    if (sArray[0].Length < 19 && sArray[1].Length < 19)
                    {
                        long longIntegerTryTest = 0;
                        long longFloatTryTest = 0;
                        bool longIntegerFlag = long.TryParse(sArray[0], out longIntegerTryTest);
                        bool longFloatFlag = long.TryParse(sArray[1], out longFloatTryTest);

                        if (longIntegerFlag && longFloatFlag)
                        {//能够转化成long，确保字符串能转换成数值类型

                            //限定整型部分小于int32最大值（强制转化会有负数问题）
                            if (longIntegerTryTest < 2147483648L)
                            {
                                // iTagValue gets the integer part only when it fits in int; above
                                // that it keeps 0 while dTagValue still holds the full value.
                                int intIntegerTryTest = 0;
                                if (int.TryParse(sArray[0], out intIntegerTryTest))
                                {
                                    csharpTagValue.TagValue.iTagValue = intIntegerTryTest;
                                }
                            }
                            double dFloatValue = Convert.ToInt64(sArray[1]);
                            // Example "1.123456": the fraction 123456 has six digits, so it is
                            // divided by 10000 to 12.3456 and then by 10^2 to 0.123456, the same
                            // as dividing by 10^6. Example "3.25": 25 / 10^2 = 0.25.
                            if (sArray[1].Length > 5)
                            {//毫秒精度4位有效，多的抛弃，避免转换miliseconds往下一个等级的秒进位，先放大10万倍过滤，再/10000
                                dFloatValue /= (10000);
                                csharpTagValue.TagValue.dTagValue = dFloatValue / Math.Pow(10, sArray[1].Length - 4);
                            }
                            else
                            {
                                csharpTagValue.TagValue.dTagValue = dFloatValue / Math.Pow(10, sArray[1].Length);
                            }

                            // Example "-12.5": the text is stripped to "12.5", and 12 + 0.5 gives
                            // 12.5. The negation below then makes dTagValue -12.5, iTagValue -12
                            // and the text "-12.5".
                            csharpTagValue.TagValue.dTagValue = longIntegerTryTest + csharpTagValue.TagValue.dTagValue;
                            // The text kept is the cleaned one, so a native "7" comes back as
                            // "7.0".
                            csharpTagValue.TagValue.strTagValue = TagValue.TagValueArray.TagValue.strTagValue;
                            if (isMinus == 1)
                            {//还原正负！
                                csharpTagValue.TagValue.dTagValue = -1 * csharpTagValue.TagValue.dTagValue;
                                csharpTagValue.TagValue.iTagValue = -1 * csharpTagValue.TagValue.iTagValue;
                                csharpTagValue.TagValue.strTagValue = "-" + csharpTagValue.TagValue.strTagValue;
                            }
                        }
                        else
                        {//超出long最大值，判断为非数值格式，仅保留string字符串
                            // Reached when either part fails to parse as long, such as "." or
                            // "1.2e3". When either part has 19 or more digits, neither branch runs
                            // and the value fields keep their defaults beside DataType 1.
                            csharpTagValue.TagValue.strTagValue = "Value error";
                        }
                    }

                }
                else
                {
                    csharpTagValue.TagValue.DataType = 2;

                    csharpTagValue.TagValue.iTagValue = 0;
                    csharpTagValue.TagValue.dTagValue = 0;
                    csharpTagValue.TagValue.strTagValue = TagValue.TagValueArray.TagValue.strTagValue;

                }



            }
            catch
            {
                // Any exception in the conversion lands here, such as a null text for codes 9 or
                // 10.
                String strTmp = ("***changeTagsReadTypeToUserType error");
                ADF_LOG.PRINT(true, strTmp + "\n");

                // The record is rebuilt from scratch so no half-filled values from the try
                // survive. ID, quality and time are kept, and the value becomes the text "Value
                // error".
                csharpTagValue = new csharpStruct_TagInfo();

                csharpTagValue.TagID = (int)TagValue.TagValueArray.TagID;
                csharpTagValue.QualityStamp = (int)TagValue.TagValueArray.QualityStamp;
                csharpTagValue.TagFieldID = (int)TagValue.TagValueArray.TagFieldID;

                csharpTagValue.TimeStamp.millseconds = (int)TagValue.TagValueArray.TimeStamp.millseconds;
                csharpTagValue.TimeStamp.seconds = (int)TagValue.TagValueArray.TimeStamp.seconds;

                System.DateTime currentTime = new System.DateTime(1970, 1, 1);
                currentTime = currentTime.AddSeconds(csharpTagValue.TimeStamp.seconds);
                currentTime = currentTime.ToLocalTime();
                csharpTagValue.TimeStamp.dateTime = (currentTime.ToString() + '.' + TagValue.TagValueArray.TimeStamp.millseconds.ToString("D3"));

                csharpTagValue.TagValue.DataType = 2;

                csharpTagValue.TagValue.iTagValue = 0;
                csharpTagValue.TagValue.dTagValue = 0;
                csharpTagValue.TagValue.strTagValue = ("Value error");

            }

        }

    }
}
