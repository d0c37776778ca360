/*
 * Base for per-field settings. It holds the ID, name, result text and field type, and declares
 * DoField and UpdateField, which subclasses override to detect or edit that field on a page.
 */
namespace TELDANEX.AlnoRix.Capture.API.Settings.Field {
    using System;

    using TELDANEX.AlnoRix.Capture.API.Batch;
    using TELDANEX.AlnoRix.Capture.API.Settings.Detect;
    using TELDANEX.AlnoRix.Capture.API.Util;

    public abstract class FieldSettings {

        public FieldSettings() {}

        /// <summary>
        /// Sets FieldType; the parameterless form leaves it at the enum's default value.
        /// </summary>
        public FieldSettings(ProfileSettings.FIELD_TYPE fieldType) : this() {
            FieldType = fieldType;
        }

        public string FieldID { get; set; }
        public string FieldName { get; set; }
        public string FieldResult { get; set; }
        public ProfileSettings.FIELD_TYPE FieldType { get; set; }

        /// <summary>
        /// Fallback for field types without an override: it builds an unknown-field-type exception
        /// with the invalid-info error code and returns false.
        /// </summary>
        public virtual bool DoField(PageInfo pageInfo) {
            PSCException.GetPSCEx(new System.Exception("Unknown field type."), (int)ID_ERRNO_CAPTURE_API.ID_ERRNO_BATCH_INVALID_INFO_SET_SPECIFIED);

            return false;
        }

        public virtual bool UpdateField(PageInfo pageInfo, FieldInfo newFieldInfo, bool bIsUpdateMode) {
            PSCException.GetPSCEx(new System.Exception("Unknown field type."), (int)ID_ERRNO_CAPTURE_API.ID_ERRNO_BATCH_INVALID_INFO_SET_SPECIFIED);

            return false;
        }
    }
}
