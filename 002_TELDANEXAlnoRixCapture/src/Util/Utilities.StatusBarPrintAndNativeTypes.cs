using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.ViewModel;

namespace TELDANEX.AlnoRix.Capture.Util
{
	public partial class Utilities
	{
		#region The tool button to display the sharpness icon path
		/// <summary>
		/// Returns the full path of the toolbar colour-mode icon, built on Const.CURRENTDIRECTORY.
		/// Any pixel type not matched below keeps the black-and-white icon.
		/// </summary>
		public static string GetToolBarDisplaySharpIconPath(DocumentTypeBean.PIXEL_TYPE_KIND pixcelType, DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode)
		{
			// Default for unmatched kinds, including AutomaticRecognitionMono when the code-sheet
			// mode is not Use_MONO_and_COLOR.
			string iconPath = "\\assets\\icn_Toolbar_BW.png";

			if( pixcelType == DocumentTypeBean.PIXEL_TYPE_KIND.BIN )
			{
				iconPath = "\\assets\\icn_Toolbar_BW.png";
			}
			else if( pixcelType == DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8 )
			{
				iconPath = "\\assets\\icn_Toolbar_gray.png";
			}
			else if( pixcelType == DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24 )
			{
				iconPath = "\\assets\\icn_Toolbar_color.png";
			}
			else if(pixcelType == DocumentTypeBean.PIXEL_TYPE_KIND.AUTOCOLOR_DETECT || 
				    (pixcelType == DocumentTypeBean.PIXEL_TYPE_KIND.AUTOCOLOR_DETECT && switchByCodeSheetMode == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE ))
			{
				iconPath = "\\assets\\icn_Toolbar_auto.png";
			}

			return Const.CURRENTDIRECTORY + iconPath;
		}
		#endregion

		#region The filter type conversion scan the session storage type
		/// <summary>
		/// Maps a page filter kind to the value stored in a suspended job. Any kind without a case
		/// here is stored as None.
		/// </summary>
		public static SuspendJobBean.FILTER_MODE ConvertFilterKind2Mode(PageInfo.FILTER_KIND filterKind)
		{
			switch (filterKind)
			{
				case PageInfo.FILTER_KIND.BLANK:
					return SuspendJobBean.FILTER_MODE.FILTERBLANCKPAGE;

				case PageInfo.FILTER_KIND.MULTIFEED:
					return SuspendJobBean.FILTER_MODE.FILTERMULTIFEED;

				case PageInfo.FILTER_KIND.AIQC:
					return SuspendJobBean.FILTER_MODE.FILTERAIQC;

				case PageInfo.FILTER_KIND.MARK:
					return SuspendJobBean.FILTER_MODE.FILTERMARK;

				case PageInfo.FILTER_KIND.UNINDEXED:
					return SuspendJobBean.FILTER_MODE.FILTERUNINDEXED;

				default:
					return SuspendJobBean.FILTER_MODE.FILTEROFF;
			}
		}
		#endregion

		#region The image quality corresponding to the slider amount of change
		/// <summary>
		/// The image quality corresponding to the slider amount of change
		/// </summary>
		/// <param name="imageQuality"> image quality </param>
		/// <returns> The amount of change of the slider </returns>
		public static double GetSliderChangeStep(PSCSettings.IMAGE_QUALITY imageQuality)
		{
			// Returns the slider step for the image quality. High gives 30, Default gives 20, and
			// every other quality gives 10.
			if (imageQuality == PSCSettings.IMAGE_QUALITY.HIGH)
			{
				return 30.0;
			}
			else if (imageQuality == PSCSettings.IMAGE_QUALITY.MEDIUM)
			{
				return 20.0;
			}

			return 10.0;
		}
		#endregion

		#region Status bar Label words "(", ")", "[", "]"
		public static string BracketString(string str)
		{
			return Strings.StatusMsg_LeftBrackets + str + Strings.StatusMsg_RightBrackets; //[]
		}

		public static string ParenthesesString(string str)
		{
			return Strings.StatusMsg_LeftParentheses + str + Strings.StatusMsg_RightParentheses; //()
		}
		#endregion

		#region StatusMsg
		/// <summary>
		/// Constructing status bar display string
		/// </summary>
		/// <param name="strDocName"> Document name </param>
		/// <param name="totalDoc"> The total number of documents </param>
		/// <returns> Status bar display string </returns>
		public static string GetStatusBarNumOfDocMsg(string strDocName , string totalDoc)
		{
			// The total is left-padded with zeros to four digits, so "7" shows as "0007". Longer
			// values are not cut.
			return Strings.StatusMsg_LeftBrackets + Strings.StatusMsg_NumOfDoc
					+ Strings.StatusMsg_LeftParentheses + strDocName + Strings.StatusMsg_ModeBrackets + totalDoc.PadLeft(4, '0') + Strings.StatusMsg_RightParentheses //()
					+ Strings.StatusMsg_RightBrackets; //[]
		}
		/// <summary>
		/// Construct the status bar display number of sheets
		/// </summary>
		/// <param name="iDocPages"> Number of sheets </param>
		/// <returns> Status bar display white space number of sheets </returns>
		public static string GetStatusBarDocPagesMsg(int iDocPages)
		{
			return Strings.StatusMsg_LeftBrackets + Strings.DocumentPage
					+ Strings.StatusMsg_LeftParentheses + iDocPages + Strings.StatusMsg_RightParentheses //()
					+ Strings.StatusMsg_RightBrackets; //[]
		}

		/// <summary>
		/// Construct the status bar to display the number of pages
		/// </summary>
		/// <param name="pageVal"> The number of sheets </param>
		/// <param name="sumCount"> In addition to the sum of actual scanned pages blank page of the total </param>
		/// <returns> Construct the status bar to display the number of pages </returns>
		public static string GetStatusBarNumOfPageMsg(string pageVal, string sumCount)
		{
			// The page value and total are inserted as given. Unlike the document count, they are
			// not padded.
			return Strings.StatusMsg_LeftBrackets + Strings.StatusMsg_NumOfPage
					+ Strings.StatusMsg_LeftParentheses + pageVal + Strings.StatusMsg_ModeBrackets + sumCount + Strings.StatusMsg_RightParentheses //()
					+ Strings.StatusMsg_RightBrackets; //[]
		}

		/// <summary>
		/// Page status bar to display the configuration string
		/// </summary>
		/// <returns> Page status bar to display the configuration string </returns>
		public static string GetStatusBarPageMsg(string depth, string resolutionY, string resolutionX, string height, string width)
		{
			// The order is depth, then Y by X resolution, then height by width in pixels. The
			// argument order matches this, with Y before X.
			return Strings.StatusMsg_LeftBrackets + depth + Strings.unit_bit + Strings.strCommaSymbol //, 
					+ resolutionY + Strings.unit_dpi + Strings.StatusMsg_Multiply + resolutionX + Strings.unit_dpi + Strings.strCommaSymbol //, 
					+ height + Strings.unit_pixel + Strings.StatusMsg_Multiply + width + Strings.unit_pixel
					+ Strings.StatusMsg_RightBrackets; //[]
		}

		/// <summary>
		/// The total number of documents and total sheet selections Page status bar to display the configuration string
		/// </summary>
		/// <param name="totalDoc"> The total number of documents </param>
		/// <param name="totalPage"> The total number of sheets </param>
		/// <param name="selectedPages"> Total page selected </param>
		/// <returns> The total number of documents and total sheet selections Page status bar to display the configuration string </returns>
		public static string GetStatusBarTotalDocPageInfo(string totalDoc, string totalPage, string selectedPages)
		{
			// Builds three bracketed groups, for documents, pages and selected pages, joined by
			// StatusMsg_SplitBrackets.
			return Strings.StatusMsg_LeftBrackets + Strings.ScanHeaderSeparator //||
					+ Strings.StatusMsg_LeftParentheses + totalDoc + Strings.StatusMsg_RightParentheses //() 
					+ Strings.StatusMsg_RightBrackets //[] 
					+ Strings.StatusMsg_SplitBrackets + Strings.StatusMsg_LeftBrackets + Strings.ScanHeaderPage //Separation position [Page
					+ Strings.StatusMsg_LeftParentheses + totalPage + Strings.StatusMsg_RightParentheses //() 
					+ Strings.StatusMsg_RightBrackets //[] 
					+ Strings.StatusMsg_SplitBrackets + Strings.StatusMsg_LeftBrackets + Strings.StatusMsg_SelectedPages //Separation position [Selected pages
					+ Strings.StatusMsg_LeftParentheses + selectedPages + Strings.StatusMsg_RightParentheses //() 
					+ Strings.StatusMsg_RightBrackets; //[]
		}
		#endregion

		#region Set the output destination ToolTip footer page
		/// <summary>
		/// Set the output destination ToolTip footer semantic
		/// </summary>
		/// <param name="documentProfileInfo">documentProfileInfo</param>
		public string GetToolTipReleaseTo(DocumentProfileInfo documentProfileInfo)
		{
			// Any exception, such as a null profile, is logged and shown as the "none" destination
			// rather than thrown.
			try
			{
				switch (documentProfileInfo.m_ReleaseTo)
				{
					case DocumentTypeBean.LINKING_TYPE.NETWORK:
						return Strings.CheckboxNetworkFolder;
					case DocumentTypeBean.LINKING_TYPE.SPS:
						return Strings.RadioSharePoint;
					case DocumentTypeBean.LINKING_TYPE.ANOTHER_APPLICATION:
						return Strings.RadioAPP;
					case DocumentTypeBean.LINKING_TYPE.FTP:
						return Strings.RadioFTP;
					default: // none
						return Strings.RadioNone;
				}
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Error(string.Format("Failed to GetToolTipReleaseTo.ErrorCode:{0}", ex.Message));
				return Strings.RadioNone;
			}
		}
		#endregion

		#region Get the MetaData sets of
		/// <summary>
		/// Get the MetaData sets of
		/// </summary>
		/// <param name="iFieldCount"> Number of fields </param>
		/// <returns> Set of MetaData </returns>
		public static string GetWizardMetaDataInfo(int iFieldCount)
		{
			return string.Format(Strings.LabelMetaDataWizardSummary, iFieldCount.ToString());
		}
		#endregion

		#region Separation area ToolTip string is set
		/// <summary>
		/// Separation area ToolTip string is set
		/// </summary>
		public static string GetToolTipSeparationInfo(DocumentProfileInfo docProfile)
		{
			if (docProfile == null)
			{
				// With no profile, both lines are still shown as "none", even outside the Pro
				// version.
				return string.Format(Strings.LabelSepAreaDocSummary, Strings.StrConfigUseNone) + "\r\n" + string.Format(Strings.LabelSepAreaBatchSummary, Strings.StrConfigUseNone);
			}

			string strHead = string.Empty;
			string strSepLabel = string.Empty;

			// Patch code takes priority and may be combined with barcode. Every other separator is
			// exclusive, and the first flag set in this order wins.
			if (docProfile.m_bUseDocumentPatchCodeSeparator)
			{
				strSepLabel = Strings.ToolTipPatchSep;

				if (docProfile.m_bUseDocumentBarcodeSeparator)
				{
					strSepLabel = strSepLabel + Strings.strCommaSymbol + " " + Strings.CheckConfigBarcode;
				}
			}
			else if (docProfile.m_bUseDocumentBarcodeSeparator)
			{
				strSepLabel = Strings.CheckConfigBarcode;
			}
			else if (docProfile.m_bUseDocumentBlankPageSeparator)
			{
				strSepLabel = Strings.StrBlankPage;
			}
			else if (docProfile.m_bUseDocumentOcrSeparator)
			{
				strSepLabel = Strings.LabelZonalOCR;
			}
			else if (docProfile.m_bUseDocumentPageCountSeparator)
			{
				strSepLabel = Strings.StrPageCount;
			}
			else
			{
				strSepLabel = Strings.StrConfigUseNone;
			}

			strHead = string.Format(Strings.LabelSepAreaDocSummary, strSepLabel);

			// The batch separator line is added only in the Pro version and follows the same
			// priority as the document line.
			if (GlobalVariablesModel.IsPSCProVersion())
			{
				if (docProfile.m_bUseBatchPatchCodeSeparator)
				{
					strSepLabel = Strings.ToolTipPatchSep;

					if (docProfile.m_bUseBatchBarcodeSeparator)
					{
						strSepLabel = strSepLabel + Strings.strCommaSymbol + " " + Strings.CheckConfigBarcode;
					}
				}
				else if (docProfile.m_bUseBatchBarcodeSeparator)
				{
					strSepLabel = Strings.CheckConfigBarcode;
				}
				else if (docProfile.m_bUseBatchBlankPageSeparator)
				{
					strSepLabel = Strings.StrBlankPage;
				}
				else if (docProfile.m_bUseBatchOcrSeparator)
				{
					strSepLabel = Strings.LabelZonalOCR;
				}
				else if (docProfile.m_bUseBatchPageCountSeparator)
				{
					strSepLabel = Strings.StrPageCount;
				}
				else
				{
					strSepLabel = Strings.StrConfigUseNone;
				}

				strHead = strHead + "\r\n" + string.Format(Strings.LabelSepAreaBatchSummary, strSepLabel);
			}

			return strHead;
		}
		#endregion

		#region The waiting window instance access security
		/// <summary>
		/// The waiting window instance to prevent unauthorized access security
		/// </summary>
		internal static ViewModelBase m_waitForScanCancelModeBase = null;
		#endregion

		#region Print Document
		/// <summary>
		///	Print Document
		/// </summary>
		/// <param name="iMinimumPage"> The minimum page number </param>
		/// <param name="pageIndexList">Document Index</param>
		/// <param name="documentName">Document Name</param>
		public static void PrintDocument(int iMinimumPage, List<int> pageIndexList, string documentName)
		{
			// Prints the listed pages through a print dialog. The pages are numbered from
			// iMinimumPage, so page n maps to pageIndexList[n - iMinimumPage]. An empty or null
			// list prints nothing and shows no dialog.
			if (pageIndexList == null || pageIndexList.Count <= 0)
			{
				return;
			}

			Image image			= null;
			int index			= 1;
			int currentPage		= iMinimumPage;
			int currentBook		= 1;
			// The last page to print. It is set on the first PrintPage call, because the user's
			// range is only known once printing starts.
			int pageCompare		= -1;
			// Set only for uncollated printing. Each page is then drawn this many times, while the
			// printer itself is set to one copy.
			int Copies			= 0;

			// For example, a minimum page of 1 and 5 indexes give pages 1 to 5.
			int iMaximumPage = iMinimumPage + pageIndexList.Count - 1;

			PrintDocument document = new PrintDocument();
			document.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
			document.DocumentName = documentName;
			document.PrintPage += delegate (object s, PrintPageEventArgs e)
			{
				if (pageCompare < 0)
				{
					pageCompare = e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages ? e.PageSettings.PrinterSettings.ToPage : iMaximumPage;
				}

				// On the first page of a SomePages job, jump to FromPage and move the list index
				// by the same offset. For example, with a minimum of 1 and From = 3, the index
				// goes from 1 to 3, and pageIndexList[2] is printed.
				if (e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages && currentPage == iMinimumPage)
				{
					currentPage = e.PageSettings.PrinterSettings.FromPage;
					index += e.PageSettings.PrinterSettings.FromPage - iMinimumPage;
				}

				if (image != null)
				{
					image.Dispose();
				}

				image = WorkSpaceInstance.Instance.createBitmapImage(pageIndexList[index - 1]);

				// If the bitmap cannot be created, the handler returns with HasMorePages left
				// unset, so the job ends at this page.
				if (image == null)
				{
					return;
				}

				e.Graphics.DrawImage(image, GetPrintImageRectangle(e.MarginBounds, image));

				// Uncollated: the same page is repeated until it has been drawn Copies times, then
				// the book counter resets and printing moves to the next page.
				if (!e.PageSettings.PrinterSettings.Collate)
				{
					currentBook++;
					if (Copies >= currentBook)
					{
						e.HasMorePages = true;
						return;
					}
					else
					{
						currentBook = 1;
					}
				}

				currentPage++;
				index++;
				if (currentPage <= pageCompare)
				{
					e.HasMorePages = true;
				}
				else
				{
					e.HasMorePages = false;
				}
			};

			PrintDialog dialog = new PrintDialog()
			{
				Document = document,
				AllowCurrentPage = false,
				AllowSelection = false,
				AllowSomePages = true
			};

			// The dialog's range is limited to the real page numbers, and From and To start out
			// covering all pages.
			dialog.PrinterSettings.MinimumPage = iMinimumPage;
			dialog.PrinterSettings.MaximumPage = iMaximumPage;

			dialog.PrinterSettings.FromPage = dialog.PrinterSettings.MinimumPage;
			dialog.PrinterSettings.ToPage = dialog.PrinterSettings.MaximumPage;

			if (dialog.ShowDialog() == DialogResult.OK)
			{
				// Copies are handled in the PrintPage handler for uncollated jobs. The printer
				// copy count is forced to 1 so that pages are not multiplied twice.
				if (!document.PrinterSettings.Collate)
				{
					Copies = dialog.PrinterSettings.Copies;
					dialog.PrinterSettings.Copies = 1;
				}

				dialog.Document.Print();
			}

			// Only the last bitmap drawn is disposed here. Bitmaps from earlier pages are disposed
			// when they are replaced.
			if (image != null)
			{
				image.Dispose();
			}

			return;
		}

		/// <summary>
		/// Fits the image inside the margin bounds, keeping its aspect ratio and anchoring it at
		/// the top-left corner. For example, a 200x100 image in 800x1000 bounds becomes 800x400. If
		/// a 1000x100 image in 800x50 bounds would be too tall, it is clamped to 50 high and 500
		/// wide.
		/// </summary>
		private static Rectangle GetPrintImageRectangle(Rectangle printMarginBounds, Image image)
		{
			int width = 0;
			int height = 0;

			if (image.Width > image.Height)
			{
				width = printMarginBounds.Width;
				height = (int)((double)printMarginBounds.Width * image.Height / image.Width);

				if (height > printMarginBounds.Height)
				{
					height = printMarginBounds.Height;
					width = (int)((double)height * image.Width / image.Height);
				}
			}
			else
			{
				height = printMarginBounds.Height;
				width = (int)((double)printMarginBounds.Height * image.Width / image.Height);

				if (width > printMarginBounds.Width)
				{
					width = printMarginBounds.Width;
					height = (int)((double)width * image.Height / image.Width);
				}
			}

			return new Rectangle(printMarginBounds.X, printMarginBounds.Y, width, height);
		}

		/// <summary>
		/// Document name, output set print name obtained by stripping the name of the
		/// </summary>
		public static string GetPrintDocumentName()
		{
			// The print name is the document type name and the job ID, separated by a space.
			return GlobalVariablesModel.documentTypeBean.m_strDocumentTypeName + " " + GlobalVariablesModel.m_strJobID;
		}
		#endregion

		#region IsScanTerminal
		/// <summary>
		/// Determine if Scan or Terminal
		/// </summary>
		public static bool IsScanTerminal()
		{
			// True for non-Pro versions, and for Pro versions when the scan-terminal setting is
			// on.
			return !GlobalVariablesModel.IsPSCProVersion() || GlobalVariablesModel.settings.m_bScanTerminal;
		}
		#endregion

		#region Retrieve the handle of the process launched by the current application

		private static Hashtable processWnd = null;

		public delegate bool WNDENUMPROC(IntPtr hwnd, uint lParam);

		public delegate bool CallBack(int hwnd, int lParam);

		
		/// <summary>
		/// Layout for native interop: the fields are marshalled in declared order and the string as
		/// a wide pointer.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct LOCALGROUP_MEMBERS_INFO_2
		{
			public int lgrmi2_sid;
			public int lgrmi2_sidusage;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string lgrmi2_domainandname;
		}
		/// <summary>
		/// The field order must match the native window-placement layout, and length must be set
		/// before the struct is passed.
		/// </summary>
		internal struct WINDOWPLACEMENT
		{
			public int length;
			public int flags;
			public int showCmd;
			public POINTAPI ptMinPosition;
			public POINTAPI ptMaxPosition;
			public RECT rcNormalPosition;
		}
		public struct POINTAPI
		{
			public int x;
			public int y;
		}
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}
		private enum TokenInformationClass
		{
			/// <summary>
			/// The buffer receives a TOKEN_USER structure that contains the user account information for the token.
			/// </summary>
			TokenUser = 1,
			/// <summary>
			/// The buffer receives a TOKEN_GROUPS structure that contains the group accounts associated with the token.
			/// </summary>
			TokenGroups,
			/// <summary>
			/// The buffer receives a TOKEN_PRIVILEGES structure that contains the privileges of the token.
			/// </summary>
			TokenPrivileges,
			/// <summary>
			/// The buffer receives a TOKEN_OWNER structure that contains the default owner security identifier (SID) for newly created objects.
			/// </summary>
			TokenOwner,
			/// <summary>
			/// The buffer receives a TOKEN_PRIMARY_GROUP structure that contains the default primary group SID for newly created objects.
			/// </summary>
			TokenPrimaryGroup,
			/// <summary>
			/// The buffer receives a TOKEN_DEFAULT_DACL structure that contains the default DACL for newly created objects.
			/// </summary>
			TokenDefaultDacl,
			/// <summary>
			/// The buffer receives a TOKEN_SOURCE structure that contains the source of the token. TOKEN_QUERY_SOURCE access is needed to retrieve this information.
			/// </summary>
			TokenSource,
			/// <summary>
			/// The buffer receives a TOKEN_TYPE value that indicates whether the token is a primary or impersonation token.
			/// </summary>
			TokenType,
			/// <summary>
			/// The buffer receives a SECURITY_IMPERSONATION_LEVEL value that indicates the impersonation level of the token. If the access token is not an impersonation token, the function fails.
			/// </summary>
			TokenImpersonationLevel,
			/// <summary>
			/// The buffer receives a TOKEN_STATISTICS structure that contains various token statistics.
			/// </summary>
			TokenStatistics,
			/// <summary>
			/// The buffer receives a TOKEN_GROUPS structure that contains the list of restricting SIDs in a restricted token.
			/// </summary>
			TokenRestrictedSids,
			/// <summary>
			/// The buffer receives a DWORD value that indicates the Terminal Services session identifier that is associated with the token.
			/// </summary>
			TokenSessionId,
			/// <summary>
			/// The buffer receives a TOKEN_GROUPS_AND_PRIVILEGES structure that contains the user SID, the group accounts, the restricted SIDs, and the authentication ID associated with the token.
			/// </summary>
			TokenGroupsAndPrivileges,
			/// <summary>
			/// Reserved.
			/// </summary>
			TokenSessionReference,
			/// <summary>
			/// The buffer receives a DWORD value that is nonzero if the token includes the SANDBOX_INERT flag.
			/// </summary>
			TokenSandBoxInert,
			/// <summary>
			/// Reserved.
			/// </summary>
			TokenAuditPolicy,
			/// <summary>
			/// The buffer receives a TOKEN_ORIGIN value. 
			/// </summary>
			TokenOrigin,
			/// <summary>
			/// The buffer receives a TOKEN_ELEVATION_TYPE value that specifies the elevation level of the token.
			/// </summary>
			TokenElevationType,
			/// <summary>
			/// The buffer receives a TOKEN_LINKED_TOKEN structure that contains a handle to another token that is linked to this token.
			/// </summary>
			TokenLinkedToken,
			/// <summary>
			/// The buffer receives a TOKEN_ELEVATION structure that specifies whether the token is elevated. 
			/// </summary>
			TokenElevation,
			/// <summary>
			/// The buffer receives a DWORD value that is nonzero if the token has ever been filtered.
			/// </summary>
			TokenHasRestrictions,
			/// <summary>
			/// The buffer receives a TOKEN_ACCESS_INFORMATION structure that specifies security information contained in the token.
			/// </summary>
			TokenAccessInformation,
			/// <summary>
			/// The buffer receives a DWORD value that is nonzero if virtualization is allowed for the token.
			/// </summary>
			TokenVirtualizationAllowed,
			/// <summary>
			/// The buffer receives a DWORD value that is nonzero if virtualization is enabled for the token.
			/// </summary>
			TokenVirtualizationEnabled,
			/// <summary>
			/// The buffer receives a TOKEN_MANDATORY_LABEL structure that specifies the token's integrity level. 
			/// </summary>
			TokenIntegrityLevel,
			/// <summary>
			/// The buffer receives a DWORD value that is nonzero if the token has the UIAccess flag set.
			/// </summary>
			TokenUiAccess,
			/// <summary>
			/// The buffer receives a TOKEN_MANDATORY_POLICY structure that specifies the token's mandatory integrity policy.
			/// </summary>
			TokenMandatoryPolicy,
			/// <summary>
			/// The buffer receives a TOKEN_GROUPS structure that specifies the token's logon SID.
			/// </summary>
			TokenLogonSid,
			/// <summary>
			/// The maximum value for this enumeration.
			/// </summary>
			MaxTokenInfoClass  // MaxTokenInfoClass should always be the last enum
		}

		/// <summary>
		/// The values start at 1 to match the native elevation type numbering.
		/// </summary>
		enum TokenElevationType
		{
			TokenElevationTypeDefault = 1,
			TokenElevationTypeFull,
			TokenElevationTypeLimited,
		}
		#endregion
	}
}
