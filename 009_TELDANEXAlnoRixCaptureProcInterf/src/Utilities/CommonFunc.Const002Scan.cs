using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    /// <summary>
    /// Members the scan screens of TELDANEX.AlnoRix.Capture (part 002) call.
    /// </summary>
    public partial class CommonFunc
    {
        /// <summary>
        /// Gets the column properties (SPSColumnInfo) of the field setting with the ID of the given
        /// field. The first setting with a matching ID is used; with none, fieldInfo is null.
        /// </summary>
        /// <param name="field">The field whose setting is looked up.</param>
        /// <param name="fieldSettings">The field settings of the document type.</param>
        /// <param name="fieldInfo">The column properties of the setting found.</param>
        public static void GetFieldProperty(Field field, Field[] fieldSettings, out SPSFieldInfo fieldInfo)
        {
            fieldInfo = null;
            if (field == null || fieldSettings == null)
            {
                return;
            }

            foreach (Field sf in fieldSettings)
            {
                if (sf != null && field.m_strFieldID == sf.m_strFieldID)
                {
                    fieldInfo = sf.SPSColumnInfo;
                    return;
                }
            }
        }
    }
}
