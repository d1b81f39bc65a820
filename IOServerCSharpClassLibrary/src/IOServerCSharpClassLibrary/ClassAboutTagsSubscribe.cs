/*
 * Keeps, for each connection handle, the latest value of every subscribed tag, and passes each new
 * value on to an optional user delegate. SubscribeTagValuesChange fetches the handle through the
 * delegate given to the constructor and finds or creates that handle's table in the shared static
 * dictionary. It then registers CallbackFuncCollectValue with the native library and asks it to
 * subscribe the IDs. Native code calls CallbackFuncCollectValue for each value, which converts the
 * value, stores it under its TagID and notifies the delegate set by RegisterUserTagValueDelegate.
 * UnsubscribeTagValuesChange asks the native side to drop the IDs and, on success, removes them
 * from the table.
 */
using System.Collections.Generic;
using System.Collections;
using IOServerCSharpApiClassLibrary;
using UserClassLibrary;
using UAClientUI_ErrorLog;

namespace IOServerCSharpClassLibrary
{
    /// <summary>
    /// 变量读写服务的各种方法
    /// </summary>
    public class ClassAboutTagsSubscribe
    {
        private classLog ADF_LOG = new classLog();

        /// <summary>
        /// Called at the start of every operation to fetch the current connection handle through
        /// its out parameter; a value below 1 is treated as no connection.
        /// </summary>
        private IOServerCSharpCommom.getHandleDelegate GetHandleDelegate;

        csCppAPIImport apiCppCall;

        csJavaAPIImport apiJavaCall;

        csCommomFution commomFution;

        /// <summary>
        /// Holds the table that SubscribeTagValuesChange last found or created. The callback does
        /// not use this field; it looks up its own table by handle.
        /// </summary>
        private Hashtable tableTagValueSubscribe;

        /// <summary>
        /// Holding the delegate in a field keeps it reachable while native code may call it. Each
        /// subscribe replaces it with a new delegate.
        /// </summary>
        callbackTagValueDelegate pd;

        int subscribeNumberCount;

        int subscribeHandleChange;

        int subscribeMinuteTime;

        /// <summary>
        /// This map is static, so all instances share it. It is keyed by connection handle, and
        /// each Hashtable holds only the latest value per TagID. Access to the Dictionary itself is
        /// locked on the Dictionary.
        /// </summary>
        static Dictionary<int, Hashtable> DictionarySubscribe = new Dictionary<int, Hashtable>();

        callbackUserTagValueDelegate UserTagValueDelegateCallback;

        public ClassAboutTagsSubscribe(IOServerCSharpCommom.getHandleDelegate pdGetHandle)
        {
            GetHandleDelegate = pdGetHandle;
            apiCppCall = new csCppAPIImport();
            apiJavaCall = new csJavaAPIImport();
            commomFution = new csCommomFution();
        }

        #region 变量读写服务

        #region 变量值变化订阅服务

        /// <summary>
        /// 订阅所有变量值变化。SendReturn只表示发送是否成功，不表示订阅
        /// </summary>
        /// <param name="TagIDs">变量ID</param>
        /// <param name="tableReturn">返回的哈希值</param>
        /// <returns>0表示成功，其他表示失败</returns>
        public int SubscribeTagValuesChange(int[] TagIDs, out Hashtable tableReturn)
        {
            int iHandle = 0;
            this.GetHandleDelegate(out iHandle);   //获取句柄
            // The dictionary lock covers only the find-or-create step; the table itself is locked
            // separately where values are written.
            lock (DictionarySubscribe)
            {
                if (!DictionarySubscribe.ContainsKey(iHandle))
                {
                    tableTagValueSubscribe = new Hashtable();
                    DictionarySubscribe.Add(iHandle, tableTagValueSubscribe);
                }
                else
                {
                    DictionarySubscribe.TryGetValue(iHandle, out tableTagValueSubscribe);
                }
            }
            int iTagIDsLength = TagIDs.Length;
            pd = new callbackTagValueDelegate(CallbackFuncCollectValue);   //注册回调函数
            // The caller gets the live table, which the callback keeps filling after this method
            // returns. Enumerating it while a value arrives throws unless the reader locks the
            // table as the callback does.
            tableReturn = tableTagValueSubscribe;
            try
            {
                // The table for this handle has already been created and returned at this point; a
                // handle below 1 only stops the native calls.
                if (iHandle < 1)
                {
                    return -1;
                }
                
                subscribeHandleChange = iHandle;
                // Registration comes first so that the callback is in place before the subscribe
                // request is sent. Only the subscribe call's status becomes the method's result.
                apiCppCall.KSIOCppCSharpRegisterCollectValueCallbackFunc(iHandle, pd);
                return apiJavaCall.KSIOJavaCSharpSubscribeTagValuesChange(iHandle, TagIDs, iTagIDsLength);
            }
            catch
            {
                // Any exception from either native call, such as a missing DLL or entry point,
                // becomes -1. A null TagIDs throws earlier, at the length read outside the try.
                return -1;
            }
        }

        /// <summary>
        /// The user delegate can be set before or after subscribing; values that arrive while it is
        /// null are only stored in the table.
        /// </summary>
        public int RegisterUserTagValueDelegate(callbackUserTagValueDelegate TagValueDelegate)
        {
            UserTagValueDelegateCallback = TagValueDelegate;
            return 0;
        }

        int CallbackFuncCollectValue(ref int handle1, int subArray, KSIOTagValueArray TagValue)
        {
            Hashtable tableTagValueSubscribe;
            bool bFound;
            // The lookup uses the handle passed by native code, so values for a handle that has no
            // table are dropped and -1 is returned.
            lock (DictionarySubscribe)
            {
                bFound = ClassAboutTagsSubscribe.DictionarySubscribe.TryGetValue(handle1, out tableTagValueSubscribe);
            }
            if (bFound)
            {
                // The user delegate runs while this table's lock is held, so storing and notifying
                // for one handle happen one value at a time.
                lock (tableTagValueSubscribe)
                {
                    csharpStruct_TagInfo csharpTagValue;
                    this.commomFution.changeTagsReadTypeToUserType(TagValue, out csharpTagValue);
                    int iTagID = TagValue.TagValueArray.TagID;
                    // Example: tag 12 reported as 5 and then as 7 leaves one entry for 12, holding
                    // 7.
                    if (tableTagValueSubscribe.ContainsKey(iTagID))
                    {
                        tableTagValueSubscribe[iTagID] = csharpTagValue;
                    }
                    else
                    {
                        tableTagValueSubscribe.Add(iTagID, csharpTagValue);
                    }
                    if (UserTagValueDelegateCallback != null)
                    {
                        // Each callback carries one tag, so the user delegate always gets a
                        // one-element array.
                        UserTagValueDelegateCallback(new csharpStruct_TagInfo[] { csharpTagValue });
                    }
                    return 0;
                }                
            }
            return -1;
        }

        /// <summary>
        ///  取消订阅变量值变化
        /// </summary>
        /// <param name="TagIDs">TagID</param>
        /// <returns>0表示成功，其他表示失败</returns>
        public int UnsubscribeTagValuesChange(int[] TagIDs)
        {
            int length = TagIDs.Length;
            int iHandle = 0;
            this.GetHandleDelegate(out iHandle);
            if (iHandle < 1)
            {
                return -1;
            }
            try
            {
                // The native unsubscribe runs first, and local entries are removed only when it
                // returns 0, so on failure the table keeps the tags.
                int iState = apiJavaCall.KSIOJavaCSharpUnsubscribeTagValuesChange(iHandle, TagIDs, length);
                Hashtable table = null;
                lock (DictionarySubscribe)
                {
                    DictionarySubscribe.TryGetValue(iHandle, out table);
                }
                // Only the given tags leave the connection's table; the tags still subscribed keep
                // receiving values.
                if (iState == 0 && table != null)
                {
                    lock (table)
                    {
                        for (int i = 0; i < length; i++)
                        {
                            // Removing a TagID that is not in the table does nothing.
                            table.Remove(TagIDs[i]);
                        }
                    }
                }
                return iState;
            }
            catch
            {
                // Any exception becomes -1; a null TagIDs throws at the length read before the
                // try.
                return -1;
            }
        }
        #endregion 变量值变化订阅服务
        #endregion 变量读写服务
    }
}
