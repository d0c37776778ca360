/*
 * Delivers each scanned page to a scan callback on its own background thread, one page at a time.
 * ThreadStart appends the parameters to a synchronized list and starts a thread. Each thread takes
 * a shared mutex, handles the oldest list entry, removes it and releases the mutex. Callbacks
 * therefore never overlap and run in the order ThreadStart queued them, even if the threads wake
 * in another order.
 */
using System;
using System.Threading;
using System.Collections;
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using System.Reflection;

namespace TELDANEX.AlnoRix.Capture.Proc
{
    /// <summary>
    /// Carries one page's data from ThreadStart to whichever worker thread ends up handling it.
    /// </summary>
    internal class ThreadPara
    {
        public PageInfo pageInfo;

        public PageInfoList pageInfoList;

        public CommonFunc.PROCESS_TYPE processType = CommonFunc.PROCESS_TYPE.UNDEFINE;

        public IEvent ScanCallBack;

        public bool IsScanDisplay;

        public bool DoCreateOnPSC;
    }
    /// <summary>
    /// Notify scanned page on a worker thread.
    /// </summary>
    internal class ThreadCreateImage
    {
        #region 类成员定义

        /// <summary>创建文件计数</summary>
        private static long createdFileCnt = 0;

        /// <summary>
        /// 互斥锁定对象，用于防止在多线程下调用回调方法。
        /// 因为在回调方法中会使用UI控件，如果在使用UI控件
        /// 过程中切换线程，将抛出异常。
        /// </summary>
        private static Mutex mutImageCreate = new Mutex();

        /// <summary>
        /// 线程参数数组
        /// </summary>
        private static ArrayList objLst = ArrayList.Synchronized(new ArrayList());

        #endregion

        #region 类构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        private ThreadCreateImage()
        {
        }
        #endregion

        #region 类属性定义
        /// <summary>
        /// 已创建文件计数
        /// </summary>
        public static long CreateFileCnt
        {
            get
            {
                // Interlocked.Read keeps the 64-bit read atomic even in a 32-bit process.
                return Interlocked.Read(ref createdFileCnt);
            }
        }
        #endregion

        #region 类方法定义
        /// <summary>
        /// 初始化文件计数
        /// </summary>
        public static void Init()
        {
            createdFileCnt = 0;
        }        

        /// <summary>
        /// 启动处理线程
        /// </summary>
        /// <param name="pageInfo">扫描的页信息</param>
        /// <param name="pageInfoList">扫描的页信息列表</param>
        /// <param name="processType">处理类型</param>
        /// <param name="scanCallBack">扫描回调</param>
        public static void ThreadStart(PageInfo pageInfo, PageInfoList pageInfoList, CommonFunc.PROCESS_TYPE processType, 
            IEvent scanCallBack = null)
        {
            LoggerPSC.Default.Debug(string.Format("ThreadCreateImage.cs Start:{0}",
                            MethodBase.GetCurrentMethod()));

            Thread threadImage = new Thread(new ThreadStart(CreateImage));
            threadImage.Priority = ThreadPriority.Normal;
            // Background threads do not keep the process alive, so callbacks still waiting are
            // dropped when the application exits.
            threadImage.IsBackground = true;

            ThreadPara para = new ThreadPara();
            para.pageInfo = pageInfo;
            para.pageInfoList = pageInfoList;
            para.processType = processType;
            para.ScanCallBack = scanCallBack;

            // The entry is added before the thread starts, so whenever a thread gets the mutex at
            // least one entry is waiting.
            objLst.Add(para);

            threadImage.Start();

            LoggerPSC.Default.Debug(string.Format("ThreadCreateImage.cs End:{0}",
                            MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 调用扫描页回调
        /// </summary>
        private static void CreateImage()
        {
            LoggerPSC.Default.Debug(string.Format("ThreadCreateImage.cs Start:{0}",
                            MethodBase.GetCurrentMethod()));
            // Waits without a timeout; this same thread releases the mutex in the finally block,
            // as Mutex requires.
            mutImageCreate.WaitOne();

            // Threads do not take their own entry: whichever gets the mutex handles the oldest
            // one, which keeps pages in queue order.
            ThreadPara tmpPara = objLst[0] as ThreadPara;
            PageInfo pageInfo = null;
            CommonFunc.PROCESS_TYPE processType = tmpPara.processType;
            PageInfoList pageInfoList = null;

            try
            {
                pageInfo = tmpPara.pageInfo;
                pageInfoList = tmpPara.pageInfoList;
                IEvent scanCallBack = tmpPara.ScanCallBack;

                if (null == pageInfo)
                {
                    // A null page skips the callback, but the finally block still removes the
                    // entry and releases the mutex.
                    return;
                }
  
                if(null != scanCallBack)
                {
                    Interface.Bean.PageInfo page = ProcFunc.ConvertPageInfoToCapture(pageInfo);
                    Interface.Bean.PagesInfo pageList = ProcFunc.ConvertPagesInfoToCapture(pageInfoList);

                    // The page and the whole page list are converted to the callback's bean types
                    // before the call, and the process type is passed as an int.
                    scanCallBack.OnAfterPageScan(page, (int)processType, pageList);
                }
            }
            catch(Exception ex)
            {
                // Callback failures are logged and not rethrown, so one failing page does not
                // block the threads waiting behind it.
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("CreateImage Failed", ex));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ThreadCreateImage.cs End:{0}",
                            MethodBase.GetCurrentMethod()));
                // Removing the handled entry before the mutex is released moves the next entry to
                // index 0 for the next thread.
                objLst.RemoveAt(0);
                mutImageCreate.ReleaseMutex();
            }
        }
        #endregion
    }
}
