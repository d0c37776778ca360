/*
 * Carries one field's ID, name, type, result text, barcode type, DPI and rectangle region. The
 * FieldSettings constructor copies only ID, name and type, so FieldResult stays null and
 * BarcodeType, FieldDpi and Region stay at zero or empty until other code sets them.
 */
using TELDANEX.AlnoRix.Capture.API.Image;
using System.Xml.Serialization;
using TELDANEX.AlnoRix.Capture.API.Settings.Field;
using System.Drawing;
using TELDANEX.AlnoRix.Capture.API.Settings;
using TELDANEX.AlnoRix.Capture.API.Common;

namespace TELDANEX.AlnoRix.Capture.API.Batch
{
    public class FieldInfo
    {
        public string FieldID { get; set; }
        public string FieldName { get; set; }
        public string FieldResult { get; set; }    
        public int BarcodeType { get; set; }
        public int FieldDpi { get; set; }
        public Rectangle Region { get; set; }
        public ProfileSettings.FIELD_TYPE FieldType { get; set; }

        public FieldInfo() {
        }
        
        public FieldInfo(FieldSettings fieldSett) {
            this.FieldID = fieldSett.FieldID;
            this.FieldName = fieldSett.FieldName;
            this.FieldType = fieldSett.FieldType;

        }
    }
}
