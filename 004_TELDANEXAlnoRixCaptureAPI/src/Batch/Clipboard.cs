/*
 * Keeps one process-wide list of PageInfo objects that callers fill with Add, read with
 * GetPageInfoList and empty with Clear. The list is created once, in the private constructor
 * reached through Instance, and is wrapped by ArrayList.Synchronized so each single list call
 * takes a lock. Reads return a new List holding the result of CommonFunc.Instance.DeepCopy for
 * each stored entry rather than the stored entries themselves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.TWAIN;

namespace TELDANEX.AlnoRix.Capture.API.Batch {
    public class Clipboard {
        private static Clipboard instance;
        public static Clipboard Instance {
            get {
                if (instance == null) {
                    instance = new Clipboard();
                }
                return instance;
            }
        }

        private Clipboard() {
            // The synchronized wrapper is created once here and the property has a private setter,
            // so this wrapper is the only list the instance ever uses.
            this.PageInfoList = ArrayList.Synchronized(new ArrayList());
        }

        private ArrayList PageInfoList { get; set; }

        public void Clear() {
            Logger.Default.Debug(String.Format("Clipboard.cs Start:{0}", MethodBase.GetCurrentMethod()));
            this.PageInfoList.Clear();
            Logger.Default.Debug(String.Format("Clipboard.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        public void Add(List<PageInfo> pageInfoList) {
            Logger.Default.Debug(String.Format("Clipboard.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // AddRange stores the references from the given list, so later changes to those
            // PageInfo objects show through the clipboard, and a null argument makes AddRange
            // throw.
            this.PageInfoList.AddRange(pageInfoList);
            Logger.Default.Debug(String.Format("Clipboard.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        public List<PageInfo> GetPageInfoList() {
            Logger.Default.Debug(String.Format("Clipboard.cs Start:{0}", MethodBase.GetCurrentMethod()));
            var ret = new List<PageInfo>();
            foreach (PageInfo pi in this.PageInfoList) {
                var copyPi = CommonFunc.Instance.DeepCopy<PageInfo>(pi);
                ret.Add(copyPi);
            }
            Logger.Default.Debug(String.Format("Clipboard.cs End:{0}", MethodBase.GetCurrentMethod()));
            return ret;
        }
    }
}
