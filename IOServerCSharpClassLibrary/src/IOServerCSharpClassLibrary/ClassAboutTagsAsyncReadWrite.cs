/*
 * Sends asynchronous tag writes and reads through the imported API and turns the API's per-tag
 * callbacks back into user callbacks. Each public call first fetches the current handle through
 * getHandleDelegate and returns a negative code when it is below 1. RegisterReadWriteCallback must
 * run before reads: it stores the user callbacks and registers ReadCallbackFuc and
 * WriteCallbackFuc. Read results arrive one tag per callback and are gathered in
 * csharpTagsValueArray until the last index, then delivered together.
 */
using System;
using System.Collections.Generic;

using UserClassLibrary;
using IOServerCSharpCommom;
using IOServerCSharpApiClassLibrary;

namespace IOServerCSharpClassLibrary
{
    public class ClassAboutTagsAsyncReadWrite
    {
        /// <summary>
        /// Holds one read batch. It is reallocated when index 0 arrives and handed to the user when
        /// the last index arrives.
        /// </summary>
        private csharpStruct_TagInfo[] csharpTagsValueArray;

        /// <summary>
        /// Each instance keeps its own handle source. The static callbacks below are shared by every
        /// instance, so the newest registration replaces those of earlier ones.
        /// </summary>
        private getHandleDelegate GetHandleDelegate = null;

        private static System.Collections.Generic.Dictionary<int, System.Collections.Hashtable> DictionarySubscribe = new Dictionary<int, System.Collections.Hashtable>();

        private static callbackReadDelegate ReadDelegate = null;
        private static callbackWriteDelegate WriteDelegate = null;

        private static callbackUserWriteDelegate callbackUserWrite = null;
        private static callbackUserReadDelegate callbackUserRead = null;

        csCppAPIImport apiCppCall = new csCppAPIImport();
        csJavaAPIImport apiJavaCall = new csJavaAPIImport();

        csCommomFution commomFution = new csCommomFution();

        public ClassAboutTagsAsyncReadWrite(getHandleDelegate pdGetHandle)
        {
            GetHandleDelegate = pdGetHandle;
        }

        #region 异步读写
        /// <summary>
        /// Returns -1 without a live handle; otherwise returns the API's registration result.
        /// </summary>
        public int RegisterReadWriteCallback(callbackUserWriteDelegate UserWriteDelegate, callbackUserReadDelegate UserReadDelegate)
        {
            int Handle = 0;
            GetHandleDelegate(out Handle);

            if (Handle < 1)
            {
                return -1;
            }

            callbackUserWrite = UserWriteDelegate;
            callbackUserRead = UserReadDelegate;

            ReadDelegate = new callbackReadDelegate(ReadCallbackFuc);
            WriteDelegate = new callbackWriteDelegate(WriteCallbackFuc);
            return apiCppCall.KSIOCppCSharpRegisterReadWrite(Handle, ReadDelegate, WriteDelegate);
        }

        /// <summary>
        /// Returns -2 with no handle, -1 when number is outside 1..20000, and otherwise the count
        /// of tags not sent. number is used as the count, so it must not exceed TagsArray.Length.
        /// Example: three tags, one with TagId 0 and one with DataType 3, returns 2.
        /// </summary>
        public int AsyncWriteTags(csharpStruct_AsyncWriteTagsArray TagsArray)
        {
            int Handle = 0;
            GetHandleDelegate(out Handle);

            if (Handle < 1)
            {
                return -2;
            }

            Int32 nFailure = 0;
            int size = TagsArray.number;

            if (size < 1 || size > 20000)
            {
                return -1;
            }

            for (int i = 0; i < size; i++)
            {
                Struct_TagInfo tagInfo = new Struct_TagInfo();
                int dataType = TagsArray.TagsArray[i].TagValue.DataType;
                tagInfo.TagValue.DataType = dataType;
                tagInfo.TagID = TagsArray.TagsArray[i].TagId;

                // IDs of 0 or below are counted as failures and not sent.
                if (tagInfo.TagID > 0)
                {
                    if (0 == dataType)
                    {
                        tagInfo.TagValue.iTagValue = TagsArray.TagsArray[i].TagValue.iTagValue;
                    }
                    else if (1 == dataType)
                    {
                        // Doubles go as text with a decimal point, whatever the culture: 5 gives "5",
                        // sent as "5.0"; 2.5 stays "2.5".
                        tagInfo.TagValue.strTagValue = TagsArray.TagsArray[i].TagValue.dTagValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        string strValue = tagInfo.TagValue.strTagValue;
                        int nIndex = strValue.IndexOf('.');

                        if (-1 == nIndex)
                        {
                            strValue += ".0";
                            tagInfo.TagValue.strTagValue = strValue;
                        }
                    }
                    else if (2 == dataType)
                    {
                        tagInfo.TagValue.strTagValue = TagsArray.TagsArray[i].TagValue.strTagValue;
                    }
                    else
                    {
                        // Any other type, including 3 (DataX_IOST_BOOL), counts as a failure and
                        // is skipped.
                        nFailure++;
                        continue;
                    }

                    apiCppCall.KSIOCppCSharpAsyncWriteTags(Handle, tagInfo);
                }
                else
                {
                    nFailure++;
                }

            }

            return nFailure;
        }

        /// <summary>
        /// Returns 0 once the request is handed over and -2 if no read callback is registered.
        /// Returns -1 without a handle or if the API call throws. Values come later through
        /// ReadCallbackFuc.
        /// </summary>
        public int AsyncReadTags(int[] tagsID)
        {
            int Handle = 0;
            GetHandleDelegate(out Handle);

            if (Handle < 1)
            {
                return -1;
            }

            int size = tagsID.Length;

            try
            {
                if (ReadDelegate == null)
                {
                    return -2;
                }

                apiJavaCall.KSIOJAVACSharpAsyncReadTagsValueByIDs(Handle, tagsID, size, 0);
            }
            catch
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// For Number 3, calls with subArray 0, 1 and 2 fill the array, and the call with 2 invokes
        /// the user callback. A batch must begin with index 0, because that call allocates the
        /// array.
        /// </summary>
        private int ReadCallbackFuc(ref int handle, int subArray, KSIOTagValueArray TagValueArray)
        {
            csharpStruct_TagInfo TagValue;

            //类型转换，转换成用户易调用的数据类型
            commomFution.changeTagsReadTypeToUserType(TagValueArray, out TagValue);

            if (0 == subArray)
            {
                csharpTagsValueArray = new csharpStruct_TagInfo[TagValueArray.Number];
            }

            csharpTagsValueArray[subArray] = TagValue;

            if (subArray == TagValueArray.Number - 1)
            {
                callbackUserRead(handle, TagValueArray.Number, csharpTagsValueArray);
            }

            return 0;
        }

        private int WriteCallbackFuc(ref int handle, string strTagId)
        {
            string[] tagsIdBuffer = null;
            string[] strTagsId = null;

            // The last ':'-separated part is dropped: "12:15:" gives "12" and "15".
            tagsIdBuffer = strTagId.Split(':');
            strTagsId = new string[tagsIdBuffer.Length - 1];

            for (int i = 0; i < tagsIdBuffer.Length - 1; i++)
            {
                strTagsId[i] = tagsIdBuffer[i];
            }

            callbackUserWrite(handle, strTagsId);

            return 0;
        }

        #endregion
    }
}
