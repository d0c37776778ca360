using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TELDANEX.ScandAllPRO
{
	/// <summary>
	/// ScandAll PRO package information.
	/// </summary>
	[Guid("2456907E-C1FE-41f6-80B1-37FA6BD072B0")]
	public class Scan : IScan
	{
		#region Data members

		//////////////////////////////////////////////////////////////////////
		//Scan function members 
		//////////////////////////////////////////////////////////////////////

		//Profiles preservation variable for addition and insertion of a scan
		private BatchProfile execBatchProfile;					

		//Disposition variable for document creation batch scan and virtual batch scan
		private int iExecBatchScanType;							

		//Map to preserve scanning conditions (type is character train)
		System.Collections.Hashtable arrayScanSettingTextMap;

		//Map to preserve scanning conditions (type is a numerical value)
		System.Collections.Hashtable arrayScanSettingLongMap;

		//Map to preserve scanning conditions (type is a numerical value)
		System.Collections.Hashtable arrayScanSettingDoubleMap;

		//Whether preservation of a scan is setup or it is not setup
		Boolean bScanSetting;

		//Preservations function pointer for addition and insertion of scan

		//addition and insertion of scan
		GCHandle bDgGcHandle;									

		//addition and insertion of scan
		GCHandle aDgGcHandle;									

		//addition and insertion of scan
		GCHandle pDgGcHandle;									

		//addition and insertion of scan
		GCHandle sDgGcHandle;									

		//addition and insertion of scan
		GCHandle fDgGcHandle;									

		//addition and insertion of scan
		GCHandle jDgGcHandle;									

		//UI
		//Overwrite confirmation dialog display
		GCHandle oDgGcHandle;									

		//Modal dialog display of file name automatic correction
		GCHandle oDgFixFileHandle;								

		//Modal dialog display of file name edit ?
		GCHandle eDgEditFileNameHandle;							

		//////////////////////////////////////////////////////////////////////
		//Function Pointer
		//////////////////////////////////////////////////////////////////////

		//Type of function of before scan and after scan
		private delegate void ScanFuncType();

		//Type of function of after one page of scan
		private delegate void PageScanFuncType(CPageInfo cPageInfo, CPageInfoList cPageInfoList);

		//Duplex scanning confirmation dialog display type
		private delegate UInt32 ScanDuplexFuncType();

		//Type of function of occurrence of feed empty
		private delegate UInt32 FeedEmptyFuncType(
				IntPtr hWnd,
				FiScnCli fiScnCli);

		//Type of function of occurrence of jam
		private delegate UInt32 StopWithJamFuncType();

		//Overwrite confirmation dialog display type
		private delegate UInt32 OverWriteFuncType(				
				string pszFileName);

		//Find a file on a file name automatic correction
		private delegate UInt32 FindFixFileName();				

		//////////////////////////////////////////////////////////////////////
		//Function Pointer2
		//////////////////////////////////////////////////////////////////////

		//Single page reading before
		//event delegator to represent a client
		public delegate void BeforeScanEventHandler();			

		//After single page reading
		//event delegator to represent a client
		public delegate void AfterScanEventHandler();			

		//Events of after one page of scan
		//event delegator to represent a client
		public delegate void PageScanEventHandler(				
				PageInfo pageInfo,
				PageInfoList pageInfoList);

		//event of buckling scan or occurrence of socks combination
		//event delegator to represent a client
		public delegate DialogResult ScanDuplexEventHandler();	

		//event delegator of occurrence of feed empty
		//event delegator to represent a client
		public delegate DialogResult FeedEmptyEventHandler(
				IntPtr hWnd,
				FiScn fiScn);
		//event delegator of occurrence of jam
		//event delegator to represent a client
		public delegate DialogResult StopWithJamEventHandler();	

		//Overwrite an event delegator on the display of a confirmation dialog
		//event delegator to represent a client
		public delegate DialogResult OverWriteEventHandler(		
				string pszFileName);

		//Event delegator who displays on the modal dialog of file name automatic correction on
		//event delegator to represent a client
		public delegate DialogResult FixFileNameEventHandler();	

		//Event delegator to display in the modal dialog of file name edit
		//event delegator to represent a client
		public delegate DialogResult ScanEditFileNameEventHandler();

		//////////////////////////////////////////////////////////////////////
		//events
		//////////////////////////////////////////////////////////////////////

		//Single page reading before
		//functions for delegation
		public static event BeforeScanEventHandler BeforeScan;	

		//After single page reading
		//functions for delegation
		public static event AfterScanEventHandler AfterScan;	

		//Events of after single page reading
		//functions for delegation
		public static event PageScanEventHandler PageScan;		

		//event of buckling scan
		//functions for delegation
		public static event ScanDuplexEventHandler ScanDuplex;	

		//event of occurrence of feed empty
		//functions for delegation
		public static event FeedEmptyEventHandler FeedEmpty;	

		//event of occurrence of jam
		//functions for delegation
		public static event StopWithJamEventHandler StopWithJam;

		//Overwrite a function for the display of a confirmation dialog
		//functions for delegation
		public static event OverWriteEventHandler OverWrite;	

		//A function which handles the modal dialog of a file name automatic correction
		//functions for delegation
		public static event FixFileNameEventHandler FixFileName;

		//A function which displays it in the modal dialog of file name edit
		//functions for delegation
		public event ScanEditFileNameEventHandler EditFileName;

		//////////////////////////////////////////////////////////////////////
		//message id
		//////////////////////////////////////////////////////////////////////

		//Scanning condition (scanner setting type)
		public enum SCAN_SETTING_TYPE
		{
			//The condition of counter stamping set it to the invalid
			ENDORSER_COUNTER = 0,								

			//The condition of textual string stamping set it to the invalid
			ENDORSER_STRING = 1,								

			//The condition of stamping orientation setting it to the invalid
			ENDORSER_ORIENTATION = 2							
		}

		//Scanning condition (exchange)
		private enum BATCH_SCAN_TYPE
		{
			//Batch scan of a document creation
			BATCH_SCAN = 0,										

			//Batch scan of a virtual batch
			VIRTUAL_BATCH_SCAN = 1								
		}

		//Scanning condition (stamping addition)
		private enum SCAN_SETTING_ENDORSER_COUNT_STEP
		{
			ENDORSER_COUNT_STEP_PLUS_2 = 0,
			ENDORSER_COUNT_STEP_PLUS_1 = 1,
			ENDORSER_COUNT_STEP_PLUS_MINUS_0 = 2,
			ENDORSER_COUNT_STEP_MINUS_1 = 3,
			ENDORSER_COUNT_STEP_MINUS_2 = 4
		}

		//Scanning condition (stamping addition)
		public enum SCAN_SETTING_ENDORSER_ORIENTATION
		{
			CW90	 = 0,
			CW270	 = 1
		}

		//Scanning condition (Feeder mode - Paper size)
		private enum SCAN_SETTING_PAPERSIZE
		{
			PAPERSIZE_A3 = 0,
			PAPERSIZE_A4 = 1,
			PAPERSIZE_A4L = 2,
			PAPERSIZE_A5 = 3,
			PAPERSIZE_A5L = 4,
			PAPERSIZE_A6 = 5,
			PAPERSIZE_A6L = 6,
			PAPERSIZE_B5_ISO = 7,
			PAPERSIZE_B5 = 8,
			PAPERSIZE_B5L_ISO = 9,
			PAPERSIZE_B5L = 10,
			PAPERSIZE_B6_ISO = 11,
			PAPERSIZE_B6 = 12,
			PAPERSIZE_B6L_ISO = 13,
			PAPERSIZE_B6L = 14,
			PAPERSIZE_LEGAL = 15,
			PAPERSIZE_LETTER = 16,
			PAPERSIZE_LETTERL = 17,
			PAPERSIZE_EXECUTIVE = 18,
			PAPERSIZE_EXECUTIVEL = 19,
			PAPERSIZE_DOUBLELETTER = 20,
			PAPERSIZE_BUSINESSCARD = 21
		}

		//Scanning condition (Feeder mode - Document supply)
		private enum SCAN_SETTING_PAPERSUPPLY
		{
			//ADF Surface
			PAPERSUPPLY_ADF = 0,			
			//ADFback
			PAPERSUPPLY_ADF_BACKSIDE = 1,	
			//ADF mugen
			PAPERSUPPLY_DUPLEX = 2,			
			//FlatBed
			PAPERSUPPLY_FLATBED = 3			
		}

		//Scanning condition (Feeder mode - Multi-feed detect mode)
		private enum SCAN_SETTING_MULTIFEED
		{
			//Off
			MULTIFEED_OFF = 0,					
			//Binary, ultrasonic combination detection
			MULTIFEED_MODE0 = 1,					
			//Color, ultrasonic combination detection
			MULTIFEED_MODE1 = 2,					
			//Binary
			MULTIFEED_MODE2 = 3,					
			// Color
			MULTIFEED_MODE3 = 4					
		}

		//Scanning condition (Target Control - Automatic Size and Skew Detection)
		private enum SCAN_SETTING_AUTOMATICSIZE_AND_SKEWDETECTION
		{
			//Invalid
			DISABLED = 0,						
			//Undefined_scanning
			UNDEFINED_SCANNING = 1,				
			//Automatic border detection
			AUTO_BORDER_DETECTION = 2,			
			//Black background and oversCAN
			BLACK_BACKGROUND_AND_OVERSCAN = 3	
		}

		//Scanning condition (Target Control - Multi-feed actions)
		private enum SCAN_SETTING_MULTIFEED_ACTION
		{
			//Off
			MULTIFEED_ACTION_OFF = 0,			
			//On 
			MULTIFEED_ACTION_ON = 1				
		}

		//Scanning condition (Target Control - Rotation)
		private enum SCAN_SETTING_ROTATION
		{
			//Disabled 
			ROTATION_OFF = 0,					
			//90 digree's right rotation
			ROTATION_R90 = 1,					
			//90 digree's left rotation
			ROTATION_L90 = 2,					
			//180 digree's right rotation
			ROTATION_180 = 3,					
			//Automatic direction detection
			ROTATION_AUTO = 4					
		}

		//Scanning condition (Document Excludes - Endorser)
		private enum SCAN_SETTING_ENDORSER
		{
			//Off
			ENDORSER_OFF = 0,					
			//On 
			ENDORSER_ON = 1						
		}

		//Scanning condition (Target Control - Filter)
		private enum SCAN_SETTING_FILTER
		{
			//Off
			FILTER_OFF = 0,						
			//Red
			FILTER_RED = 1,						
			//Green 
			FILTER_GREEN = 2,					
			//Blue
			FILTER_BLUE = 3						
		}

		//Scanning condition (Scan Condition -  Type of conversion to binarystate)
		private enum SCAN_SETTING_HALFTONE_TYPE
		{
			//Dither pattern 0
			HALFTONE_DITHER_PATTERN0 = 0,		
			//Dither pattern 1
			HALFTONE_DITHER_PATTERN1 = 1,		
			//Dither pattern 2
			HALFTONE_DITHER_PATTERN2 = 2,		
			//Dither pattern 3
			HALFTONE_DITHER_PATTERN3 = 3,		
			//Error diffusion process
			HALFTONE_ERROR_DIFFUSION = 4		
		}

		//Scanning condition (Scan Condition -  Type of a pixel)
		private enum SCAN_SETTING_PIXELTYPE
		{
			//2 gradation
			PIXELTYPE_BIN = 0,					
			//4 gradation
			PIXELTYPE_GRAY4 = 1,				
			//256 gradation
			PIXELTYPE_GRAY8 = 2,				
			//Full color
			PIXELTYPE_COLOR24 = 3				
		}

		//Scanning condition (Scan Condition -  binding edge)
		private enum SCAN_SETTING_BINDING
		{
			//binding edge
			BINDING_SIDE = 0,					
			//binding height
			BINDING_HEIGHT = 1					
		}

		//Scanning condition (Scan Condition -  resolution measurement code)
		private enum SCAN_SETTING_UNIT
		{
			//inches
			UNIT_INCH = 0,						
			//millmeters
			UNIT_MM = 1,						
			//pixcel
			UNIT_PIXEL = 2						
		}

		//Overwrite confirmation dialog display result
		private enum DIALOG_OVERWRITE_RESULT
		{
			//No
			NO = 4,								
			//Yes
			YES = 2								
		}

		//Duplex scanning, occurrence or confirmation of socks combination dialog box displays.
		private enum DIALOG_RESULT
		{
			//No: envision the cancel
			NO = 0,								
			//Yes: envisage OK
			YES = 6								
		}

		//Modal dialog display of overwrite confirmation result of file name automatic correction
		private enum DIALOG_FIXFILE_RESULT
		{
			//No
			NO = 0,								
			//Yes
			YES = 1								
		}

		//Separator insertion mode
		public enum SEP_INSERT_MODE
		{
			//separator set it to insert by group
			INSERTSEPA_GROUP = 0,
			//separator set it to insert by page
			INSERTSEPA_PAGE = 1
		}

		//Rotation degrees
		public enum ROTATE_DEGREES
		{
			CW90 = 0,
			CCW90 = 1,
			CW180 = 2
		}

		#endregion
		/////////////////////////////////////////////////////////////////////////
		// Import DLL Methods 
		/////////////////////////////////////////////////////////////////////////
		#region Import Methods
		/// <summary>
		/// This DLLImort is the setting function of the callback function
		/// </summary>
		/// <param name="beforeFunc"></param>
		/// <param name="afterFunc"></param>
		/// <param name="afterPageFunc"></param>
		/// <param name="scanDuplex"></param>
		/// <param name="feedEmpty"></param>
		/// <param name="stopWithJam"></param>
		[System.Runtime.InteropServices.DllImport("PSC_APICLI.dll")]
		private static extern void SetFunction(
			ScanFuncType beforeFunc,
			ScanFuncType afterFunc,
			PageScanFuncType afterPageFunc,
			ScanDuplexFuncType scanDuplex,
			FeedEmptyFuncType feedEmpty,
			StopWithJamFuncType stopWithJam
			);

		/// <summary>
		/// This DLLImort is the setting function of the callback function
		/// </summary>
		/// <param name="overWrite"></param>
		/// <param name="fixFileName"></param>
		[System.Runtime.InteropServices.DllImport("PSC_APICLI.dll")]
		private static extern void SetFunctionSave(
			OverWriteFuncType overWrite,
			FindFixFileName fixFileName
			);

		#endregion
		/////////////////////////////////////////////////////////////////////////
		// Function Methods 
		/////////////////////////////////////////////////////////////////////////
		#region Function Methods

		//Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public Scan()
		{
			// The object starts as if a virtual batch scan had run, so DoScan will not save a
			// profile until a batch scan by name has taken place.
			this.iExecBatchScanType = (int)BATCH_SCAN_TYPE.VIRTUAL_BATCH_SCAN;
			this.arrayScanSettingTextMap = new System.Collections.Hashtable();
			this.arrayScanSettingLongMap = new System.Collections.Hashtable();
			this.arrayScanSettingDoubleMap = new System.Collections.Hashtable();
			this.bScanSetting = false;
		}

		/// <summary>
		/// Runs a batch scan.
		/// </summary>
		/// <param name="name">The profile name.</param>
		/// <param name="type">The profile type.</param>
		/// <param name="temporaryFolder">The path where image files will be saved temporarily.</param>
		/// <param name="doNotShowTwainErrorMessage">Indicates whether to show TWAIN error messages.</param> 
		/// <param name="hWnd">Window handle.</param>
		/// <returns>Void</returns>
		public void BatchScan(string name, short type, string temporaryFolder, bool doNotShowTwainErrorMessage, IntPtr hWnd)
		{
			BatchProfile localBatchProfile = null;	
			bool bError = false;					
			bool bLocked = false;
			// Any callback handles left from an earlier operation are freed first, so the fields
			// can be allocated again without leaking the old handles.
			this.ClearDgHandle();					

			try 
			{
				//Make the profile object from the profile name
				localBatchProfile = new BatchProfile();
				// The profile is loaded before the lock is taken and before it becomes the current
				// profile. If loading fails, the earlier current profile is still set.
				localBatchProfile.Load(name, type);

				//Set the DoNotShowTwainErrorMessage
				localBatchProfile.DoNotShowTwainErrorMessage = doNotShowTwainErrorMessage;

				//Scan processing exclusion start
				ScandAllApi.LockExecute();

				bLocked = true;

				//Makes the profiles for batch scan the incumbent profiles
				this.execBatchProfile = localBatchProfile;

				//Set the callback functions
				this.SetCallBackFunc();

				//Scanning condition setting
				this.DoScanSetting(hWnd);

				//Do the batch scan
				this.execBatchProfile.BatchScan(hWnd, temporaryFolder, false);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				bError = true;
				this.DoRecoverScanSetting(hWnd);
				// A batch scan status of 1 keeps the profile current even though the scan threw.
				// Any other status drops it, so later page operations fail with 2003.
				if(stPsCreateFile.GetBatchScanStatus() != 1)
				{
					this.execBatchProfile = null;
				}
				// The scanner exception is rethrown unchanged. Any other exception is wrapped as
				// 1106 below.
				throw;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				bError = true;
				this.DoRecoverScanSetting(hWnd);
				this.execBatchProfile = null;
				throw new ScandAllPROException(1106, stPsUnknown);
			}
			finally
			{
				//Completion processing
				//Preservation of execution scan of a profile for batch scan is the false.
				this.iExecBatchScanType = (int)Scan.BATCH_SCAN_TYPE.BATCH_SCAN;

				if(bLocked)
				{
					ScandAllApi.UnlockExecute();
				}

				// The scan callbacks are released only after the native scan has returned, so the
				// delegates stay alive for every callback made during it.
				this.ClearDgHandle();
				//Move a profile
				if(bError == false && this.execBatchProfile != null)
				{
					this.DoRecoverScanSetting(hWnd);
					this.execBatchProfile.Save(hWnd, false);
				}
			}
		}

		/// <summary>
		/// Runs a batch scan.
		/// </summary>
		/// <param name="profile">The BatchProfile object.</param>
		/// <param name="temporaryFolder">The path where image files will be saved temporarily.</param>
		/// <param name="hWnd">Window handle.</param>
		/// <returns>Void</returns>
		public void BatchScan(BatchProfile profile, string temporaryFolder, IntPtr hWnd){

			// If the BatchProfile object hasn't been created, then, an exception is thrown.
			if(profile == null){
				// This overload does not load a profile, so the caller must pass one that is
				// already built.
				throw new ScandAllPROException(2003);
			}

			bool bError = false;					//Error decision

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			//Clear a delegate
			this.ClearDgHandle();

			//Setting of EditFileName		
			if (eDgEditFileNameHandle.IsAllocated)
			{
				eDgEditFileNameHandle.Free();
			}

			try 
			{
				//Makes the profiles for batch scan the incumbent profiles
				this.execBatchProfile = profile;

				//Set the callback functions
				this.SetCallBackFunc();

				// Setting of EditFileName
				ScanEditFileNameEventHandler cDgEditFileName = new ScanEditFileNameEventHandler(this.DoEditFileName);
				// The handle keeps the delegate alive while the profile may still call it during
				// the scan. It is freed in the finally block.
				eDgEditFileNameHandle = GCHandle.Alloc(cDgEditFileName);
				this.execBatchProfile.SetScanEditFileNameFunc(cDgEditFileName);

				//Scanning condition setting
				this.DoScanSetting(hWnd);

				//Do the batch scan
				this.execBatchProfile.BatchScan(hWnd, temporaryFolder, true);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				bError = true;
				this.DoRecoverScanSetting(hWnd);
				if(stPsCreateFile.GetBatchScanStatus() != 1)
				{
					this.execBatchProfile = null;
				}
				throw;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				bError = true;
				this.DoRecoverScanSetting(hWnd);
				this.execBatchProfile = null;
				throw new ScandAllPROException(1106, stPsUnknown);
			}
			finally
			{
				//Completion processing
				//Preservation of execution scan of a profile for virtual batch scan is the true.
				this.iExecBatchScanType = (int)Scan.BATCH_SCAN_TYPE.VIRTUAL_BATCH_SCAN;

				ScandAllApi.UnlockExecute();

				this.ClearDgHandle();
				// Release resources
				if (eDgEditFileNameHandle.IsAllocated)
				{
					this.eDgEditFileNameHandle.Free();
				}


				//Move a profile
				if(bError == false && this.execBatchProfile != null)
				{
					this.DoRecoverScanSetting(hWnd);
				}
			}
		}

		/// <summary>
		/// Cancels the type scan.
		/// </summary>
		/// <returns>Void</returns>
		public void CancelScan()
		{
			// Cancelling with no current profile does nothing, instead of throwing 2003 like the
			// other operations.
			if (this.execBatchProfile == null)
			{
				// Nothing to do instead of throwing ScandAllPROException 2003.
				return;
			}
			this.execBatchProfile.CancelScan();
		}

		/// <summary>
		/// SaveAllPagesのオーバーロード(サーバ専用メソッド)
		/// </summary>
		/// <param name="hWnd">Window handle.</param>
		/// <returns>Void</returns>
		public void SaveAllPages(IntPtr hWnd)
		{
			string[] indexFilePath = null;
			// This overload passes a null page index list and a null display number list, and asks
			// for both the first and the last stream.
			SaveAllPages(hWnd, null, null, false, false, true, ref indexFilePath, true, true);
		}

		/// <summary>
		/// Insert or add or replace an image by scanning.
		/// </summary>
		/// <param name="pageIndex">Position of a page to insert an image</param>
		/// <param name="hWnd">Window handle.</param>
		/// <param name="iMode">The addition, the insertion or displacement of a scan</param>
		/// <param name="pageInsertedIndex">Inserted index</param>
		/// <returns>Void</returns>
		private void DoScan(int pageIndex, IntPtr hWnd, int iMode, ref int pageInsertedIndex)
		{
			//Exception when execBatchProfile is null
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			bool bError = false;					//Error decision

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			//Clear a delegate
			this.ClearDgHandle();

			try 
			{
				//Set the callback functions
				this.SetCallBackFunc();

				//Scanning condition setting
				this.DoScanSetting(hWnd);

				switch(iMode){
					case 2:						//For the addition batch

						this.execBatchProfile.AddScan(hWnd);

						break;
					case 3:					//For the insertion batch

						this.execBatchProfile.InsertScan(pageIndex, hWnd);

						break;
					case 4:					//For the displacement batch

						this.execBatchProfile.ReplaceScan(pageIndex, hWnd);

						break;
					case 8:				//For the virtual batch insert

						this.execBatchProfile.DocumentAddScan(pageIndex, hWnd, ref pageInsertedIndex);

						break;
				}	
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				bError = true;
				this.DoRecoverScanSetting(hWnd);
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				bError = true;
				this.DoRecoverScanSetting(hWnd);
				// Exceptions that are not scanner exceptions are wrapped in a code that depends on
				// the operation: 1122 add, 1125 insert, 1128 replace, 1164 virtual batch insert.
				switch(iMode)
				{
					case 2:						//For the addition batch
						throw new ScandAllPROException(1122, stPsUnknown);
					case 3:					//For the insertion batch
						throw new ScandAllPROException(1125, stPsUnknown);
					case 4:					//For the displacement batch
						throw new ScandAllPROException(1128, stPsUnknown);
					case 8:				//For the virtual batch insert
						throw new ScandAllPROException(1164, stPsUnknown);
				}
			}
			finally
			{
				//Completion processing
				ScandAllApi.UnlockExecute();

				this.ClearDgHandle();
				//Move a profile
				if(bError == false && this.execBatchProfile != null)
				{
					this.DoRecoverScanSetting(hWnd);

					//In case execBatchProfile was created by document creation batch scan
					if(iExecBatchScanType == (int)Scan.BATCH_SCAN_TYPE.BATCH_SCAN)
					{
						//Profile preservation
						this.execBatchProfile.Save(hWnd, false);
					}

				}
			}
		}

		/// <summary>
		/// Adds an image by scanning.
		/// </summary>
		/// <param name="hWnd">Window handle.</param>
		/// <returns>Void</returns>
		/// <exception cref="ScandAllPROException">A ScandAllPROException that represents the error that occurred during the scan.</exception>
		public void AddScan(IntPtr hWnd)
		{
			try
			{
				//Dummy insertion position
				int iInsert = 0;
				DoScan(0, hWnd, 2, ref iInsert);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
		}

		/// <summary>
		/// Inserts an image by scanning.
		/// </summary>
		/// <param name="pageIndex">index of page to insert an image</param>
		/// <param name="hWnd">Window handle for TWAIN data source.</param>
		/// <returns>Void</returns>
		/// <exception cref="ScandAllPROException">A ScandAllPROException that represents the error that occurred during the scan.</exception>
		public void InsertScan(int pageIndex, IntPtr hWnd)
		{
			try
			{
				//Dummy insertion position
				int iInsert = 0;
				DoScan(pageIndex, hWnd, 3, ref iInsert);

			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
		}

		/// <summary>
		/// Replaces an image by scanning.
		/// </summary>
		/// <param name="pageIndex">Index of page to replace an image</param>
		/// <param name="hWnd">Window handle for TWAIN data source.</param>
		/// <returns>Void</returns>
		/// <exception cref="ScandAllPROException">A ScandAllPROException that represents the error that occurred during the scan.</exception>
		public void ReplaceScan(int pageIndex, IntPtr hWnd)
		{
			try
			{
				//Dummy insertion position
				int iInsert = 0;
				DoScan(pageIndex, hWnd, 4, ref iInsert);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
		}


		/// <summary>
		/// Deletes a page.
		/// </summary>
		/// <param name="pageIndex">The page index.</param>
		/// <param name="realDelete">Whether or not the page is deleted actually.</param>
		/// <returns>Void</returns>
		public void DeletePage(int pageIndex, bool realDelete)
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Clear a delegate
			this.ClearDgHandle();

			// Deleting a page takes no execution lock, but it does clear the scan callback handles
			// before and after the call.
			try
			{
				//Call DeletePage Member Function
				this.execBatchProfile.DeletePage(pageIndex, realDelete);

			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1120, stPsUnknown);
			}
			finally
			{
				this.ClearDgHandle();
			}
		}


		/// <summary>
		/// Gets the barcode.
		/// </summary>
		/// <param name="pageIndex">PageIndex to obtain for barcode.</param>
		/// <param name="regionTop">The position of the upper end of The barcode area to recognizing</param>
		/// <param name="regionBottom">The position of the lower end of The barcode area to recognizing</param>
		/// <param name="regionLeft">The position of the left end of The barcode area to recognizing</param>
		/// <param name="regionRight">The position of the right end of The barcode area to recognizing</param>
		/// <returns>(String) The barcode info.</returns>
		public String GetBarcodeString(int pageIndex, double regionTop, double regionBottom, double regionLeft, double regionRight)
		{		
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			//Get region unit
			int regionUnit = this.execBatchProfile.RegionUnit;

			// Without an explicit unit, the unit set on the current profile is used.
			return GetBarcodeString(pageIndex, regionTop, regionBottom, regionLeft, regionRight, regionUnit);
		}


		/// <summary>
		/// Gets the barcode.
		/// </summary>
		/// <param name="pageIndex">PageIndex to obtain for barcode.</param>
		/// <param name="regionTop">The position of the upper end of The barcode area to recognizing</param>
		/// <param name="regionBottom">The position of the lower end of The barcode area to recognizing</param>
		/// <param name="regionLeft">The position of the left end of The barcode area to recognizing</param>
		/// <param name="regionRight">The position of the right end of The barcode area to recognizing</param>
		/// <param name="regionUnit">The measurement code of the position of the barcode area specification</param>
		/// <returns>(String) The barcode info.</returns>
		public String GetBarcodeString(int pageIndex, double regionTop, double regionBottom, double regionLeft, double regionRight, int regionUnit)
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				return this.execBatchProfile.GetBarcodeString(pageIndex, regionTop, regionBottom, regionLeft, regionRight, regionUnit);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1135, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}

		/// <summary>
		/// Gets the zone OCR.
		/// </summary>
		/// <param name="pageIndex">PageIndex to obtain for zone OCR.</param>
		/// <param name="regionTop">The position of the upper end of The zone OCR area to recognizing</param>
		/// <param name="regionBottom">The position of the lower end of The zone OCR area to recognizing</param>
		/// <param name="regionLeft">The position of the left end of The zone OCR area to recognizing</param>
		/// <param name="regionRight">The position of the right end of The zone OCR area to recognizing</param>
		/// <param name="language"> The zone OCR primary language </param>
		/// <returns>(String) The barcode info.</returns>
		public String GetZoneOcrString(int pageIndex, double regionTop, double regionBottom, double regionLeft, double regionRight, int language)
		{		
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			//Get region unit
			int regionUnit = this.execBatchProfile.RegionUnit;

			// Without an explicit unit, the unit set on the current profile is used.
			return GetZoneOcrString(pageIndex, regionTop, regionBottom, regionLeft, regionRight, language, regionUnit);
		}


		/// <summary>
		/// Gets the zone OCR.
		/// </summary>
		/// <param name="pageIndex">PageIndex to obtain for zone OCR.</param>
		/// <param name="regionTop">The position of the upper end of The zone OCR area to recognizing</param>
		/// <param name="regionBottom">The position of the lower end of The zone OCR area to recognizing</param>
		/// <param name="regionLeft">The position of the left end of The zone OCR area to recognizing</param>
		/// <param name="regionRight">The position of the right end of The zone OCR area to recognizing</param>
		/// <param name="language"> The zone OCR primary language </param>
		/// <param name="regionUnit"> The measurement code of the position of the zone OCR area specification </param>
		/// <returns>(String) The zone OCR info.</returns>
		public String GetZoneOcrString(int pageIndex, double regionTop, double regionBottom, double regionLeft, double regionRight, int language, int regionUnit)
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				return this.execBatchProfile.GetZoneOcrString(pageIndex, regionTop, regionBottom, regionLeft, regionRight, language, regionUnit);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1136, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}

		/// <summary>
		/// Gets Page Information.
		/// </summary>
		/// <param name="pageIndex">The page index.</param>
		/// <returns>PageInfo The Page information.</returns>
		public PageInfo GetPageInfo(int pageIndex)
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			try 
			{
				//Return Value
				return this.execBatchProfile.GetPageInfo(pageIndex);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(2069, stPsUnknown);
			}
		}


		/// <summary>
		/// Sets a mark on specific page image.
		/// </summary>
		/// <param name="pageIndex">The page index.</param>
		/// <returns>Void</returns>
		public void Mark(int pageIndex)
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				// call Mark
				this.execBatchProfile.Mark(pageIndex, -1);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1131, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}


		/// <summary>
		/// Sets a mark on specific page image.
		/// </summary>
		/// <param name="pageIndex">The page index.</param>
		/// <param name="markState">Marking condition that deletes the marking state or sets up it. </param>
		/// <returns>Void</returns>
		public void Mark(int pageIndex, int markState)
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				//call Mark
				this.execBatchProfile.Mark(pageIndex, markState);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1131, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}

		/// <summary>
		/// Removes a mark from specific page image.
		/// </summary>
		/// <param name="pageIndex">The page index.</param>
		/// <returns>Void</returns>
		public void Unmark(int pageIndex)
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				// call Unmark
				this.execBatchProfile.Unmark(pageIndex);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1132, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}

		/// <summary>
		/// Removes marks from all page images.
		/// </summary>
		/// <returns>Void</returns>
		public void UnmarkAll()
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				// call UnmarkAll
				this.execBatchProfile.UnmarkAll();
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1132, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}


		/// <summary>
		/// Rotate a image of the specified page. (Not corresponding to duplex.)
		/// </summary>
		/// <param name="pageIndex">Index of the page whose rotate</param>
		/// <param name="degrees">direction of rotation</param>
		/// <returns>Void</returns>
		public void RotateImage(int pageIndex, int degrees)
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			//The exception is occurred in case of a value outside the specification.
			if(!Enum.IsDefined(typeof(ROTATE_DEGREES), degrees))
			{
				throw new ScandAllPROException(2080);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				// call RotateImage function for class PsfcProfile.
				this.execBatchProfile.RotateImage(pageIndex, degrees);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1133, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}

		/// <summary>
		/// Set some scanning settings for scanning to be executed here after.
		/// </summary>
		/// <param name="type">
		/// The type of the setting item.
		/// </param>
		/// <param name="value">
		/// The text value of the setting item.
		/// </param>
		public void SetScanSettingText(int type, String value) 
		{
			// Only ENDORSER_STRING is a text setting. Any other type, including the numeric
			// endorser types, is refused with 2086 before anything is stored.
			if ((int)SCAN_SETTING_TYPE.ENDORSER_STRING == type) 
			{
				// Check text
				if (value == null)
				{
					throw new ScandAllPROException(2084);
				}

				// The pattern accepts only ASCII letters, digits, space and a fixed set of
				// punctuation, and needs at least one character, so null is rejected above and an
				// empty string is rejected here, both with 2084.
				string pat = "^[0-9a-zA-Z !\"#\\$%&'\\(\\)\\*\\+,-./:;<=>\\?@\\[\\\\\\]\\^_`\\{\\|\\}]+$";
				System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pat);
				if (!regex.IsMatch(value))
				{
					throw new ScandAllPROException(2084);
				}

				int countCount = 0;
				int index = 0;

				// Only the first '#' matters. Everything after it must be '%' up to the end of the
				// string, so "A#%B" is rejected. A '#' with no '%' after it leaves countCount at
				// 0.
				if((index = value.IndexOf('#')) != -1)
				{
					++index;
					for(; index < value.Length && value.Substring(index, 1).Equals("%"); ++index)
					{
						++countCount;
					}
					if(index < value.Length)
					{
						throw new ScandAllPROException(2084);
					}

					// A run of 1 or 2 '%' is raised to 3 and a run longer than 8 is cut to 8. A
					// count of 0 stays 0, so the stored width is always 0 or 3 to 8.
					if(countCount > 0 && countCount < 3)
					{
						countCount = 3;
					}
					else if(countCount > 8)
					{
						countCount = 8;
					}

					// Every '%' goes, so the stored text keeps the '#' but not the run that
					// followed it.
					value = value.Replace("%", "");

					// The length check counts the '#' as countCount characters. For "No.#%%%%":
					// count 4, text "No.#" is 4 long, and 4 + 4 - 1 = 7, which is within the limit
					// of 40.
					if(value.Length + countCount - 1 > 40)
					{
						throw new ScandAllPROException(2084);
					}
				}
				else
				{
					// With no '#', any '%' is simply dropped and the remaining text alone must fit
					// in 40 characters.
					value = value.Replace("%", "");
					if(value.Length > 40)
					{
						throw new ScandAllPROException(2084);
					}
				}

				// The stored form is the text, then '%', then the count. "No.#%%%%" becomes
				// "No.#%4", "AB#%" becomes "AB#%3", and "ABC" becomes "ABC%0".
				value = value + "%" + countCount.ToString();
			}
			else 
			{
				// Unknown type
				throw new ScandAllPROException(2086);
			}

			// Setting a type again replaces the earlier value, because Hashtable.Add would throw
			// on a duplicate key.
			if (this.arrayScanSettingTextMap.Contains(type)) 
			{
				this.arrayScanSettingTextMap.Remove(type);
			}
			this.arrayScanSettingTextMap.Add(type, value);
		}

		/// <summary>
		/// Set some scanning settings for scanning to be executed here after.
		/// </summary>
		/// <param name="type">
		/// The type of the setting item.
		/// </param>
		/// <param name="value">
		/// The long value of the setting item.
		/// </param>
		public void SetScanSettingLong(int type, Int64 value) 
		{
			// Check value
			CheckParamForScanSetting(type, value);

			if (this.arrayScanSettingLongMap.Contains(type)) 
			{
				this.arrayScanSettingLongMap.Remove(type);
			}
			this.arrayScanSettingLongMap.Add(type, value);
		}

		/// <summary>
		/// Set some scanning settings for scanning to be executed here after.
		/// </summary>
		/// <param name="type">
		/// The type of the setting item.
		/// </param>
		/// <param name="value">
		/// The double value of the setting item.
		/// </param>
		private void SetScanSettingDouble(int type, Double value) 
		{
			// Check value
			CheckParamForScanSetting(type, value);

			if (this.arrayScanSettingDoubleMap.Contains(type)) 
			{
				this.arrayScanSettingDoubleMap.Remove(type);
			}
			this.arrayScanSettingDoubleMap.Add(type, value);
		}

		/// <summary>
		/// Clears some scanning settings for scanning to be executed here after.
		/// </summary>
		public void ClearScanSettings()
		{
			this.arrayScanSettingTextMap.Clear();
			this.arrayScanSettingLongMap.Clear();
			this.arrayScanSettingDoubleMap.Clear();
			// Only the local maps and the flag are reset here. Settings already pushed to the
			// scanner are not cleared by this call.
			this.bScanSetting = false;
		}

		/// <summary>
		/// Clear some scanning settings for scanning to be executed here after.
		/// </summary>
		/// <param name="type">
		/// The type of the setting item.
		/// </param>
		private void ClearScanSettings(int type) 
		{
			// A type of -1 or higher is accepted. A type that is in no map is ignored without
			// error.
			if (type < -1) 
			{
				// Unknown type
				throw new ScandAllPROException(2086);
			}

			// A type is removed only from the first map that holds it, checked in the order text,
			// long, double.
			if (this.arrayScanSettingTextMap.Contains(type)) 
			{
				this.arrayScanSettingTextMap.Remove(type);
			}
			else if (this.arrayScanSettingLongMap.Contains(type)) 
			{
				this.arrayScanSettingLongMap.Remove(type);
			}
			else if (this.arrayScanSettingDoubleMap.Contains(type)) 
			{
				this.arrayScanSettingDoubleMap.Remove(type);
			}
			// bScanSetting drops to false only when all three maps are empty.
			if (this.arrayScanSettingTextMap.Count <= 0
				&& this.arrayScanSettingLongMap.Count <= 0
				&& this.arrayScanSettingDoubleMap.Count <= 0) 
			{
				this.bScanSetting = false;
			}
		}

		/// <summary>
		/// Set some scanning settings for scanning to be executed here after.
		/// </summary>
		/// <param name="hWnd">
		/// Window handle.
		/// </param>
		private void DoScanSetting(IntPtr hWnd)
		{
			// Stored settings reach the scanner only when DriverType is 1 and the scanner name
			// contains "VRS". Otherwise nothing is sent, bScanSetting keeps its old value, and the
			// maps stay filled for a later scan.
			if(1 == this.execBatchProfile.DriverType){
				if(this.execBatchProfile.ScannerName.IndexOf("VRS") != -1){

					System.Collections.IDictionaryEnumerator txtEnumerator = 
						this.arrayScanSettingTextMap.GetEnumerator();
					while (txtEnumerator.MoveNext()) 
					{
						this.execBatchProfile.SetScanSettingText(hWnd, (Int32)txtEnumerator.Key, (String)txtEnumerator.Value);
					}

					System.Collections.IDictionaryEnumerator lngEnumerator = 
						this.arrayScanSettingLongMap.GetEnumerator();
					while (lngEnumerator.MoveNext()) 
					{
						this.execBatchProfile.SetScanSettingLong(hWnd, (Int32)lngEnumerator.Key, (Int64)lngEnumerator.Value);
					}

					System.Collections.IDictionaryEnumerator dblEnumerator = 
						this.arrayScanSettingDoubleMap.GetEnumerator();
					while (dblEnumerator.MoveNext()) 
					{
						this.execBatchProfile.SetScanSettingDouble(hWnd, (Int32)dblEnumerator.Key, (Double)dblEnumerator.Value);
					}

					// bScanSetting records that settings were pushed to the scanner, so
					// DoRecoverScanSetting knows the scanner side needs clearing.
					if (this.arrayScanSettingTextMap.Count > 0
						|| this.arrayScanSettingLongMap.Count > 0
						|| this.arrayScanSettingDoubleMap.Count > 0) 
					{
						this.bScanSetting = true;
					}
					else 
					{
						this.bScanSetting = false;
					}
				}
			}
		}

		/// <summary>
		/// Recover some scanning settings after scanning has executed.
		/// </summary>
		/// <param name="hWnd">
		/// Window handle.
		/// </param>
		private void DoRecoverScanSetting(IntPtr hWnd)
		{
			try {
				// The scanner-side settings are cleared at most once per push. The flag is reset
				// here, so the second call from a finally block after a catch does nothing.
				if (this.bScanSetting)
				{
					// Only the scanner side is cleared. The local maps are kept, so the same
					// settings are applied again on the next scan.
					this.execBatchProfile.ClearScanSettings(hWnd);
					this.bScanSetting = false;
				}
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1138, stPsUnknown);
			}
		}

		/// <summary>
		/// Check Param. for scanning to be executed here after.
		/// </summary>
		/// <param name="type">
		/// The type of the setting item.
		/// </param>
		/// <param name="value">
		/// The long value of the setting item.
		/// </param>
		private void CheckParamForScanSetting(int type, Int64 value) 
		{
			switch(type)
			{
				case (int)SCAN_SETTING_TYPE.ENDORSER_COUNTER:
				{
					// value = 0 - 99999999
					if (value < 0 || value > 99999999)
					{
						throw new ScandAllPROException(2085);
					}
					break;
				}
				case (int)SCAN_SETTING_TYPE.ENDORSER_ORIENTATION:
				{
					// value = 0 - 1
					if (!Enum.IsDefined(typeof(SCAN_SETTING_ENDORSER_ORIENTATION), (int)value)) 
					{
						throw new ScandAllPROException(2085);
					}
					break;
				}
				// Types with no rule here, including ENDORSER_STRING, are refused with 2086 when
				// set as numbers.
				default:
				{
					// Unknown type
					throw new ScandAllPROException(2086);
				}
			}
		}

		/// <summary>
		/// Check Param. for scanning to be executed here after.
		/// </summary>
		/// <param name="type">
		/// The type of the setting item.
		/// </param>
		/// <param name="value">
		/// The double value of the setting item.
		/// </param>
		private void CheckParamForScanSetting(int type, Double value) 
		{
			// Unknown type
			throw new ScandAllPROException(2086);
		}

		/// <summary>
		/// Copy select page into the list array.
		/// </summary>
		/// <param name="pageIndexList"> The list of page index(it can set it to arbitrary number) </param>
		/// <returns>Void</returns>
		public void CopyPage(int[] pageIndexList)
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				// call CopyPage
				this.execBatchProfile.CopyPage(pageIndexList);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1141, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}

		/// <summary>
		/// Inserts a separator
		/// </summary>	
		/// <param name="pageIndex">The page index</param>
		/// <param name="bPreSeprater">A flag to decide to insert a separator before this function
		/// True: insert a separator
		/// False: insert a page
		/// </param>
		/// <returns>Boolean</returns>
		public bool PastePage(int pageIndex, bool bPreSeprater)
		{
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				//Function of PastePage of the class PsfcProfile is called.
				return this.execBatchProfile.PastePage(pageIndex, bPreSeprater);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1142, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}

		/// <summary>
		/// Copy select page into the list array and delete it.
		/// </summary>	
		/// <param name="pageIndexList">The list of page index(it can set it to arbitrary num.)</param>
		/// <returns>Void</returns>
		public void CutPage(int[] pageIndexList)
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				//Function of CutPage of the class PsfcProfile is called.
				this.execBatchProfile.CutPage(pageIndexList);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1143, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}


		/// <summary>
		/// Insert image file into a profile
		/// </summary>
		/// <param name="pageIndex">The front page of the page insertion position index</param>
		/// <param name="imageFullPath">An image file full path which we want to insert it</param>
		/// <returns>Void</returns>
		public void InsertFile(int pageIndex, string[] imageFullPath)
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				this.execBatchProfile.InsertFile(pageIndex, imageFullPath);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1147, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}


		/// <summary>
		/// Check Image File In parameter profile
		/// </summary>
		/// <param name="imageFullPath">An image file passage in full path</param>
		/// <param name="processType">Post-processing variation of a precondition test failure of a file</param>
		/// <returns>Void</returns>
		public void CheckFile(string[] imageFullPath, BatchProfile.FILE_PROCESS_TYPE processType)
		{		
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				this.execBatchProfile.CheckFile(imageFullPath, processType);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw this.execBatchProfile.GetCheckFileException(processType, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}

		/// <summary>
		/// Add image file into a profile
		/// </summary>
		/// <param name="imageFullPath">An image file full path which we want to insert it</param>
		/// <returns>Void</returns>
		public void AddFile(string[] imageFullPath)
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				this.execBatchProfile.AddFile(imageFullPath);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1146, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}


		/// <summary>
		/// Virtual batch insert image file into a profile
		/// </summary>
		/// <param name="pageIndex">The front page of the page insertion position index</param>
		/// <param name="imageFullPath">An image file full path which we want to insert it</param>
		/// <param name="iInsertindex">%p of page of image insertion</param>
		/// <returns>Void</returns>
		public void DocumentAddFile(int pageIndex, string[] imageFullPath, ref int iInsertindex)
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				this.execBatchProfile.DocumentAddFile(pageIndex, imageFullPath, ref iInsertindex);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1149, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}

		/// <summary>
		/// 静止画ファイルの差し替え
		/// </summary>
		/// <param name="pageIndex">
		/// 開始ページ位置のIndex
		/// </param>
		/// <param name="imageFullPath">
		/// 挿入したい画像ファイルのフルパス
		/// </param>
		public void ReplaceFile(int pageIndex, string[] imageFullPath) 
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				this.execBatchProfile.ReplaceFile(pageIndex, imageFullPath);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1148, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}


		/// <summary>
		/// Saves all pages.
		/// </summary>
		/// <param name="PageIndexList">The page index list.</param>
		/// <param name="DisplayPageNoList">The display page number list.</param>
		/// <param name="indexFileFtpUpload">indexファイルのFTP転送行うかどうかを指定します。</param>
		/// <param name="getSavedFileList">戻り値に保存に成功したファイル名の配列を返却するかを指定します。</param>
		/// <param name="ftpOverWriteClear">FTP先にファイルがあった際にPP-AddinがFTP先に対し、DELEコマンドを発行するかを指定します。</param>
		/// <param name="indexFilePath">indexファイルを保存するパス</param>
		/// <param name="isFirstStream">is first stream</param>
		/// <param name="isLastStream">is last stream</param>

		/// <returns>The saved filenames.</returns>
		public string[] SaveAllPages(int[] PageIndexList, int[] DisplayPageNoList, bool indexFileFtpUpload, bool getSavedFileList, bool ftpOverWriteClear, ref string[] indexFilePath, bool isFirstStream, bool isLastStream)
		{
			// The public overload passes no window handle.
			return SaveAllPages(IntPtr.Zero, PageIndexList, DisplayPageNoList, indexFileFtpUpload, getSavedFileList, ftpOverWriteClear, ref indexFilePath, isFirstStream, isLastStream);
		}

		/// <summary>
		/// Saves all pages.
		/// </summary>
		/// <param name="hWnd">Window handle.</param>
		/// <param name="PageIndexList">The page index list.</param>
		/// <param name="DisplayPageNoList">The display page number list.</param>
		/// <param name="indexFileFtpUpload">indexファイルのFTP転送行うかどうかを指定します。</param>
		/// <param name="getSavedFileList">戻り値に保存に成功したファイル名の配列を返却するかを指定します。</param>
		/// <param name="ftpOverWriteClear">FTP先にファイルがあった際にPP-AddinがFTP先に対し、DELEコマンドを発行するかを指定します。</param>
		/// <param name="indexFilePath">indexファイルを保存するパス</param>
		/// <param name="isFirstStream">is first stream</param>
		/// <param name="isLastStream">is last stream</param>

		/// <returns>The saved filenames.</returns>
		private string[] SaveAllPages(IntPtr hWnd, int[] PageIndexList, int[] DisplayPageNoList, bool indexFileFtpUpload, bool getSavedFileList, bool ftpOverWriteClear, ref string[] indexFilePath, bool isFirstStream, bool isLastStream)
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			// Save callbacks left from an earlier save are freed before new ones are allocated.
			this.ClearDgSaveHandle();

			try 
			{
				this.SetCallBackFuncSave();
				return this.execBatchProfile.SaveAllPages(hWnd, PageIndexList, DisplayPageNoList, indexFileFtpUpload, getSavedFileList, ftpOverWriteClear, ref indexFilePath, isFirstStream, isLastStream);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1121, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();

				// The save callbacks are released only after SaveAllPages has returned, so the
				// native side can call them during the save.
				this.ClearDgSaveHandle();
			}
		}



		/// <summary>
		/// Insert or add or replace an image by scanning for virtual batch
		/// </summary>
		/// <param name="pageIndex">index of page to insert an image</param>
		/// <param name="hWnd">Window handle for TWAIN data source.</param>
		/// <param name="pageInsertedIndex">Inserted index</param>
		/// <returns>Void</returns>
		/// <exception cref="ScandAllPROException">A ScandAllPROException that represents the error that occurred during the scan.</exception>
		public void DocumentAddScan(int pageIndex, IntPtr hWnd, ref int pageInsertedIndex)
		{
			try
			{
				// Mode 8 is the only one whose inserted index is passed back to the caller.
				DoScan(pageIndex, hWnd, 8, ref pageInsertedIndex);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
		}


		/// <summary>
		/// Backs up current profile in memory.
		/// </summary>
		/// <returns>(String) The backup ID - system generated unique ID.</returns>
		public string Backup()
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				//Generates this object's serialized information and returns backupID.
				return this.execBatchProfile.Backup();
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1144, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}


		/// <summary>
		/// Restores current profile in memory backup
		/// </summary>
		/// <param name="backupDataPath">The full path of a backup data file.</param>
		/// <param name="backupDataID">The backup data id</param>
		/// <param name="batchProfile">The BatchProfile object.</param>
		/// <param name="bRestoreSort">
		/// If a value of this parameter is true,
		/// triggers restoration of a profile using the backup data created by SORT. 
		/// If a value of this parameter is false, 
		/// triggers restoration of a profile without using the backup data created by SORT. 
		/// If the user do cancel or retry in the software about reproducing the backup data,
		/// then it is false.
		/// </param>
		/// <returns>Void</returns>
		public void Restore(string backupDataPath, string backupDataID, BatchProfile batchProfile, Boolean bRestoreSort)
		{		
			//Once at the time of document creation. When NULL, the exception is caused.
			if(batchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				// The given profile becomes the current one before the restore runs, and it stays
				// current even if the restore fails.
				this.execBatchProfile = batchProfile;
				//Restore as the profile object which it received.
				this.execBatchProfile.Restore(backupDataPath, backupDataID, bRestoreSort);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1145, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}


		/// <summary>
		/// Release a page on a profile object.
		/// </summary>
		/// <returns>Void</returns>
		public void ReleasePage()
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();

			//Page release

			try 
			{
				// Releasing a page takes no execution lock.
				this.execBatchProfile.ReleasePage();
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1169, stPsUnknown);
			}
		}

		/// <summary>
		/// Gets the scan stream count.
		/// </summary>
		/// <param name="hWnd">Window handle.</param>
		/// <param name="pageSide">"Front" or "Back".</param>
		/// <returns>Int32 The scan data stream count.</returns>
		public Int32 GetScanStreamCount(IntPtr hWnd, String pageSide) 
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();

			//Get the scan data stream count

			try {
				// Reading the stream count takes no execution lock.
				return this.execBatchProfile.GetScanStreamCount(hWnd, pageSide);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1140, stPsUnknown);
			}
		}

		/// <summary>
		/// Updates to a new value the string stored in barcode recognition result buffer for the specified image.
		/// </summary>
		/// <param name="pageIndex">The page index which we want to update it.</param>
		/// <param name="barcodeString">The barcode string from line by line as "NNN,BBBB,VVVVV"          NNN = barcode number BBBB = barcode type VVVVV = barcode value</param>
		/// <returns>Void</returns>
		public void UpdateBarcodeString(int pageIndex, string barcodeString)
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				this.execBatchProfile.UpdateBarcodeString(pageIndex, barcodeString);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1167, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}


		/// <summary>
		/// Updates to a new value the string stored in ZONE OCR recognition result buffer for the specified image.
		/// </summary>
		/// <param name="pageIndex">The page index which we want to update it.</param>
		/// <param name="zoneOcrString">The zone ocr string</param>
		/// <returns>Void</returns>
		public void UpdateZoneOcrString(int pageIndex, string zoneOcrString)
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				this.execBatchProfile.UpdateZoneOcrString(pageIndex, zoneOcrString);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1168, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}


		/// <summary>
		/// Gets separator information for rejection sheet.
		/// ?Separator index =0 based
		/// </summary>
		/// <param name="separatorIndex">The separator index in array list.</param>
		/// <returns>String Separator String</returns>
		public string	GetSeparatorString(int separatorIndex)
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			try 
			{
				//Return Value
				return this.execBatchProfile.GetSeparatorString(separatorIndex);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1171, stPsUnknown);
			}
		}


		/// <summary>
		/// Creates a dynamic separator sheet at end of array list
		/// </summary>
		/// <param name="separatorString">The separator bit string, which is character type info that represents the separator properties it can set it for each group will satisfy the following composition.                                                     =Control status storage(number of digits 3)+Reading value(number of digits 5)+configuration of the lot(number of digits 1)                                =Indivisual 9 Digits Code information</param>
		/// <returns>Void</returns>
		public void AddSeparator(string separatorString)
		{		
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}
			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try
			{
				this.execBatchProfile.AddSeparator(separatorString);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}

		/// <summary>
		/// Creates a dynamic separator sheet at the specified index of array and it can specify setting(group or page)
		/// </summary>
		/// <param name="index">The pointed position which inserts the array list</param>
		/// <param name="separatorString">The separator bit string, which is character type info that represents the separator properties it can set it for each group will satisfy the following composition.                           =Control status storage(number of digits 3)+Reading value(number of digits 5)+configuration of the lot(number of digits 1)                                =Indivisual 9 digits code information</param>
		/// <param name="insertMode">Insert group in this value</param>
		/// <returns>Void</returns>
		public void InsertSeparator(int index, string separatorString, SEP_INSERT_MODE insertMode)
		{		
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			// The insert mode is passed on as its number: 0 inserts by group and 1 inserts by
			// page.
			try
			{
				this.execBatchProfile.InsertSeparator(index, separatorString, ((int)insertMode));
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}

		/// <summary>
		/// Deletes a dynamic separator with its index
		/// </summary>
		/// <param name="sepIndex">Index of separator to be deleted. Separator index =0 based</param>
		/// <returns>Void</returns>
		public void DeleteSeparator(int sepIndex)
		{		
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}
			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			//call DeleteSeparator
			try
			{
				this.execBatchProfile.DeleteSeparator(sepIndex);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}


		/// <summary>
		/// Update the separator
		/// </summary>
		/// <param name="sepIndex">Index of separator to be updated. Separator index =0 based</param>
		/// <param name="separatorString">The separator bit string, which is character type info that represents the separator properties it can set it for each group will satisfy the following composition. =Control status storage(number of digits 3)+Reading value(number of digits 5)+configuration of the lot(number of digits 1)=Indivisual 9 digits code information</param>
		/// <returns>Void</returns>
		public void UpdateSeparator(int sepIndex, string separatorString)
		{		
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}
			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			//call UpdateSeparator
			try
			{
				this.execBatchProfile.UpdateSeparator(sepIndex, separatorString);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}


		/// <summary>
		/// Gets Group count
		/// </summary>
		/// <returns>Int32 The group size (Separate group)</returns>
		public int	GetGroupCount()
		{
			try{
				// A missing profile or any failure gives 0 instead of an exception, because the
				// null reference is caught here too.
				return this.execBatchProfile.GetGroupCount();
			}
			catch(System.Exception)
			{
				//Error processing
				return 0;
			}	
		}


		/// <summary>
		/// Sets start address
		/// </summary>
		/// <param name="pageStartBlack">The setting area the : monochrome reading value start address is a value where the numeric value is greater than or equal to 0.when below the domain, it becomes 0.</param>
		/// <param name="pageStartGray">The setting area the : gray tinge reading value start addresses is a value where the numeric value is greater than or equal to 0.when below the domain, it becomes 0.</param>
		/// <param name="pageStartColor">The setting area the : color reading value start address is a value where the numeric value is greater than or equal to 0.when below the domain, it becomes 0.</param>
		/// <param name="pageStartBlackDigit">Start: digit number 1~10 setting of black data of a setting area</param>
		/// <param name="pageStartGrayDigit">Start: digit number 1~10 setting of gray data of a setting area</param>
		/// <param name="pageStartColorDigit">Start: digit number 1~10 setting of color data of a setting area</param>
		/// <returns>Void</returns>
		public void	SetImprinterPageStart(int pageStartBlack, int pageStartGray, int pageStartColor, int pageStartBlackDigit, int pageStartGrayDigit, int pageStartColorDigit)
		{
			// This uses the current profile. When there is none, the overload below throws 2003.
			this.SetImprinterPageStart(pageStartBlack, pageStartGray, pageStartColor, pageStartBlackDigit, pageStartGrayDigit, pageStartColorDigit, this.execBatchProfile);
		}

		/// <summary>
		/// Sets start page for each type of endorser.
		/// </summary>
		/// <param name="pageStartBlack">The setting area the : monochrome reading value start address is a value where the numeric value is greater than or equal to 0.when below the domain, it becomes 0.</param>
		/// <param name="pageStartGray">The setting area the : gray tinge reading value start addresses is a value where the numeric value is greater than or equal to 0.when below the domain, it becomes 0.</param>
		/// <param name="pageStartColor">The setting area the : color reading value start address is a value where the numeric value is greater than or equal to 0.when below the domain, it becomes 0.</param>
		/// <param name="pageStartBlackDigit">Start: digit number 1~10 setting of black data of a setting area</param>
		/// <param name="pageStartGrayDigit">Start: digit number 1~10 setting of gray data of a setting area</param>
		/// <param name="pageStartColorDigit">Start: digit number 1~10 setting of color data of a setting area</param>
		/// <param name="profile">profile</param>
		/// <returns>Void</returns>
		public void	SetImprinterPageStart(int pageStartBlack, int pageStartGray, int pageStartColor, int pageStartBlackDigit, int pageStartGrayDigit, int pageStartColorDigit, BatchProfile profile)
		{
			if(profile == null)
			{
				throw new ScandAllPROException(2003);
			}

			// If any start value is negative, all three are reset to 0. For example, (5, -1, 7)
			// becomes (0, 0, 0).
			if(pageStartBlack < 0 || pageStartGray < 0 || pageStartColor < 0)
			{
				pageStartBlack = 0;
				pageStartGray = 0;
				pageStartColor = 0;
			}
			// If any digit count is outside 0 to 10, all three are reset to 0, not just the one
			// that is out of range.
			if(pageStartBlackDigit < 0 || pageStartBlackDigit > 10 ||
				pageStartGrayDigit < 0 || pageStartGrayDigit > 10 ||
				pageStartColorDigit < 0 || pageStartColorDigit > 10)
			{
				pageStartBlackDigit = 0;
				pageStartGrayDigit = 0;
				pageStartColorDigit = 0;
			}

			//Scan processing exclusion start
			ScandAllApi.CheckInit();
			ScandAllApi.LockExecute();

			try 
			{
				//call SetImprinterPageStart function
				profile.SetImprinterPageStart(pageStartBlack, pageStartGray, pageStartColor, pageStartBlackDigit, pageStartGrayDigit, pageStartColorDigit);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1172, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}


		/// <summary>
		/// Move group of images(Jis-Separator to Jis-Separator)
		/// </summary>
		/// <param name="pageIndex">Index of inserting position page</param>
		/// <param name="pageMoveIndexList">The list array changes it to the moving origin image page index</param>
		/// <param name="insertMode">Insert group in this value</param>
		/// <returns>Void</returns>
		public void MoveImage(int pageIndex, int[] pageMoveIndexList, SEP_INSERT_MODE insertMode)
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				//Call MoveImage Member Function
				this.execBatchProfile.MoveImage(pageIndex, pageMoveIndexList, ((int)insertMode));
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1186, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}

		/// <summary>
		/// Gets whether redo executing is possible
		/// </summary>
		/// <returns>Boolean If its return value is True, redo enabled and otherwise not.</returns>
		public Boolean IsEnableRedo()
		{
			//Once at the time of document creation. When NULL, false is returned.
			if(this.execBatchProfile == null)
			{
				// With no profile, redo is reported as unavailable rather than throwing.
				return false;
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				//Function of IsEnableRedo of the class PsfcProfile is called.
				return this.execBatchProfile.IsEnableRedo();
			}
			catch(System.Exception)
			{
				//Error processing
				return false;
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}

		/// <summary>
		/// Gets whether undo executing is possible
		/// </summary>
		/// <returns>Boolean If its return value is True, undo enabled and otherwise not.</returns>
		public Boolean IsEnableUndo()
		{
			//Once at the time of document creation. When NULL, false is returned.
			if(this.execBatchProfile == null)
			{
				// With no profile, undo is reported as unavailable rather than throwing.
				return false;
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				//Function of IsEnableUndo of the class PsfcProfile is called.
				return this.execBatchProfile.IsEnableUndo();
			}
			catch(System.Exception)
			{
				//Error processing
				return false;
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}

		/// <summary>
		/// Undo's editing prior to this.
		/// </summary>
		/// <returns>Void</returns>
		public void OnEditUndo()
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				//call OnEditUndo function (class PsfcProfile)
				this.execBatchProfile.OnEditUndo();
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1190, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}

		/// <summary>
		/// Redo an edit that has been undo.
		/// </summary>
		/// <returns>Void</returns>
		public void OnEditRedo()
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				//call OnEditRedo function (class PsfcProfile)
				this.execBatchProfile.OnEditRedo();
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1189, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}


		/// <summary>
		/// Determine end of edit.
		/// </summary>
		/// <returns>Void</returns>
		public void DoneEdit()
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				this.execBatchProfile.DoneEdit();
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1191, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}

		/// <summary>
		/// Get PageCount
		/// </summary>
		/// <returns>Int32 The Pagecount.</returns>
		public int	GetPageCount()
		{
			try{
				// A missing profile or any failure gives 0 instead of an exception, because the
				// null reference is caught here too.
				return this.execBatchProfile.GetPageCount();
			}
			catch(System.Exception)
			{
				//Error processing
				return 0;
			}	
		}

		/// <summary>
		/// Create the scan UI
		/// </summary>
		/// <param name="hWnd">Window handle.</param>
		/// <returns>Void</returns>
		public void CreateScanWindow(IntPtr hWnd)
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			ScandAllApi.CheckInit();
			//Scan processing exclusion start
			ScandAllApi.LockExecute();

			try 
			{
				this.execBatchProfile.CreateScanWindow(hWnd);
			}
			catch(ScandAllPROException stPsCreateFile)
			{
				//Error processing
				throw stPsCreateFile;
			}
			catch(System.Exception stPsUnknown)
			{
				//Error processing
				throw new ScandAllPROException(1187, stPsUnknown);
			}
			finally
			{
				//Scan processing exclusion end
				ScandAllApi.UnlockExecute();
			}
		}



		/// <summary>
		/// Delete the backup files.
		/// </summary>
		/// <returns>Void</returns>
		public void DeleteBackUpFiles()
		{
			//Once at the time of document creation. When NULL, the exception is caused.
			if(this.execBatchProfile == null)
			{
				throw new ScandAllPROException(2003);
			}

			try 
			{
				// Failures while deleting backups are ignored, and only a missing profile raises
				// an error.
				this.execBatchProfile.DeleteBackUpFiles();
			}
			catch(System.Exception)
			{
			}
		}
		#endregion

		#region
		/// <summary>
		/// Sets the callback functions for scanning.
		/// </summary>
		/// <returns>Void</returns>
		private void SetCallBackFunc()
		{
			ScanFuncType cDgBeforeScan = new ScanFuncType(this.DoBeforeScan);
			ScanFuncType cDgAfterScan = new ScanFuncType(this.DoAfterScan);
			PageScanFuncType cDgAfterPageScan = new PageScanFuncType(this.DoAfterPageScan);
			ScanDuplexFuncType cDgScanDuplex = new ScanDuplexFuncType(this.DoScanDuplex);
			FeedEmptyFuncType cDgFeedEmpty = new FeedEmptyFuncType(this.DoFeedEmpty);
			StopWithJamFuncType cDgStopWithJam = new StopWithJamFuncType(this.DoStopWithJam);

			//Keep the delegates alive while the native side holds them
			this.bDgGcHandle = GCHandle.Alloc(cDgBeforeScan);
			this.aDgGcHandle = GCHandle.Alloc(cDgAfterScan);
			this.pDgGcHandle = GCHandle.Alloc(cDgAfterPageScan);
			this.sDgGcHandle = GCHandle.Alloc(cDgScanDuplex);
			this.fDgGcHandle = GCHandle.Alloc(cDgFeedEmpty);
			this.jDgGcHandle = GCHandle.Alloc(cDgStopWithJam);

			// The native side holds these six delegates until the next SetFunction call. Their
			// handles are freed in ClearDgHandle.
			SetFunction(cDgBeforeScan, cDgAfterScan, cDgAfterPageScan, cDgScanDuplex, cDgFeedEmpty, cDgStopWithJam);
		}

		/// <summary>
		/// Sets the callback functions for saving.
		/// </summary>
		/// <returns>Void</returns>
		private void SetCallBackFuncSave()
		{
			OverWriteFuncType cDgOverWrite = new OverWriteFuncType(this.DoOverWrite);
			this.oDgGcHandle = GCHandle.Alloc(cDgOverWrite);

			FindFixFileName cDgFixFileName = new FindFixFileName(this.DoFixFileName);
			this.oDgFixFileHandle = GCHandle.Alloc(cDgFixFileName);

			// The native side holds these two delegates until the next SetFunctionSave call. Their
			// handles are freed in ClearDgSaveHandle.
			SetFunctionSave(cDgOverWrite, cDgFixFileName);
		}

		/// <summary>
		/// Releases the handles of the scan callback functions.
		/// </summary>
		/// <returns>Void</returns>
		private void ClearDgHandle()
		{
			if (this.bDgGcHandle.IsAllocated)
			{
				this.bDgGcHandle.Free();
			}
			if (this.aDgGcHandle.IsAllocated)
			{
				this.aDgGcHandle.Free();
			}
			if (this.pDgGcHandle.IsAllocated)
			{
				this.pDgGcHandle.Free();
			}
			if (this.sDgGcHandle.IsAllocated)
			{
				this.sDgGcHandle.Free();
			}
			if (this.fDgGcHandle.IsAllocated)
			{
				this.fDgGcHandle.Free();
			}
			if (this.jDgGcHandle.IsAllocated)
			{
				this.jDgGcHandle.Free();
			}
		}

		/// <summary>
		/// Releases the handles of the save callback functions.
		/// </summary>
		/// <returns>Void</returns>
		private void ClearDgSaveHandle()
		{
			if (this.oDgGcHandle.IsAllocated)
			{
				this.oDgGcHandle.Free();
			}
			if (this.oDgFixFileHandle.IsAllocated)
			{
				this.oDgFixFileHandle.Free();
			}
		}

		/// <summary>
		/// Delegated function before scan.
		/// </summary>
		/// <returns>Void</returns>
		private void DoBeforeScan()
		{
			// BeforeScan is static, so every Scan instance raises the same subscribers.
			if(BeforeScan != null){
				BeforeScan();
			}
		}

		/// <summary>
		/// Delegated function after scan.
		/// </summary>
		/// <returns>Void</returns>
		private void DoAfterScan()
		{
			if(AfterScan != null){
				AfterScan();
			}
		}

		/// <summary>
		/// Delegated function after page scan.
		/// </summary>
		/// <param name="cPageInfo">page information.</param>
		/// <param name="cPageInfoList">page information list.</param>
		/// <returns>Void</returns>
		private void DoAfterPageScan(CPageInfo cPageInfo, CPageInfoList cPageInfoList)
		{
			PageInfo pageInfo;
			PageInfoList pageInfoList;

			// Wrappers are built only when someone is subscribed. The list passed on is null when
			// the native side gives none.
			if(PageScan != null) {
				pageInfo = new PageInfo(cPageInfo);
				// The page wrapper is tied to whichever profile is current when the callback
				// arrives.
				pageInfo.SetBatchProfile(this.execBatchProfile);

				pageInfoList = null;
				if(cPageInfoList != null) {
					pageInfoList = new PageInfoList(cPageInfoList);
				}
			
				PageScan(pageInfo, pageInfoList);
			}

			return;
		}

		/// <summary>
		/// Delegated function after duplex scan.
		/// </summary>
		/// <returns>Integer</returns>
		private UInt32 DoScanDuplex()
		{
			DialogResult		eDialogResult;

			if(ScanDuplex != null){

				eDialogResult = ScanDuplex();

				// Only Yes counts as consent, and the native side receives 6. Every other answer,
				// and a missing handler, gives 0.
				if(eDialogResult == DialogResult.Yes) {
					return ((UInt32)DIALOG_RESULT.YES);
				}
				else {
					return ((UInt32)DIALOG_RESULT.NO);
				}
			}

			return ((UInt32)DIALOG_RESULT.NO);
		}

		/// <summary>
		/// Delegated function after detecting feed empty.
		/// </summary>
		/// <returns>Integer</returns>
		private UInt32 DoFeedEmpty(
				IntPtr hWnd,
				FiScnCli fiScnCli
				)
		{
			DialogResult		eDialogResult;

			if(FeedEmpty != null){

				// The native scanner object is wrapped before it is handed to the subscriber.
				FiScn fiScn = new FiScn(fiScnCli);

				eDialogResult = FeedEmpty(hWnd, fiScn);

				// Only Yes is passed on as 6. Every other answer, and a missing handler, gives 0.
				if(eDialogResult == DialogResult.Yes) {
					return ((UInt32)DIALOG_RESULT.YES);
				}
				else {
					return ((UInt32)DIALOG_RESULT.NO);
				}
			}

			return ((UInt32)DIALOG_RESULT.NO);
		}

		/// <summary>
		/// Delegated function after detecting jam.
		/// </summary>
		/// <returns>Integer</returns>
		private UInt32 DoStopWithJam()
		{
			DialogResult		eDialogResult;

			if(StopWithJam != null){

				eDialogResult = StopWithJam();

				// Only Yes is passed on as 6. Every other answer, and a missing handler, gives 0.
				if(eDialogResult == DialogResult.Yes) {
					return ((UInt32)DIALOG_RESULT.YES);
				}
				else 
				{
					return ((UInt32)DIALOG_RESULT.NO);
				}
			}

			return ((UInt32)DIALOG_RESULT.NO);
		}

		/// <summary>
		/// Delegated function of overwrite confirm dialog.
		/// </summary>
		/// <param name="pszFileName">The filename.</param>
		/// <returns>Integer</returns>
		private UInt32 DoOverWrite(string pszFileName)
		{
			DialogResult eDialogResult;

			if (OverWrite != null)
			{
				// Display the dialog
				eDialogResult = OverWrite(pszFileName);

				// Check the dialog result
				if (eDialogResult == DialogResult.Yes)
				{
					return ((UInt32)DIALOG_OVERWRITE_RESULT.YES);
				}
				else 
				{
					return ((UInt32)DIALOG_OVERWRITE_RESULT.NO);
				}
			}

			// With no handler, overwrite is answered Yes (2).
			return ((UInt32)DIALOG_OVERWRITE_RESULT.YES);
		}

		/// <summary>
		/// Delegated function of file name correct assistant modal dialog.
		/// </summary>
		/// <returns>Integer</returns>
		private UInt32 DoFixFileName()
		{
			DialogResult eDialogResult;

			if (FixFileName != null)
			{
				// Display the dialog
				eDialogResult = FixFileName();

				// Check the dialog result
				if (eDialogResult == DialogResult.Yes)
				{
					return ((UInt32)DIALOG_FIXFILE_RESULT.YES);
				}
				else 
				{
					return ((UInt32)DIALOG_FIXFILE_RESULT.NO);
				}
			}

			// With no handler, the file name correction dialog is answered Yes (1).
			return ((UInt32)DIALOG_FIXFILE_RESULT.YES);
		}

		/// <summary>
		/// Delegated function of edit file name modal dialog.
		/// </summary>
		/// <returns>DialogResult</returns>
		private DialogResult DoEditFileName()
		{
			// EditFileName is an instance event, unlike the static events above, so only this
			// object's subscribers are asked.
			if (EditFileName != null)
			{
				// The subscriber's DialogResult is passed back unchanged, with no native code
				// mapping.
				return EditFileName();
			}

			// Returns the OK
			return DialogResult.OK;

		}
		#endregion
	}
}
