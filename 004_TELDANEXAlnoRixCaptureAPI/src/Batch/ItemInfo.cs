/*
 * Base for items that own a list of FieldInfo entries keyed by FieldID, plus an Index that only
 * SetIndex can change. GetField and AddOrUpdateFieldInfo both locate entries through
 * GetFieldIndex, so a given ID appears at most once while entries are added only through
 * AddOrUpdateFieldInfo.
 */
using System;
using System.Collections;
using System.Linq;

using System.Xml.Serialization;

namespace TELDANEX.AlnoRix.Capture.API.Batch {
    public class ItemInfo {
        private int index;
        public int Index { get { return this.index; } }

        /// <summary>
        /// Tells XmlSerializer that entries of this untyped ArrayList are written and read as
        /// FieldInfo elements.
        /// </summary>
        [XmlArrayItem(typeof(FieldInfo))]
        public ArrayList FieldList { get; set; }

        public ItemInfo() {
            this.FieldList = ArrayList.Synchronized(new ArrayList());
        }

        public FieldInfo GetField(string fieldId) {
            FieldInfo fi = null;
            int idx = GetFieldIndex(fieldId);
            if (idx > -1) {
                fi = this.FieldList[idx] as FieldInfo;
            }
            return fi;
        }

        /// <summary>
        /// A null or empty FieldID makes the index -1, so such a field is always appended rather
        /// than replacing one.
        /// </summary>
        public void AddOrUpdateFieldInfo(FieldInfo fi) {
            int fieldIndex = GetFieldIndex(fi.FieldID);
            if (fieldIndex > -1) {
                FieldList[fieldIndex] = fi;
            }
            else {
                FieldList.Add(fi);
            }
        }
        public int GetFieldIndex(string fieldId) {
            int retIndex = -1;
            if (!string.IsNullOrEmpty(fieldId)) {
                // Searches a ToArray snapshot and returns the position of the first entry whose
                // FieldID matches, or -1 when none does.
                retIndex = Array.FindIndex(this.FieldList.ToArray(), f => (f as FieldInfo).FieldID == fieldId);
            }
            return retIndex;
        }

        public void SetIndex(int idx) {
            this.index = idx;
        }
    }
}
