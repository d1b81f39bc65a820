/*
 * Reads tags and waits for their values, and writes tags one by one through the native synchronous
 * write. SyncReadTags starts the native read with this instance's ReadCallbackFuc, then polls
 * SyncCallbackFlag every 100 ms while pumping the Windows message queue. The callback fills
 * csharpTagsValueArray by tag index and sets the flag at the last index, and the poll then returns
 * the array. The flag and the array are instance fields shared by the poll and the callback. The
 * two write methods build one Struct_TagInfo per entry and differ in their checks and in whether
 * native results are handed back.
 */
using System;
using System.Windows.Forms;

using UAClientUI_ErrorLog;
using UserClassLibrary;
using IOServerCSharpApiClassLibrary;
using IOServerCSharpCommom;



namespace IOServerCSharpClassLibrary
{
    public class ClassAboutTagsSyncReadWrite
    {
        getHandleDelegate GetHandleDelegate;
        csCommomFution commomFution = new csCommomFution();
        csCppAPIImport apiCppCall = new csCppAPIImport();
        csJavaAPIImport apiJavaCall = new csJavaAPIImport();
        /// <summary>
        /// 1 means a full batch has arrived and SyncReadTags has not yet taken it.
        /// </summary>
        int SyncCallbackFlag = 0;
        /// <summary>
        /// Held in this instance's field so the delegate stays reachable while the native library
        /// may still call it, and another instance's read does not replace it.
        /// </summary>
        private callbackReadDelegate SyncReadDelegate;
        private csharpStruct_TagInfo[] csharpTagsValueArray;

        public ClassAboutTagsSyncReadWrite(getHandleDelegate pdGetHandle)
        {
            GetHandleDelegate = pdGetHandle;
        }

        /// <summary>
        /// TagsValueArray starts as the previous batch's array, which is null before any read. An
        /// early return or a timeout therefore hands back the previous batch. Returns -1 without a
        /// handle, the native code when the request fails, -2 after a timeout, otherwise 0.
        /// </summary>
        public int SyncReadTags(int[] tagsID, out csharpStruct_TagInfo[] TagsValueArray)
        {
            //非static，必须在同一读取客户端内执行
            TagsValueArray = csharpTagsValueArray;

            long handle = 0;
            GetHandleDelegate(out handle);
            if (handle < 1)
                return -1;

            int tagCnt = tagsID.Length;

            SyncReadDelegate = new callbackReadDelegate(ReadCallbackFuc);
            // A batch left from an earlier read that ran out of time is not taken for this one.
            SyncCallbackFlag = 0;

            // A non-zero native result is returned straight to the caller without any waiting.
            int strFlag = apiCppCall.KSIOCppCSharpSyncReadTags(handle, tagCnt, tagsID, SyncReadDelegate);//采用异步读，非阻塞，归集每个tag返回直接显示客户端。

            if (strFlag != 0)
                return strFlag;


            // Up to 800 tags get 10 polls (about 1 s), up to 3000 get 25 (about 2.5 s), and more
            // get 50 (about 5 s); for example, 1000 tags get 25 polls.
            int readTime = 0;
            if (tagCnt > 3000)
            {
                readTime = 50;
            }
            else if (tagCnt > 800)
            {
                readTime = 25;
            }
            else
            {
                readTime = 10;
            }
            for (int i = 0; i < readTime; i++)
            {
                if (SyncCallbackFlag == 1)
                {
                    // Clearing the flag before returning lets the next batch be detected.
                    SyncCallbackFlag = 0;
                    TagsValueArray = csharpTagsValueArray;
                    return 0;
                }
                Delay(100);//100毫秒
            }

            return -2;
        }

        private int ReadCallbackFuc(long handle, int subArray, KSIOTagValueArray TagValueArray)
        {
            // When a new batch starts while the previous one is still untaken, SyncReadTags gets
            // one more second to see the flag. Delay pumps messages meanwhile, and the flag is
            // then cleared for the new batch.
            if (SyncCallbackFlag == 1)
            {
                Delay(1000);
                SyncCallbackFlag = 0;
            }

            csharpStruct_TagInfo userTagValueArray;
            commomFution.changeTagsReadTypeToUserType(TagValueArray, out userTagValueArray);
            if (subArray == 0)
            {
                csharpTagsValueArray = new csharpStruct_TagInfo[TagValueArray.Number];
            }
            csharpTagsValueArray[subArray] = userTagValueArray;
            // The flag is set at the last index, since subArray + 2 > Number means subArray >=
            // Number - 1; with Number 5 that is index 4.
            if ((subArray + 2) > TagValueArray.Number)
            {
                SyncCallbackFlag = 1;
            }

            return 0;
        }

        /// <summary>
        /// Spins on Environment.TickCount and calls Application.DoEvents in the loop. The thread
        /// stays busy, yet window messages are handled during the wait, so other UI code can run in
        /// the middle of a read. The int subtraction wraps, so the elapsed count stays right when
        /// TickCount rolls over.
        /// </summary>
        private static void Delay(int milliSecond)
        {
            int start = Environment.TickCount;
            while (Math.Abs(Environment.TickCount - start) < milliSecond)//毫秒
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Unlike the overload below, this one checks neither the handle nor the count. iReturn has
        /// one slot per entry: the native result for each sent tag, 1 for an unknown type code, and
        /// 0 left for a TagId of 0 or below. Returns the number of entries not sent.
        /// </summary>
        public int SyncWriteTags(csharpStruct_AsyncWriteTagsArray TagsArray, out int[] iReturn)
        {

            iReturn = new int[TagsArray.number];//外部接口获取同步tag 写入后的反馈值。

            long handle = 0;
            GetHandleDelegate(out handle);
            int errorCnt = 0;
            int number = TagsArray.number;

            for (int i = 0; i < number; i++)
            {
                Struct_TagInfo pTagValueArray = new Struct_TagInfo();

                int tagType = TagsArray.TagsArray[i].TagValue.DataType;
                pTagValueArray.TagValue.DataType = tagType;
                pTagValueArray.TagID = TagsArray.TagsArray[i].TagId;

                if (pTagValueArray.TagID > 0)
                {
                    if (0 == tagType)
                    {
                        pTagValueArray.TagValue.iTagValue = TagsArray.TagsArray[i].TagValue.iTagValue;
                    }
                    else if (1 == tagType)
                    {
                        // Doubles are sent with invariant ToString here, with no ".0" added. DataType
                        // 3 is sent as text, the same as 2.
                        pTagValueArray.TagValue.strTagValue = TagsArray.TagsArray[i].TagValue.dTagValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (2 == tagType)
                    {
                        pTagValueArray.TagValue.strTagValue = TagsArray.TagsArray[i].TagValue.strTagValue;
                    }
                    else if (3 == tagType)
                    {
                        pTagValueArray.TagValue.strTagValue = TagsArray.TagsArray[i].TagValue.strTagValue;
                    }
                    else
                    {
                        errorCnt++;

                        iReturn[i] = 1;
                        continue;
                    }

                    iReturn[i] = apiCppCall.KSIOCppCSharpSyncWriteTags(handle, pTagValueArray);

                }
                else
                {
                    errorCnt++;
                }
            }

            return errorCnt;
        }

        /// <summary>
        /// Returns -2 without a handle and -1 when the count is outside 1 to 20000. Otherwise
        /// returns the number of entries skipped; native write results are not checked.
        /// </summary>
        public int SyncWriteTags(csharpStruct_AsyncWriteTagsArray TagsArray)
        {
            long handle = 0;
            GetHandleDelegate(out handle);
            if (handle < 1)
                return -2;
            int errorCnt = 0;
            int number = TagsArray.number;
            if ((number < 1) || (number > 20000))
            {
                return -1;
            }

            for (int i = 0; i < number; i++)
            {
                Struct_TagInfo pTagValueArray = new Struct_TagInfo();

                int tagType = TagsArray.TagsArray[i].TagValue.DataType;
                pTagValueArray.TagValue.DataType = tagType;
                pTagValueArray.TagID = TagsArray.TagsArray[i].TagId;

                if (pTagValueArray.TagID > 0)
                {
                    if (0 == tagType)
                    {
                        pTagValueArray.TagValue.iTagValue = TagsArray.TagsArray[i].TagValue.iTagValue;
                    }
                    else if (1 == tagType)
                    {
                        pTagValueArray.TagValue.strTagValue = TagsArray.TagsArray[i].TagValue.dTagValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (2 == tagType)
                    {
                        pTagValueArray.TagValue.strTagValue = TagsArray.TagsArray[i].TagValue.strTagValue;
                    }
                    else if (3 == tagType)
                    {
                        pTagValueArray.TagValue.strTagValue = TagsArray.TagsArray[i].TagValue.strTagValue;
                    }
                    else
                    {
                        errorCnt++;
                        continue;
                    }
                    apiCppCall.KSIOCppCSharpSyncWriteTags(handle, pTagValueArray);

                }
                else
                {
                    errorCnt++;
                }
            }

            return errorCnt;
        }

    }
}
