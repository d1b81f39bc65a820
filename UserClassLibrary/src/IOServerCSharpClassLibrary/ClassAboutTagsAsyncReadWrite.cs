/*
 * Writes tags without waiting for results, and starts asynchronous reads whose values are
 * delivered to a user read callback. The handle comes from the getHandleDelegate given to the
 * constructor, and each call returns early when it is below 1. RegisterReadWriteCallback must run
 * before AsyncReadTags, which refuses to read until a read callback exists. The read and write
 * delegates and both user callbacks are static, so registering through any instance replaces them
 * for all instances. Incoming reads fill the array of the instance that registered last.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UAClientUI_ErrorLog;
using UserClassLibrary;
using IOServerCSharpApiClassLibrary;
using IOServerCSharpCommom;



namespace IOServerCSharpClassLibrary
{
    public class ClassAboutTagsAsyncReadWrite
    {
        csCppAPIImport apiCppCall = new csCppAPIImport();
        csJavaAPIImport apiJavaCall = new csJavaAPIImport();
        csCommomFution commomFution = new csCommomFution();
        /// <summary>
        /// Each instance uses the handle source passed to its own constructor.
        /// </summary>
        private getHandleDelegate GetHandleDelegate = null;

        private static Dictionary<long, System.Collections.Hashtable> DictionarySubscribe = new Dictionary<long, System.Collections.Hashtable>();
        /// <summary>
        /// Static fields keep the delegates reachable while the native library may still call them.
        /// </summary>
        private static callbackReadDelegate ReadDelegate = null;
        private static callbackWriteDelegate WriteDelegate = null;
        private static callbackUserWriteDelegate callbackUserWrite = null;
        private static callbackUserReadDelegate callbackUserRead = null;
        /// <summary>
        /// Holds one read batch and is replaced when index 0 of a new batch arrives.
        /// </summary>
        private csharpStruct_TagInfo[] csharpTagsValueArray;

        public ClassAboutTagsAsyncReadWrite(getHandleDelegate pdGetHandle)
        {
            GetHandleDelegate = pdGetHandle;
        }

        /// <summary>
        /// Returns -1 without a handle, otherwise the native registration result.
        /// </summary>
        public int RegisterReadWriteCallback(callbackUserWriteDelegate UserWriteDelegate, callbackUserReadDelegate UserReadDelegate)
        {
            long handle = 0;
            GetHandleDelegate(out handle);
            if (handle < 1)
                return -1;

            callbackUserWrite = UserWriteDelegate;//save
            callbackUserRead = UserReadDelegate;

            ReadDelegate = new callbackReadDelegate(ReadCallbackFuc);
            WriteDelegate = new callbackWriteDelegate(WriteCallbackFuc);

            return apiCppCall.KSIOCppCSharpRegisterReadWrite(handle, ReadDelegate, WriteDelegate);
        }

        /// <summary>
        /// Returns -2 without a handle and -1 when the count is outside 1 to 20000. Otherwise
        /// returns the number of entries skipped; native write results are not checked.
        /// </summary>
        public int AsyncWriteTags(csharpStruct_AsyncWriteTagsArray TagsArray)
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

                // Only codes 0, 1 and 2 are sent here; any other code, 3 included, counts as an
                // error and is skipped.
                int tagType = TagsArray.TagsArray[i].TagValue.DataType;
                pTagValueArray.TagValue.DataType = tagType;
                pTagValueArray.TagID = TagsArray.TagsArray[i].TagId;

                // A TagId of 0 or below counts as an error.
                if (pTagValueArray.TagID > 0)
                {
                    if (0 == tagType)
                    {
                        pTagValueArray.TagValue.iTagValue = TagsArray.TagsArray[i].TagValue.iTagValue;
                    }
                    else if (1 == tagType)
                    {
                        // Invariant culture keeps '.' as the separator in every locale. Example:
                        // 3.0 formats as "3" and is sent as "3.0", while 2.5 stays "2.5".
                        pTagValueArray.TagValue.strTagValue = TagsArray.TagsArray[i].TagValue.dTagValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        //修正double转string的数据格式，无小数强制变成x.0
                        String strJudge = pTagValueArray.TagValue.strTagValue;

                        int nIndex = strJudge.IndexOf(".");
                        if (-1 == nIndex)
                        {
                            strJudge += ".0";
                            pTagValueArray.TagValue.strTagValue = strJudge;
                        }
                    }
                    else if (2 == tagType)
                    {
                        pTagValueArray.TagValue.strTagValue = TagsArray.TagsArray[i].TagValue.strTagValue;
                    }
                    else
                    {
                        errorCnt++;
                        continue;
                    }

                    apiCppCall.KSIOCppCSharpAsyncWriteTags(handle, pTagValueArray);

                }
                else
                {
                    errorCnt++;
                }
            }

            return errorCnt;
        }


        /// <summary>
        /// Returns -1 without a handle or when the native call throws, -2 when no read callback is
        /// registered, otherwise 0; the native return value is not checked.
        /// </summary>
        public int AsyncReadTags(int[] tagsID)
        {
            long handle = 0;
            GetHandleDelegate(out handle);
            if (handle < 1)
                return -1;

            int tagCnt = tagsID.Length;

            try
            {
                if (ReadDelegate == null)
                {
                    return -2;
                }

                apiJavaCall.KSIOJAVACSharpAsyncReadTagsValueByIDs(handle, tagsID, tagCnt, 0);
            }
            catch
            {
                return -1;
            }

            return 0;
        }


        /// <summary>
        /// The native side calls this once per tag, with subArray as the tag's index in a batch of
        /// Number tags. Example Number 3: index 0 allocates a 3-slot array, indexes 0 to 2 fill it,
        /// and index 2 passes all 3 to the user read callback. Indexes are expected in order from
        /// 0.
        /// </summary>
        private int ReadCallbackFuc(long handle, int subArray, KSIOTagValueArray TagValueArray)
        {
            csharpStruct_TagInfo userTagValueArray;

            commomFution.changeTagsReadTypeToUserType(TagValueArray, out userTagValueArray);
            if (subArray == 0)
            {
                csharpTagsValueArray = new csharpStruct_TagInfo[TagValueArray.Number];
            }
            csharpTagsValueArray[subArray] = userTagValueArray;
            if (subArray == (TagValueArray.Number - 1))
            {
                callbackUserRead(handle, (int)TagValueArray.Number, csharpTagsValueArray);
            }
            return 0;
        }

        private int WriteCallbackFuc(long handle, String strTagId)
        {
            // The last ':'-separated piece is dropped and the rest go to the user write callback:
            // "5:7:" gives {"5","7"} and "5:7" gives {"5"}.
            String[] strIdKey = strTagId.Split(':');
            String[] strIdKeyFinish = new String[strIdKey.Length - 1];

            for (int i = 0; i < strIdKey.Length - 1; i++)
            {
                strIdKeyFinish[i] = strIdKey[i];
            }

            callbackUserWrite(handle, strIdKeyFinish);

            return 0;
        }



    }
}
