/*
 * Helpers that read UI Automation trees. One fetches an element's direct children as a cached
 * snapshot; the other searches an element and all its descendants for a property value.
 */
using System.Windows.Automation;

namespace SPLiberationLib {
    public static class UIAutomationTools {
        #region public methods
        public static AutomationElementCollection GetUIAChildren(AutomationElement root) {
            AutomationElementCollection aec = null;

            // 子オブジェクトを取得するためのキャッシュを準備する
            CacheRequest cache = new CacheRequest();
            cache.TreeScope = TreeScope.Element | TreeScope.Children;

            // 指定して、RootオブジェクトのChildrenを取得
            using (cache.Activate()) {
                aec = root.GetUpdatedCache(cache).CachedChildren;
            }

            return aec;
        }

        public static AutomationElementCollection GetUIAChildren(AutomationElement root, AutomationProperty property, object value) {
            AutomationElementCollection aec = null;

            // TreeScope.Subtree includes root itself, so root appears in the result when it
            // matches.
            aec = root.FindAll(TreeScope.Subtree, new PropertyCondition(property, value));

            return aec;
        }
        #endregion
    }
}
