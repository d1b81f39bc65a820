/*
 * Turns the native library's callback-based read into a blocking call, and writes tags one at a
 * time. SyncReadTags hands the IDs and ReadCallbackFuc to the native read, then polls
 * SyncCallbackFlag while Delay keeps the Windows message loop running. ReadCallbackFuc fills
 * csharpTagsValueArray element by element and raises the flag after the last one. Because the flag
 * and the result array are instance fields, one instance should run only one read at a time. The
 * two SyncWriteTags overloads build a Struct_TagInfo from each entry according to its data type
 * and send it with a separate native write; one overload reports a status per tag, the other only
 * counts the tags it rejected.
 */
using System;
using System.Windows.Forms;
using IOServerCSharpApiClassLibrary;
using UserClassLibrary;
using IOServerCSharpCommom;
using UAClientUI_ErrorLog;

namespace IOServerCSharpClassLibrary
{
    /// <summary>
    /// tag同步读写服务
    /// </summary>
    public class ClassAboutTagsSyncReadWrite
    {
        private classLog ADF_LOG = new classLog();

        private getHandleDelegate GetHandleDelegate;

        csCommomFution commomFution = new csCommomFution();

        csCppAPIImport apiCppCall = new csCppAPIImport();

        csJavaAPIImport apiJavaCall = new csJavaAPIImport();

        /// <summary>
        /// 0 while a read is pending; 1 once ReadCallbackFuc has stored the last element of a
        /// batch.
        /// </summary>
        int SyncCallbackFlag;

        callbackReadDelegate SyncReadDelegate;

        /// <summary>
        /// Replaced by a new array whenever a callback arrives with subArray 0, so an array already
        /// handed to a caller is not overwritten by later reads.
        /// </summary>
        csharpStruct_TagInfo[] csharpTagsValueArray;

        public ClassAboutTagsSyncReadWrite(getHandleDelegate pdGetHandle)
        {
            this.GetHandleDelegate = pdGetHandle;
        }


        #region 同步读写有关服务。注意资源问题。、

        /// <summary>
        /// /*注意同步上送数量不能大于固定值*/
        /// </summary>
        public int SyncReadTags(int[] tagsID, out csharpStruct_TagInfo[] TagsValueArray)
        {
            // An out parameter must be assigned before any return. Early returns therefore hand
            // back the array from the previous completed read, or null if none has completed;
            // only a return of 0 gives this read's values.
            TagsValueArray = csharpTagsValueArray;
           try
           {
               int iHandle = 0;
               this.GetHandleDelegate(out iHandle);
               if (iHandle < 1)
               {
                   return -1;
               }
               int iNumber = tagsID.Length;
               // The delegate is kept in this instance's field so it stays reachable while native
               // code calls back; another instance's read does not replace it.
               SyncReadDelegate = new callbackReadDelegate(this.ReadCallbackFuc);
               // A batch left from an earlier read that ran out of time is not taken for this one.
               SyncCallbackFlag = 0;
               // A non-zero status means the request itself failed. In that case nothing is
               // awaited and the status is returned as is.
               int iReturn = apiCppCall.KSIOCppCSharpSyncReadTags(iHandle, iNumber, tagsID, SyncReadDelegate);
               if (iReturn != 0)
               {
                   return iReturn;
               }
               int outCount = 0;

               // The wait budget scales with the tag count, polled every 100 ms. Above 3000 tags
               // it waits up to 5 s, above 800 up to 2.5 s, and otherwise up to 1 s. If no
               // completion arrives in time, the method returns -2; an exception gives -3.
               if (iNumber > 3000)
               {
                   outCount = 50;
               }
               else if (iNumber > 800)
               {
                   outCount = 25;
               }
               else
               {
                   outCount = 10;
               }
               // The flag is checked before each wait, so a batch completed during the native call
               // returns at once, without delay.
               for (int i = 0; i < outCount; i++)
               {
                   if (SyncCallbackFlag == 1)
                   {
                       // Clearing the flag here also keeps ReadCallbackFuc's entry check from
                       // delaying the next batch by a second.
                       SyncCallbackFlag = 0;   //一定要把这个值设置为0
                       TagsValueArray = this.csharpTagsValueArray;
                       return 0;
                   }
                   Delay(100);
               }
               return -2;
           }
           catch (Exception Ex)
           {
               // The exception is shown in a message box on the calling thread and logged before
               // -3 is returned, so the call blocks until the box is closed.
               MessageBox.Show(Ex.Message + "\n" + Ex.StackTrace);
               ADF_LOG.PRINT(true, Ex.Message + "\n" + Ex.StackTrace);
           }
            return -3;
        }


        /// <summary>
        /// Native code calls this once per element, with subArray as the element's index and
        /// TagValueArray.Number as the batch size.
        /// </summary>
        int ReadCallbackFuc(ref int handle, int subArray, KSIOTagValueArray TagValueArray)
        {
            // If the previous batch was never collected, this waits a second while pumping
            // messages, then clears the flag before taking this element.
            if (SyncCallbackFlag == 1)
            {
                Delay(1000);
                SyncCallbackFlag = 0;
            }
            csharpStruct_TagInfo csharpTagValue;
            this.commomFution.changeTagsReadTypeToUserType(TagValueArray,out csharpTagValue);
            if (subArray == 0)
            {
                // subArray 0 starts a new batch sized to Number; later elements must then arrive
                // with indices below Number.
                csharpTagsValueArray = new csharpStruct_TagInfo[TagValueArray.Number];
            }
            this.csharpTagsValueArray[subArray] = csharpTagValue;
            // True only for the last index. With Number 3, indices 0 and 1 give 2 and 3, neither
            // above 3, while index 2 gives 4 and marks the batch done.
            if ((subArray + 2) > TagValueArray.Number)
            {
                SyncCallbackFlag = 1;
            }            
            return 0;
        }

        /// <summary>
        /// Spins instead of sleeping and calls Application.DoEvents on each pass, so the calling
        /// thread keeps handling window messages during the wait. Those messages can run other
        /// handlers, including code that calls into this instance again.
        /// </summary>
        private static void Delay(int milliSecond)
        {
            // Elapsed time is the difference between Environment.TickCount values, in
            // milliseconds.
            Int32 start = Environment.TickCount;
            while (Math.Abs(Environment.TickCount - start) < milliSecond)
            {
                Application.DoEvents();
            }
        }

        #endregion 同步读写有关服务。注意资源问题。、

        #region 同步写服务

        /// <summary>
        /// 同步写变量方法。返回写入无效变量的总数量
        /// </summary>
        /// <param name="TagsArray">写变量的类型请看枚举 csharpEnum_DataType</param>
        /// <param name="iReturn">每个变量写入后的返回值，大于0表示正常写入，他表示写入后的错误码；小于0为工作站内部错误</param>
        public int SyncWriteTags(csharpStruct_AsyncWriteTagsArray TagsArray, out int[] iReturn)
        {
            // Holds one status slot per requested tag; slots for tags whose TagID is 0 or below
            // stay 0.
            iReturn = new int[TagsArray.number];
            int iHandle = 0;
            this.GetHandleDelegate(out iHandle);
            int iFalsenumber = 0;
            int Number = TagsArray.number;
            for (int i = 0; i < Number; ++i)
            {
                Struct_TagInfo csharpTagValue = new Struct_TagInfo();
                // Assumes TagsArray.TagsArray holds at least number entries, because the loop runs
                // by the count field, not by the array length.
                int DataType = TagsArray.TagsArray[i].TagValue.DataType;
                csharpTagValue.TagValue.DataType = DataType;
                csharpTagValue.TagID = TagsArray.TagsArray[i].TagId;
                if (csharpTagValue.TagID > 0)
                {
                    // INT4 goes into the integer field; REAL8, STR and BOOL are all sent through
                    // the string field.
                    if (DataType == (int)csharpEnum_DataType.DataX_IOST_INT4)
                    {
                        csharpTagValue.TagValue.iTagValue = TagsArray.TagsArray[i].TagValue.iTagValue;
                    }
                    else if (DataType == (int)csharpEnum_DataType.DataX_IOST_REAL8)
                    {
                        // The invariant culture sends 3.5 as "3.5" whatever the current culture.
                        csharpTagValue.TagValue.strTagValue = TagsArray.TagsArray[i].TagValue.dTagValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (DataType == (int)csharpEnum_DataType.DataX_IOST_STR)
                    {
                        csharpTagValue.TagValue.strTagValue = TagsArray.TagsArray[i].TagValue.strTagValue;
                    }
                    else if (DataType == (int)csharpEnum_DataType.DataX_IOST_BOOL)
                    {
                        csharpTagValue.TagValue.strTagValue = TagsArray.TagsArray[i].TagValue.strTagValue;
                    }
                    else
                    {
                        iFalsenumber++;
                        // An unsupported type is counted as a failure and records status 1, and
                        // nothing is sent for this tag.
                        iReturn[i] = 1;//变量类型错误
                        continue;
                    }
                    // The native status is stored per tag but is not added to the returned count,
                    // which counts only the tags rejected here. Example: entries with TagID 0, an
                    // unsupported type and a valid INT4 return 2, with statuses 0, 1 and the
                    // native result.
                    iReturn[i] = apiCppCall.KSIOCppCSharpSyncWriteTags(iHandle, csharpTagValue);
                }
                else
                {
                    iFalsenumber++;
                }
            }
            return iFalsenumber;
        }


        /// <summary>
        /// 同步写方法，返回写入无效变量的总数量，这个函数会因为资源的问题导致某些变量写不成功。
        /// </summary>
        public int SyncWriteTags(csharpStruct_AsyncWriteTagsArray TagsArray)
        {
            int iHandle = 0;
            this.GetHandleDelegate(out iHandle);
            if (iHandle < 1)
            {
                // Negative returns mean nothing was written: -2 for no connection, -1 for a count
                // outside 1 to 20000. Otherwise the result is a count of zero or more.
                return -2;
            }
            int iFalsenumber = 0;
            int Number = TagsArray.number;
            if (Number < 1 || Number > 20000)
            {
                return -1;
            }
            for (int i = 0; i < Number; ++i)
            {
                Struct_TagInfo csharpTagValue = new Struct_TagInfo();
                int DataType = TagsArray.TagsArray[i].TagValue.DataType;
                csharpTagValue.TagValue.DataType = DataType;
                csharpTagValue.TagID = TagsArray.TagsArray[i].TagId;
                if (csharpTagValue.TagID > 0)
                {

                    if (DataType == (int)csharpEnum_DataType.DataX_IOST_INT4)
                    {
                        csharpTagValue.TagValue.iTagValue = TagsArray.TagsArray[i].TagValue.iTagValue;
                    }
                    else if (DataType == (int)csharpEnum_DataType.DataX_IOST_REAL8)
                    {
                        csharpTagValue.TagValue.strTagValue = TagsArray.TagsArray[i].TagValue.dTagValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (DataType == (int)csharpEnum_DataType.DataX_IOST_STR)
                    {
                        csharpTagValue.TagValue.strTagValue = TagsArray.TagsArray[i].TagValue.strTagValue;
                    }
                    else if (DataType == (int)csharpEnum_DataType.DataX_IOST_BOOL)
                    {
                        csharpTagValue.TagValue.strTagValue = TagsArray.TagsArray[i].TagValue.strTagValue;
                    }
                    else
                    {
                        iFalsenumber++;
                        continue;
                    }
                    // The native status is discarded here, so a failed native write does not raise
                    // the returned count; the overload with per-tag statuses reports it.
                    apiCppCall.KSIOCppCSharpSyncWriteTags(iHandle, csharpTagValue);
                }
                else
                {
                    iFalsenumber++;
                }
            }
            return iFalsenumber;
        }
        #endregion 同步写服务
    }
}
