/*
 * Separator detection settings. An abstract base holds the detection kind, and each subclass
 * overrides CheckNewSep to decide, page by page, whether a scanned page is a separator.
 * CheckNewSep takes the TWAIN page data, the page object and the running page count, and returns
 * true together with a SeparatorInfo and a delete flag. TryGetSepSettings lets a caller ask a
 * settings object for the settings of a given kind. A plain object answers only for its own kind,
 * while the barcode-and-patch-code class hands out one of its two inner objects. That combined
 * class runs the patch code check first and falls back to the barcode check, and the barcode check
 * also writes index data onto the page object.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.TWAIN;
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API;
using TELDANEX.AlnoRix.Capture.API.Settings.Detect;
using TELDANEX.AlnoRix.Capture.API.Settings;

namespace TELDANEX.AlnoRix.Capture.API.Settings.Separator
{
    /// <summary>
    /// 区切り検出設定基底クラス
    /// </summary>
    public abstract class SeparatorSettings
    {
        /// <summary>
        /// 区切り検出方法
        /// </summary>
        public ProfileSettings.SEPARATOR_TYPE SeparatorType { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SeparatorSettings()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="separatorType">区切り検出方法</param>
        public SeparatorSettings(ProfileSettings.SEPARATOR_TYPE separatorType)
            : this()
        {
            // The parameterless constructor runs first through this(), then the kind is stored.
            // Subclasses pass their fixed kind here, except the barcode-and-patch-code class,
            // which sets it in its own constructor body.
            this.SeparatorType = separatorType;
        }

        /// <summary>
        /// 区切り検出設定から区切り検出方法に対応するSeparatorSettingsを取得します。
        /// </summary>
        /// <param name="separatorType">取得したい区切り検出方法</param>
        /// <param name="sepSettings">検出設定クラス</param>
        /// <returns>true:取得成功 / false:取得失敗</returns>
        public virtual bool TryGetSepSettings(ProfileSettings.SEPARATOR_TYPE separatorType, out SeparatorSettings sepSettings)
        {
            // Outputs null and false unless the requested kind equals this object's SeparatorType;
            // in that case the object returns itself. For example, a BarcodeSepSettings asked for
            // PATCHCODE yields false.
            sepSettings = null;
            bool isSucceeded = false;
            if (separatorType == SeparatorType)
            {
                sepSettings = this;
                isSucceeded = true;
            }
            return isSucceeded;
        }

        /// <summary>
        /// 区切りページかチェックを行います。
        /// 派生先のクラスでDetection毎に処理を実装する
        /// （基底クラスでページ毎にチェック処理を毎回実行させないように、
        /// 各派生先クラスで実装する）
        /// </summary>
        /// <param name="twainPageInfo">TWAIN読み取りページオブジェクト</param>
        /// <param name="pageInfo">ページオブジェクト</param>
        /// <param name="newSep">区切りページとして検出した場合のSeparetorInfoオブジェクト</param>
        /// <param name="deletePage">区切りページの破棄設定</param>
        /// <param name="pageCnt">読み取りページ数</param>
        /// <returns></returns>
        public virtual bool CheckNewSep(TwainPageInfo twainPageInfo, PageInfo pageInfo, int pageCnt, out SeparatorInfo newSep, out bool deletePage)
        {
            // Default result for every page: no separator, a null SeparatorInfo and the page kept.
            // Subclasses that detect something override this.
            newSep = null;
            deletePage = false;
            bool isSeparator = false;

            return isSeparator;
        }
    }

    /// <summary>
    /// バーコード区切り検出設定クラス
    /// </summary>
    public class BarcodeSepSettings : SeparatorSettings
    {
        /// <summary>
        /// 区切りページ除去設定
        /// </summary>
        public bool DoRemoveSeparator { get; set; }
        /// <summary>
        /// ファイル名編集ルールに含める設定
        /// </summary>
        public bool DoUseFiled { get; set; }

        /// <summary>
        /// フィールドID
        /// </summary>
        public string FieldId { get; set; }

        /// <summary>
        /// バーコード設定
        /// </summary>
        public BarcodeSettings BarcodeSettings { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BarcodeSepSettings()
            : base(ProfileSettings.SEPARATOR_TYPE.BARCODE)
        {
            this.BarcodeSettings = new BarcodeSettings();
        }

        /// <summary>
        /// 区切りページかチェックを行います。
        /// </summary>
        /// <param name="twainPageInfo">TWAIN読み取りページオブジェクト</param>
        /// <param name="pageInfo">ページオブジェクト</param>
        /// <param name="newSep">区切りページとして検出した場合のSeparetorInfoオブジェクト</param>
        /// <param name="deletePage">区切りページの破棄設定</param>
        /// <param name="pageCnt">読み取りページ数</param>
        /// <returns></returns>
        public override bool CheckNewSep(TwainPageInfo twainPageInfo, PageInfo pageInfo, int pageCnt, out SeparatorInfo newSep, out bool deletePage)
        {
            // Outputs are set before detection, so a page without a detected barcode returns false
            // with a null SeparatorInfo and deletePage false.
            deletePage = false;
            newSep = null;
            bool isSeparator = false;
            int detectSepType;
            string detectSepCode;
            // The detector supplies the barcode type number and the raw code text. Everything
            // inside this block runs only when it reports a hit.
            if (Detector.Instance.DetectBarcode(pageInfo, BarcodeSettings, out detectSepType, out detectSepCode))
            {
                string strkeepSepCode = string.Empty; //原本用接頭辞・接尾辞を編集前の区切りコード
                // The raw code goes through GetUnicodeStringByByteCount with 128 first, and that
                // result is what gets saved as the unedited copy.
                detectSepCode = CommonFunc.Instance.GetUnicodeStringByByteCount(detectSepCode, 128);
                strkeepSepCode = detectSepCode;  //編集前区切りコード退避
                // 接頭辞・接尾辞を取り除く
                detectSepCode = CommonFunc.Instance.GetStringSuffix(detectSepCode, false, false, false, true, false);
                isSeparator = true;
                // The SeparatorInfo carries the edited code, while the page's index fields just
                // below get the copy saved before the suffix step, so the two values can differ.
                newSep = new SeparatorInfo(detectSepType, detectSepCode);
                // Writing to pageInfo is a side effect of the check itself. A page with a detected
                // barcode has its index fields changed even if the caller ignores the return
                // value.
                pageInfo.BarcodeSepValForIndex = strkeepSepCode;
                // The numeric barcode type is turned into its string form for the page index.
                pageInfo.BarcodeTypeForIndex = CommonFunc.Instance.GetBarcodeTypeString(detectSepType);

                // 区切りページ除去を実施するかチェック
                deletePage = DoRemoveSeparator;
            }
            return isSeparator;
        }
    }

    /// <summary>
    /// パッチ区切り検出設定クラス
    /// </summary>
    public class PatchCodeSepSettings : SeparatorSettings
    {
        /// <summary>
        /// ドライバ側でパッチ区切り検出設定
        /// </summary>
        public bool DoDriverDetect { get; set; }
        /// <summary>
        /// 区切りページ除去設定
        /// </summary>
        public bool DoRemoveSeparator { get; set; }
        /// <summary>
        /// 検出するパッチ設定一覧
        /// </summary>
        public List<ProfileSettings.PATCH_CODE_TYPE> DetectPatchCodeType { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PatchCodeSepSettings()
            : base(ProfileSettings.SEPARATOR_TYPE.PATCHCODE)
        {
            // Driver-side detection defaults to on, and the list of patch types starts empty
            // rather than null.
            DoDriverDetect = true;
            DetectPatchCodeType = new List<ProfileSettings.PATCH_CODE_TYPE>();
        }

        /// <summary>
        /// 区切りページかチェックを行います。
        /// </summary>
        /// <param name="twainPageInfo">TWAIN読み取りページオブジェクト</param>
        /// <param name="pageInfo">ページオブジェクト</param>
        /// <param name="newSep">区切りページとして検出した場合のSeparetorInfoオブジェクト</param>
        /// <param name="deletePage">区切りページの破棄設定</param>
        /// <param name="pageCnt">読み取りページ数</param>
        /// <returns></returns>
        public override bool CheckNewSep(TwainPageInfo twainPageInfo, PageInfo pageInfo, int pageCnt, out SeparatorInfo newSep, out bool deletePage)
        {
            deletePage = false;
            newSep = null;
            bool isSeparator = false;

            // Any patch code the TWAIN layer reports other than None marks a separator. The
            // specific type only decides the value stored in the SeparatorInfo.
            if (twainPageInfo.PatchCode != TwainConstants.PatchCodeType.None)
            {
                isSeparator = true;
                // A reported value outside the six mapped cases still counts as a separator, but
                // it is recorded as NONE.
                ProfileSettings.PATCH_CODE_TYPE patchCodeType = ConvertPatchCodeType(twainPageInfo.PatchCode);
                // Built with the patch-type constructor. The barcode path instead passes a type
                // number and code text.
                newSep = new SeparatorInfo(patchCodeType);

                // 区切りページ除去を実施するかチェック
                deletePage = DoRemoveSeparator;
            }
            return isSeparator;
        }

        /// <summary>
        /// パッチコードタイプの列挙型を変換します。
        /// </summary>
        /// <param name="patchCode">TWAINパッチコードタイプ</param>
        /// <returns>Captureパッチコードタイプ</returns>
        private ProfileSettings.PATCH_CODE_TYPE ConvertPatchCodeType(TwainConstants.PatchCodeType patchCode)
        {
            // Maps the TWAIN enum onto the profile enum for codes 1, 2, 3, 4, 6 and T. None and
            // any other value give NONE. For example, PATCH_CODE6 becomes PATCHCODE_TYPE_6.
            ProfileSettings.PATCH_CODE_TYPE ret = ProfileSettings.PATCH_CODE_TYPE.NONE;

            switch (patchCode)
            {
                case TwainConstants.PatchCodeType.PATCH_CODE1:
                    ret = ProfileSettings.PATCH_CODE_TYPE.PATCHCODE_TYPE_1;
                    break;
                case TwainConstants.PatchCodeType.PATCH_CODE2:
                    ret = ProfileSettings.PATCH_CODE_TYPE.PATCHCODE_TYPE_2;
                    break;
                case TwainConstants.PatchCodeType.PATCH_CODE3:
                    ret = ProfileSettings.PATCH_CODE_TYPE.PATCHCODE_TYPE_3;
                    break;
                case TwainConstants.PatchCodeType.PATCH_CODE4:
                    ret = ProfileSettings.PATCH_CODE_TYPE.PATCHCODE_TYPE_4;
                    break;
                case TwainConstants.PatchCodeType.PATCH_CODE6:
                    ret = ProfileSettings.PATCH_CODE_TYPE.PATCHCODE_TYPE_6;
                    break;
                case TwainConstants.PatchCodeType.PATCH_T:
                    ret = ProfileSettings.PATCH_CODE_TYPE.PATCHCODE_TYPE_T;
                    break;
                default:
                    ret = ProfileSettings.PATCH_CODE_TYPE.NONE;
                    break;
            }
            return ret;
        }
    }

    /// <summary>
    /// 白ページ
    /// </summary>
    public class BlankPageSepSettings : SeparatorSettings
    {
        /// <summary>
        /// 区切りページ除去設定
        /// </summary>
        public bool DoRemoveSeparator { get; set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BlankPageSepSettings()
            : base(ProfileSettings.SEPARATOR_TYPE.BLANKPAGE)
        {
        }
      /// <summary>
        /// 区切りページかチェックを行います。
        /// </summary>
        /// <param name="twainPageInfo">TWAIN読み取りページオブジェクト</param>
        /// <param name="pageInfo">ページオブジェクト</param>
        /// <param name="newSep">区切りページとして検出した場合のSeparetorInfoオブジェクト</param>
        /// <param name="deletePage">区切りページの破棄設定</param>
        /// <param name="pageCnt">読み取りページ数</param>
        /// <returns></returns>
        public override bool CheckNewSep(TwainPageInfo twainPageInfo, PageInfo pageInfo, int pageCnt, out SeparatorInfo newSep, out bool deletePage)
        {
            deletePage = false;
            newSep = null;
            bool isSeparator = false;

            // A page is a separator when its mark list contains the BlankPage mark anywhere;
            // IndexOf returns -1 only when the mark is absent.
            if (twainPageInfo.MarkList.IndexOf(TwainConstants.MarkType.BlankPage) > -1)
            {
                isSeparator = true;
                // Blank-page separators carry no code, so an empty SeparatorInfo is created.
                newSep = new SeparatorInfo();

                // 区切りページ除去を実施するかチェック
                deletePage = DoRemoveSeparator;
            }

            return isSeparator;
        }
    }

    /// <summary>
    /// ハードウェア区切り検出設定クラス
    /// </summary>
    public class HardwareSepSettings : SeparatorSettings
    {
        /// <summary>
        /// スキャン中止設定
        /// </summary>
        public bool DoStopScanning { get; set; }
        /// <summary>
        /// 区切りページ除去設定
        /// </summary>
        public bool DoRemoveSeparator { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HardwareSepSettings()
            : base(ProfileSettings.SEPARATOR_TYPE.HARDWARE)
        {
        }

        /// <summary>
        /// 区切りページかチェックを行います。
        /// </summary>
        /// <param name="twainPageInfo">TWAIN読み取りページオブジェクト</param>
        /// <param name="pageInfo">ページオブジェクト</param>
        /// <param name="newSep">区切りページとして検出した場合のSeparetorInfoオブジェクト</param>
        /// <param name="deletePage">区切りページの破棄設定</param>
        /// <param name="pageCnt">読み取りページ数</param>
        /// <returns></returns>
        public override bool CheckNewSep(TwainPageInfo twainPageInfo, PageInfo pageInfo, int pageCnt, out SeparatorInfo newSep, out bool deletePage)
        {
            newSep = null;
            deletePage = false;
            return false;
        }
    }

    /// <summary>
    /// OCR区切り検出設定クラス
    /// </summary>
    public class OCRSepSettings : SeparatorSettings
    {
        /// <summary>
        /// 区切りページ除去設定
        /// </summary>
        public bool DoRemoveSeparator { get; set; }
        /// <summary>
        /// ファイル名編集ルールに含める設定
        /// </summary>
        public bool DoUseFiled { get; set; }
        /// <summary>
        /// フィールドID
        /// </summary>
        public bool FieldId { get; set; }

        /// <summary>
        /// OCR設定
        /// </summary>
        public OCRSettings OCRSettings { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OCRSepSettings()
            : base(ProfileSettings.SEPARATOR_TYPE.ZONEOCR)
        {
        }
      /// <summary>
        /// 区切りページかチェックを行います。
        /// </summary>
        /// <param name="twainPageInfo">TWAIN読み取りページオブジェクト</param>
        /// <param name="pageInfo">ページオブジェクト</param>
        /// <param name="newSep">区切りページとして検出した場合のSeparetorInfoオブジェクト</param>
        /// <param name="deletePage">区切りページの破棄設定</param>
        /// <param name="pageCnt">読み取りページ数</param>
        /// <returns></returns>
        public override bool CheckNewSep(TwainPageInfo twainPageInfo, PageInfo pageInfo, int pageCnt, out SeparatorInfo newSep, out bool deletePage)
        {
            newSep = null;
            deletePage = false;
            return false;
        }
    }
    
    /// <summary>
    /// ページ数区切り検出設定クラス
    /// </summary>
    public class PageCountSepSettings : SeparatorSettings
    {
        /// <summary>
        /// 区切りページ番号
        /// </summary>
        public int SeparationPageNumber { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PageCountSepSettings()
            : base(ProfileSettings.SEPARATOR_TYPE.PAGES_PER_SEPARATOR)
        {
        }

        /// <summary>
        /// 区切りページかチェックを行います。
        /// </summary>
        /// <param name="twainPageInfo">TWAIN読み取りページオブジェクト</param>
        /// <param name="pageInfo">ページオブジェクト</param>
        /// <param name="newSep">区切りページとして検出した場合のSeparetorInfoオブジェクト</param>
        /// <param name="deletePage">区切りページの破棄設定</param>
        /// <param name="pageCnt">読み取りページ数</param>
        /// <returns></returns>
        public override bool CheckNewSep(TwainPageInfo twainPageInfo, PageInfo pageInfo, int pageCnt, out SeparatorInfo newSep, out bool deletePage)
        {
            deletePage = false;
            newSep = null;
            bool isSeparator = false;
            // True only when pageCnt is nonzero and an exact multiple of SeparationPageNumber.
            // With SeparationPageNumber 3, counts 3, 6 and 9 are separators, while 0, 1, 2, 4 and
            // 5 are not. pageCnt 0 short-circuits before the modulo. A SeparationPageNumber of 0
            // with a nonzero pageCnt makes the modulo throw DivideByZeroException.
            if (!((pageCnt == 0) || (pageCnt % SeparationPageNumber != 0)))
            {
                isSeparator = true;
                // No code is attached, and deletePage stays false, so pages found by count are not
                // marked for removal by this check.
                newSep = new SeparatorInfo();
            }

            return isSeparator;
        }
    }

    /// <summary>
    /// バーコード・パッチコード区切り検出設定クラス
    /// </summary>
    public class BarcodeAndPathcodeSepSettings : SeparatorSettings
    {
        /// <summary>
        /// バーコード設定
        /// </summary>
        public BarcodeSepSettings BarcodeSepSettings { get; set; }
        /// <summary>
        /// パッチコード設定
        /// </summary>
        public PatchCodeSepSettings PatchcodeSepSettings { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BarcodeAndPathcodeSepSettings()
        {
            // This constructor uses the parameterless base constructor and sets the kind directly.
            // Both inner settings objects are created with their own BARCODE and PATCHCODE kinds
            // and defaults.
            SeparatorType = ProfileSettings.SEPARATOR_TYPE.BARCODE_AND_PATCHCODE;
            BarcodeSepSettings = new BarcodeSepSettings();
            PatchcodeSepSettings = new PatchCodeSepSettings();
        }

        /// <summary>
        /// 区切り検出設定から区切り検出方法に対応するSeparatorSettingsを取得します。
        /// </summary>
        /// <param name="separatorType">取得したい区切り検出方法</param>
        /// <param name="sepSettings">検出設定クラス</param>
        /// <returns>true:取得成功 / false:取得失敗</returns>
        public override bool TryGetSepSettings(ProfileSettings.SEPARATOR_TYPE separatorType, out SeparatorSettings sepSettings)
        {
            sepSettings = null;
            bool isSucceeded = false;
            // Only the two inner kinds are answered: PATCHCODE and BARCODE return the inner
            // objects. Any other kind, including BARCODE_AND_PATCHCODE itself, returns false with
            // null, because this override does not fall back to the base check.
            if (separatorType == ProfileSettings.SEPARATOR_TYPE.PATCHCODE)
            {
                sepSettings = this.PatchcodeSepSettings;
                isSucceeded = true;
            }
            else if (separatorType == ProfileSettings.SEPARATOR_TYPE.BARCODE)
            {
                sepSettings = this.BarcodeSepSettings;
                isSucceeded = true;
            }

            return isSucceeded;
        }

        /// <summary>
        /// 区切りページかチェックを行います。
        /// </summary>
        /// <param name="twainPageInfo">TWAIN読み取りページオブジェクト</param>
        /// <param name="pageInfo">ページオブジェクト</param>
        /// <param name="newSep">区切りページとして検出した場合のSeparetorInfoオブジェクト</param>
        /// <param name="deletePage">区切りページの破棄設定</param>
        /// <param name="pageCnt">読み取りページ数</param>
        /// <returns></returns>
        public override bool CheckNewSep(TwainPageInfo twainPageInfo, PageInfo pageInfo, int pageCnt, out SeparatorInfo newSep, out bool deletePage)
        {
            bool isSeparator = false;
            newSep = null;
            deletePage = false;

            // The patch code check runs first and wins. If the page carries a patch code, the
            // barcode detector is not run, so a page with both yields a patch-code SeparatorInfo
            // and no barcode index data on pageInfo.
            isSeparator = PatchcodeSepSettings.CheckNewSep(twainPageInfo, pageInfo, pageCnt, out newSep, out deletePage);
            if (!isSeparator)
            {
                // The barcode call overwrites both out values. When it also finds nothing, the
                // result is false with a null SeparatorInfo and deletePage false. When it finds a
                // barcode, the barcode settings' own DoRemoveSeparator decides deletePage.
                isSeparator = BarcodeSepSettings.CheckNewSep(twainPageInfo, pageInfo, pageCnt, out newSep, out deletePage);
            }

            return isSeparator;
        }

    }

}
