/*
 * Subscribes tags on the current IO server connection and keeps each tag's latest value in a table
 * for each connection handle. SubscribeTagValuesChange gets the handle through the owner's
 * delegate and finds or creates that handle's table in a static dictionary. It then registers
 * CallbackFuncCollectValue with native code and requests the subscription. Each native value
 * callback converts one value, stores it by tag ID in its handle's table and passes it to the user
 * delegate, if one is set. UnsubscribeTagValuesChange removes the listed tags from the table once
 * the native unsubscribe returns 0.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices; //调用DLL需要的库
using System.Text.RegularExpressions; //引入正则表达式
using System.Collections; //引入哈希表类库

namespace IOServerCSharpClassLibrary
{
    public class ClassAboutTagsSubscribe
    {
        /// <summary>
        /// Owner-supplied delegate that gives the current connection handle; with
        /// ClassClientIODevice as owner it gives 0 unless the connection reports status 0.
        /// </summary>
        IOServerCSharpCommom.getHandleDelegate GetHandleDelegate;  //获取IOServer句柄委托
        IOServerCSharpApiClassLibrary.csCppAPIImport apiCppCall = new IOServerCSharpApiClassLibrary.csCppAPIImport(); //API转换层C++函数
        IOServerCSharpApiClassLibrary.csJavaAPIImport apiJavaCall = new IOServerCSharpApiClassLibrary.csJavaAPIImport(); //API转换层Java函数
        IOServerCSharpApiClassLibrary.csCommomFution commomFution = new IOServerCSharpApiClassLibrary.csCommomFution();//共用函数类
        //存储实时数据的数组,当SubscribeTagValuesChange函数调用后保存各个变量的Tag值
        private Hashtable tableTagValueSubscribe;

        /// <summary>
        /// This instance's field keeps the callback delegate reachable while native code may call it.
        /// It is replaced on every subscribe call of this instance only.
        /// </summary>
        private IOServerCSharpApiClassLibrary.callbackTagValueDelegate pd;
        private int subscribeNumberCount; //订阅变量个数
        /// <summary>
        /// Handle of the most recent subscribe call that got past the handle check.
        /// </summary>
        private long subscribeHandleChange; //使用API订阅变量时所用的IOServer连接句柄
        private int subscribeMinuteTime;   //PView订阅变量作为界面工作所用时长
        /// <summary>
        /// Set by RegisterUserTagValueDelegate; the value callback passes each new value to it when
        /// it is not null.
        /// </summary>
        private UserClassLibrary.callbackUserTagValueDelegate UserTagValueDelegateCallback;
        private UserClassLibrary.csharpStruct_TagInfo[] csharpTagValueArray;  //用户变量结链数组
        //该静态变量主要是为了 当这个类的实例对象被dispose后仍然可以保持引用连接的存在 从而连接不被断开
        private static Dictionary<long, Hashtable> DictionarySubscribe = new Dictionary<long, Hashtable>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pdGetHandle">获取IOSercer连接句柄的委托指针</param>
        public ClassAboutTagsSubscribe(IOServerCSharpCommom.getHandleDelegate pdGetHandle)
        {
            GetHandleDelegate = pdGetHandle;
        }
        /// <summary>
        /// 订阅变量（订阅变量的实时值）
        /// </summary>
        /// <param name="TagIDs">订阅变量编号列表</param>
        /// <param name="tableReturn">返回保存订阅变量实时值的哈希表</param>
        /// <returns>订阅是否成功，成功返回0，失败返回失败原因代码</returns>
        public int SubscribeTagValuesChange(int[] TagIDs, out Hashtable tableReturn)
        {
            long handle = 0;
            GetHandleDelegate(out handle);

            //将IOServer连接句柄先进行获取，如果是第一次连接IOServer则新建哈希表进行存储，如果之前已经存储过则取出原来的哈希表
            lock (DictionarySubscribe)
            {
                // The dictionary itself is the lock for every lookup and insert, because it is
                // static and shared by all instances; two instances that subscribe on one handle
                // get the same table.
                if (!DictionarySubscribe.ContainsKey(handle))
                {
                    tableTagValueSubscribe = new Hashtable();
                    DictionarySubscribe.Add(handle, tableTagValueSubscribe);
                }
                else
                {
                    DictionarySubscribe.TryGetValue(handle, out tableTagValueSubscribe);
                }
            }

            int countArray = TagIDs.Length;
            // Created before the handle check, so pd is replaced even when -1 is returned.
            pd = new IOServerCSharpApiClassLibrary.callbackTagValueDelegate(CallbackFuncCollectValue);
            // The caller receives the same table the value callback writes into, so it reads live
            // values; writers lock on this table.
            tableReturn = tableTagValueSubscribe;

            try
            {
                if (handle < 1)
                    return -1;
                subscribeHandleChange = handle;
                // The value callback is registered before the subscribe request. The native
                // subscribe's result code is returned unchanged, and any exception gives -1.
                apiCppCall.KSIOCppCSharpRegisterCollectValueCallbackFunc(handle, pd);
                return apiJavaCall.KSIOJavaCSharpSubscribeTagValuesChange(handle, TagIDs, countArray);
            }
            catch
            {
                return -1;
            }
        }
        public int RegisterUserTagValueDelegate(UserClassLibrary.callbackUserTagValueDelegate TagValueDelegate)
        {
            UserTagValueDelegateCallback = TagValueDelegate;
            return 0;
        }
        /// <summary>
        /// 变量值变化时IOServer的回调函数
        /// </summary>
        /// <param name="handle1">IOServer连接句柄</param>
        /// <param name="subArray">变化的变量个数</param>
        /// <param name="TagValue">订阅变量实时值列表，结构化为IOServerCSharpApiClassLibrary.KSIOTagValueArray</param>
        /// <returns>变量值变化时的回调函数处理结果</returns>
        private int CallbackFuncCollectValue(long handle1, int subArray, IOServerCSharpApiClassLibrary.KSIOTagValueArray TagValue)
        {
            Hashtable localTable;
            UserClassLibrary.csharpStruct_TagInfo csharpTagValue;
            bool found;

            long tagID;
            // Values for a handle that has no table are dropped and -1 is returned. The table is
            // looked up into a local, so callbacks for two handles never share it.
            lock (DictionarySubscribe)
            {
                found = DictionarySubscribe.TryGetValue(handle1, out localTable);
            }
            if (found)
            {
                // The table's own lock orders this write with UnsubscribeTagValuesChange and with
                // other callbacks; the user delegate also runs inside the lock, so a slow handler
                // holds up other updates for this handle.
                lock (localTable)
                {
                    commomFution.changeTagsReadTypeToUserType(TagValue, out csharpTagValue);
                    //理论上来说每次迭代的时候对应的ID会保持一致，但因为是异步返回，不能够保证一定会对应，添加一个校验
                    tagID = TagValue.TagValueArray.TagID;
                    // Keys are long tag IDs. A repeated ID overwrites its earlier entry and a new
                    // one is added, so the table holds one latest value per tag.
                    if (localTable.ContainsKey(tagID))
                    {
                        localTable[tagID] = csharpTagValue;
                    }
                    else
                    {
                        localTable.Add(tagID, csharpTagValue);
                    }
                    if (UserTagValueDelegateCallback != null)
                    {
                        // The user delegate gets a one-element array that holds just this value.
                        UserTagValueDelegateCallback(new UserClassLibrary.csharpStruct_TagInfo[] { csharpTagValue });
                    }
                }
            }
            else
            {
                return -1;
            }

            return 0;
        }
        /// <summary>
        /// 取消订阅变量
        /// </summary>
        /// <param name="TagIDs">取消订阅的变量列表</param>
        /// <returns>取消订阅实时值操作是否成功，成功返回0，失败返回失败原因代码</returns>
        public int UnsubscribeTagValuesChange(int[] TagIDs)
        {
            int tagCount = TagIDs.Length;
            long handle = 0;
            GetHandleDelegate(out handle);
            if (handle < 1)
                return -1;
            try
            {
                // The native unsubscribe runs first; the table is changed only when it returns 0.
                int nRtn = apiJavaCall.KSIOJavaCSharpUnsubscribeTagValuesChange(handle, TagIDs, tagCount);
                Hashtable handleTable = null;
                lock (DictionarySubscribe)
                {
                    DictionarySubscribe.TryGetValue(handle, out handleTable);
                }
                // Only the listed tags leave this connection's table, under the table's lock; the
                // tags still subscribed keep receiving values.
                if (nRtn == 0 && handleTable != null)
                {
                    lock (handleTable)
                    {
                        for (int i = 0; i < tagCount; i++)
                        {
                            // IDs are cast to long because the table keys are boxed long values;
                            // removing the int 5 would not match the key 5L.
                            handleTable.Remove((long)TagIDs[i]);
                        }
                    }
                }
                return nRtn;
            }
            catch
            {
                return -1;
            }
        }
    }
}
