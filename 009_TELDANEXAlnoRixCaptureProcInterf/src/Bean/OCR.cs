using System.Runtime.Serialization;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
	/// <summary>
	/// OCR class
	/// </summary>
	[DataContract]
	public class OCR
	{
		/// <summary>
		/// this var is set true,it means OCR area is selected
		/// </summary>
		[DataMember]
		public bool m_bAreaSelected { get; set; }

		/// <summary>
		/// the range of OCR
		/// </summary>
		[DataMember]
		public DetectRange OcrSepRange { get; set; }

		/// <summary>
		/// Language used for recognition in this area; a new instance takes it from
		/// CommonFunc.GetLanguageId().
		/// </summary>
		[DataMember]
		public DocumentTypeBean.LANG_ID_TYPE iOCRLanguage { get; set; }

		/// <summary>
		/// icrModeType
		/// </summary>
		[DataMember]
		public DocumentTypeBean.ICR_MODETYPE iIcrModeType { get; set; }

		/// <summary>
		/// iIcrTextLength
		/// </summary>
		[DataMember]
		public int iIcrTextLength { get; set; }

		/// <summary>
		/// initializes
		/// </summary>
		public OCR()
		{
			m_bAreaSelected = false;
			OcrSepRange = new DetectRange();
			// Language comes from CommonFunc at construction time, so two instances made at
			// different times may start with different languages.
			iOCRLanguage = CommonFunc.GetLanguageId();
			iIcrModeType = DocumentTypeBean.ICR_MODETYPE.SIMPLETEXT;
			iIcrTextLength = 1;
		}

		/// <summary>
		/// copy constructor
		/// </summary>
		/// <param name="ocr">the ocr instance to be copied</param>
		public OCR( OCR ocr)
		{
            m_bAreaSelected = ocr.m_bAreaSelected;
            // The range is copied into a new DetectRange so edits to the copy leave the source's
            // range alone; a null range stays null.
            OcrSepRange = ocr.OcrSepRange != null ? new DetectRange(ocr.OcrSepRange) : null;
			iOCRLanguage = ocr.iOCRLanguage;
			iIcrModeType = ocr.iIcrModeType;
			iIcrTextLength = ocr.iIcrTextLength;
		}
	}
}
