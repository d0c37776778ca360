/*
 * Reads a barcode in a configured region of a page and stores the result as a field on that page.
 * DoField runs the first detection with the stored BarcodeSettings. UpdateField either re-runs
 * detection over an edited region and resolution or, outside update mode, only copies the given
 * text into the existing field.
 */
namespace TELDANEX.AlnoRix.Capture.API.Settings.Field {
    using System.Reflection;

    using TELDANEX.AlnoRix.Capture.API.Batch;
    using TELDANEX.AlnoRix.Capture.API.Settings.Detect;
    using TELDANEX.AlnoRix.Capture.API.Util;
    using TELDANEX.AlnoRix.Capture.TWAIN;
    using FieldInfo = TELDANEX.AlnoRix.Capture.API.Batch.FieldInfo;

    public class BarcodeFieldSettings : FieldSettings {

        /// <summary>
        /// Detection options. DoField passes them to Detector as they are, while UpdateField works
        /// on the object DeepCopy returns for them.
        /// </summary>
        public BarcodeSettings BarcodeSettings { get; set; }

        public BarcodeFieldSettings() : base(ProfileSettings.FIELD_TYPE.BARCODEZONE) {
            BarcodeSettings = new BarcodeSettings();
        }

        public override bool DoField(PageInfo pageInfo) {
            Logger.Default.Debug(string.Format("BarcodeFieldSettings.cs Start:{0}", MethodInfo.GetCurrentMethod()));
            bool result = true;

            FieldInfo newFieldInfo = new FieldInfo(this);
            // The dpi and region are recorded even when detection fails, so the field is added to
            // the page in either case.
            newFieldInfo.FieldDpi = pageInfo.ResolutionX;
            newFieldInfo.Region = BarcodeSettings.GetDetectImageRange(pageInfo);

            int barcodeType = -1;
            string barcodeText = string.Empty;
            if (Detector.Instance.DetectBarcode(pageInfo, BarcodeSettings, out barcodeType, out barcodeText)) {
                newFieldInfo.BarcodeType = barcodeType;
                newFieldInfo.FieldResult = barcodeText;
            }
            else {
                // On failure the field is still added, with empty text and the UNKNOWN type, and
                // the method returns false.
                newFieldInfo.FieldResult = string.Empty;
                newFieldInfo.BarcodeType = (int)BarcodeClassification.BARCODE_CLASSIFICATION.UNKNOWN;
                result = false;
            }

            pageInfo.AddOrUpdateFieldInfo(newFieldInfo);

            Logger.Default.Debug(string.Format("BarcodeFieldSettings.cs End:{0}", MethodInfo.GetCurrentMethod()));
            return result;
        }

        public override bool UpdateField(PageInfo pageInfo, FieldInfo newFieldInfo, bool bIsUpdateMode) {
            Logger.Default.Debug(string.Format("BarcodeFieldSettings.cs Start:{0}", MethodInfo.GetCurrentMethod()));
            // The field is looked up by FieldID and edited in place; newFieldInfo itself is not
            // stored on the page.
            FieldInfo existFieldInfo = pageInfo.GetField(newFieldInfo.FieldID);

            if (bIsUpdateMode) {
                // The region is replaced before detection, so it stays even when the new read
                // fails.
                existFieldInfo.Region = newFieldInfo.Region;

                int barcodeType = -1;
                string barcodeText = string.Empty;
                //更新モードは、二次元、範囲指定変更したら、読み取りなおし
                BarcodeSettings reDetectBarcodeSettings = new BarcodeSettings();
                reDetectBarcodeSettings = TELDANEX.AlnoRix.Capture.API.Util.CommonFunc.Instance.DeepCopy<BarcodeSettings>(BarcodeSettings);

                // The edited dpi and region are set on the object DeepCopy returned, not on
                // this.BarcodeSettings.
                reDetectBarcodeSettings.Resolution = newFieldInfo.FieldDpi;
                reDetectBarcodeSettings.DetectRange = newFieldInfo.Region;

                if (Detector.Instance.DetectBarcode(pageInfo,
                                                   reDetectBarcodeSettings,
                                                   out barcodeType, out barcodeText)) {

                    existFieldInfo.BarcodeType = barcodeType;
                    existFieldInfo.FieldResult = barcodeText;
                    Logger.Default.Debug(string.Format("BarcodeFieldSettings.cs End:{0}", MethodInfo.GetCurrentMethod()));
                    return true;
                }
                else {
                    // A failed re-read clears the text and sets the type to UNKNOWN, keeping the
                    // new region.
                    existFieldInfo.BarcodeType = (int)BarcodeClassification.BARCODE_CLASSIFICATION.UNKNOWN;
                    existFieldInfo.FieldResult = string.Empty;
                    Logger.Default.Debug(string.Format("BarcodeFieldSettings.cs End:{0}", MethodInfo.GetCurrentMethod()));
                    return false;
                }

            }
            else {
                // Outside update mode only the text is copied: the region and type stay, no
                // detection runs, and the result is false.
                existFieldInfo.FieldResult = newFieldInfo.FieldResult;
                Logger.Default.Debug(string.Format("BarcodeFieldSettings.cs End:{0}", MethodInfo.GetCurrentMethod()));
                return false;
            }
        }
    }
}
