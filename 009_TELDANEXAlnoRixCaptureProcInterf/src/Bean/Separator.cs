/*
 * Gathers the document-separation options: flags that enable, and optionally remove, blank-page,
 * page-count, patch-code, barcode, OCR and hardware separators, plus the sub-objects that hold
 * their detailed settings. The constructor turns every separator off, sets the page count to 1 and
 * creates each sub-object, passing the driver type on to PatchCode.
 */
using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    [DataContract]
	public class Separator
	{
	    [DataMember]
        public ConfigImage SeparationImage { get; set; }
        [DataMember]
        public ConfigImage SeparationOcrImage { get; set; }
        [DataMember]
        public bool m_bUseBlankPageSep { get; set; }
        [DataMember]
        public bool m_bRemoveBlankPageSep { get; set; }
        [DataMember]
        public bool m_bUsePageCountSep { get; set; }
        [DataMember]
        public short m_sPageCountSepNumber { get; set; }
        [DataMember]
        public bool m_bUsePatchCodeSep { get; set; }
        [DataMember]
        public bool m_bRemovePatchCodeSep { get; set; }
        [DataMember]
        public bool m_bUseBarcodeSep { get; set; }
        [DataMember]
        public bool m_bRemoveBarcodeSep { get; set; }
        [DataMember]
        public bool m_bUseOcrSep { get; set; }
        [DataMember]
        public bool m_bRemoveOcrSep { get; set; }
        [DataMember]
        public string m_strOcrValue { get; set; }
        [DataMember]
        public bool m_bUseOcrField { get; set; }
        [DataMember]
        public string m_strOcrFieldId { get; set; }
        [DataMember]
        public bool m_bUseBarcodeField { get; set; }
        [DataMember]
        public string m_strBarcodeFieldId { get; set; }
        [DataMember]
        public BarCode m_BarcodeSep { get; set; }
        [DataMember]
        public OCR m_OcrSep { get; set; }
        [DataMember]
        public bool m_bUseHardWareSep { get; set; }
        [DataMember]
        public bool m_bJobSepaHardwareStopScanning { get; set; }
        [DataMember]
        public bool m_bRemoveHardWareSep { get; set; }
        [DataMember]
        public PatchCode m_PatchCodeSep { get; set; }

        /// <summary>
        /// There is no parameterless constructor, so code that creates a Separator with new must
        /// supply a driver type. The DataContract serializers skip constructors and do not need
        /// one.
        /// </summary>
        public Separator(DocumentTypeBean.DRIVER_TYPE driverType)
	    {
	        m_bUseBlankPageSep = false;
	        m_bRemoveBlankPageSep = false;
	        m_bUsePageCountSep = false;
	        // The page-count value starts at 1 while m_bUsePageCountSep is false. It is a short,
	        // so it cannot exceed 32767.
	        m_sPageCountSepNumber = 1;
	        m_bUsePatchCodeSep = false;
	        m_bRemovePatchCodeSep = false;
	        m_bUseBarcodeSep = false;
	        m_bRemoveBarcodeSep = false;
	        m_bUseOcrSep = false;
	        m_bRemoveOcrSep = false;
	        m_strOcrValue = string.Empty;
            
            // The OCR and barcode field links start off with empty ids. Using a link takes both
            // its flag and its id.
            m_bUseOcrField = false;
            m_bUseBarcodeField = false;
            m_strOcrFieldId = string.Empty;
            m_strBarcodeFieldId = string.Empty;
	        m_bUseHardWareSep = false;
	        m_bJobSepaHardwareStopScanning = false;
	        m_bRemoveHardWareSep = false;
	        m_BarcodeSep = new BarCode();
	        m_OcrSep = new OCR();

	        SeparationImage = new ConfigImage();
	        SeparationOcrImage = new ConfigImage();

	        m_PatchCodeSep = new PatchCode(driverType);
	    }
	}
}
