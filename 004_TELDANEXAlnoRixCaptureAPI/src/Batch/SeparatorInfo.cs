/*
 * Describes a separator item as a separator string, barcode type and patch code type, plus the
 * field list from ItemInfo. Every constructor chains to the parameterless one, which sets an empty
 * string, 0 and NONE, and then overrides one or two of them.
 */
using System;

using TELDANEX.AlnoRix.Capture.API.Settings;

namespace TELDANEX.AlnoRix.Capture.API.Batch {
    public class SeparatorInfo : ItemInfo {
        public string SeparatorString { get; set; }
        public int BarcodeType { get; set; }
        public ProfileSettings.PATCH_CODE_TYPE PatchCodeType { get; set; }
        public SeparatorInfo() {
            this.PatchCodeType = ProfileSettings.PATCH_CODE_TYPE.NONE;
            this.SeparatorString = String.Empty;
            this.BarcodeType = 0;

        }
        public SeparatorInfo(string sepString) : this() {
            this.SeparatorString = sepString;
        }

        public SeparatorInfo(ProfileSettings.PATCH_CODE_TYPE pType) : this() {
            this.PatchCodeType = pType;
        }

        public SeparatorInfo(int barcodeType, string sepString) : this(sepString) {
            this.BarcodeType = barcodeType;
        }

        /// <summary>
        /// Copies values from newSep; FieldList is taken by reference, so both items then share one
        /// list and edits through either show in both, and Index is not copied.
        /// </summary>
        public void Upldate(SeparatorInfo newSep) {
            this.BarcodeType = newSep.BarcodeType;
            this.FieldList = newSep.FieldList;
            this.PatchCodeType = newSep.PatchCodeType;
            this.SeparatorString = newSep.SeparatorString;
        }
    }
}
