/*
 * Declares the scanning contract. It covers batch scans driven by a profile, page editing (add,
 * insert, replace, delete, move, copy, cut, paste, rotate), barcode and zone OCR reads over a page
 * region, separators, imprinter page starts, undo/redo and backup/restore. Pages are addressed by
 * Int32 index throughout, and many calls take a native window handle. A second interface exposes
 * error code and detail accessors that return ScandAllPROException types.
 */
using System;
using System.Runtime.InteropServices;

namespace TELDANEX.ScandAllPRO {

    /// <summary>
    /// The fixed GUID gives the interface a stable COM identity, so its members should not be
    /// reordered or changed carelessly.
    /// </summary>
    [Guid("A259BD53-DC8B-4886-8985-322F43C5F94C")]
    public interface IScan {
        /// <summary>
        /// Selects the profile by name and type code, the same pair IBatchProfile.Load takes. The
        /// other overload takes a BatchProfile object instead.
        /// </summary>
        void BatchScan(string name, short type, string temporaryFolder, bool doNotShowTwainErrorMessage, IntPtr hWnd);

        void BatchScan(BatchProfile profile, string temporaryFolder, IntPtr hWnd);

        void CancelScan();

        void SaveAllPages(IntPtr hWnd);

        void AddScan(IntPtr hWnd);

        void InsertScan(int pageIndex, IntPtr hWnd);

        void ReplaceScan(int pageIndex, IntPtr hWnd);

        void DeletePage(Int32 pageIndex, bool realDelete);

        /// <summary>
        /// Region edges are given as four doubles. This overload has no regionUnit, while the next
        /// one lets the caller state the unit.
        /// </summary>
        string GetBarcodeString(int pageIndex, double regionTop, double regionBottom, double regionLeft, double regionRight);

        string GetBarcodeString(int pageIndex, double regionTop, double regionBottom, double regionLeft, double regionRight, int regionUnit);
                
        /// <summary>
        /// The language parameter is an int code, and the overload below adds regionUnit just as
        /// the barcode pair does.
        /// </summary>
        string GetZoneOcrString(int pageIndex, double regionTop, double regionBottom, double regionLeft, double regionRight, int language);

        string GetZoneOcrString(int pageIndex, double regionTop, double regionBottom, double regionLeft, double regionRight, int language, int regionUnit);

        PageInfo GetPageInfo(int pageIndex);
        
        void Mark(Int32 pageIndex);
        
        /// <summary>
        /// Unlike the single-argument Mark, this overload also takes an explicit markState value.
        /// </summary>
        void Mark(Int32 pageIndex, Int32 markState);
        
        void Unmark(Int32 pageIndex);
        
        void UnmarkAll();
        
        void RotateImage(Int32 pageIndex, Int32 degrees);

        void SetScanSettingText(Int32 type, string value);

        void SetScanSettingLong(Int32 type, long value);
        
        void ClearScanSettings();

        void CopyPage(Int32[] pageIndexList);

        bool PastePage(Int32 pageIndex, bool bPreSeprater);

        void CutPage(Int32[] pageIndexList);

        void InsertFile(Int32 pageIndex, string[] imageFullPath);

        /// <summary>
        /// The processType parameter uses an enum nested in BatchProfile, so this interface depends
        /// on that class.
        /// </summary>
        void CheckFile(string[] imageFullPath, BatchProfile.FILE_PROCESS_TYPE processType);

        void AddFile(string[] imageFullPath);

        /// <summary>
        /// Through the ref parameter, the implementation hands an insert index back to the caller
        /// in addition to taking pageIndex.
        /// </summary>
        void DocumentAddFile(Int32 pageIndex, string[] imageFullPath, ref Int32 iInsertindex);

        void MoveImage(Int32 pageIndex, Int32[] pageMoveIndexList, Scan.SEP_INSERT_MODE insertMode);

        void ReplaceFile(Int32 pageIndex, string[] imageFullPath);

        /// <summary>
        /// The PageIndexList and DisplayPageNoList arrays are passed side by side. The
        /// isFirstStream and isLastStream flags let a save be split across several calls. The ref
        /// indexFilePath array and the returned string[] both carry results back to the caller.
        /// </summary>
        string[] SaveAllPages(Int32[] PageIndexList, Int32[] DisplayPageNoList, bool indexFileFtpUpload, bool getSavedFileList, bool ftpOverWriteClear, ref string[] indexFilePath, bool isFirstStream, bool isLastStream);

        void DocumentAddScan(Int32 pageIndex, IntPtr hWnd, ref Int32 pageInsertedIndex);

        string Backup();

        /// <summary>
        /// Takes a path and an ID, both strings, like those Backup's string result could supply.
        /// </summary>
        void Restore(string backupDataPath, string backupDataID, BatchProfile batchProfile, bool bRestoreSort);

        void ReleasePage();

        int GetScanStreamCount(IntPtr hWnd, string pageSide);

        void UpdateBarcodeString(int pageIndex, string barcodeString);
        void UpdateZoneOcrString(int pageIndex, string zoneOcrString);
        string GetSeparatorString(int separatorIndex);
        void AddSeparator(string separatorString);
        void InsertSeparator(Int32 index, string separatorString, Scan.SEP_INSERT_MODE insertMode);
        void DeleteSeparator(Int32 sepIndex);
        void UpdateSeparator(Int32 sepIndex, string separatorString);
        Int32 GetGroupCount();
        void SetImprinterPageStart(Int32 pageStartBlack, Int32 pageStartGray, Int32 pageStartColor, Int32 pageStartBlackDigit, Int32 pageStartGrayDigit, Int32 pageStartColorDigit);
        /// <summary>
        /// Same as the overload above, but also passes a specific BatchProfile.
        /// </summary>
        void SetImprinterPageStart(Int32 pageStartBlack, Int32 pageStartGray, Int32 pageStartColor, Int32 pageStartBlackDigit, Int32 pageStartGrayDigit, Int32 pageStartColorDigit, BatchProfile profile);

        /// <summary>
        /// The IsEnable queries report whether OnEditRedo and OnEditUndo apply before the caller
        /// invokes them.
        /// </summary>
        bool IsEnableRedo();
        bool IsEnableUndo();
        void OnEditRedo();
        void OnEditUndo();
        void DoneEdit();
        int GetPageCount();
        void CreateScanWindow(IntPtr hWnd);
        void DeleteBackUpFiles();
    };
    /// <summary>
    /// Gives COM clients access to error details through its own fixed GUID.
    /// </summary>
    [Guid("03D92485-7886-41b3-8083-FD36C65117BB")]
    public interface IScandAllPROException {
        int GetErrorCode();
        string GetDetailCode();
        string GetDetailMessage();
        ScandAllPROException.SCAN_ERROR_DETAIL_CODE GetScanErrorDetailCode();
    }

}
