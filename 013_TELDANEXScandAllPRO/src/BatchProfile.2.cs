/*
 * Validation rules for a batch scan profile: methods that test the profile's fields, alone and in
 * combination, and throw ScandAllPROException carrying a numeric code at the first rule that is
 * broken. Many rules depend on the scanner. They match the short name from GetShortScannerName
 * against model lists through ScandAllApiUtility.CheckSameString, look for SIPC and VRS markers in
 * the full scannerName, or ask the native layer through scandAllApiCli after SetScannerName.
 * CheckFolderName and CheckFileName do more than check: they write trimmed or rebuilt values back
 * into folderName, subFolderName and the file name fields, and CheckFolderName creates missing
 * directories. Settings for the second output (the sub fields) are only checked when
 * doOutputSimultaneously or doAutomaticDetection is set.
 */
using System;
using System.IO;

namespace TELDANEX.ScandAllPRO
{
    public partial class BatchProfile : IBatchProfile, IDisposable
    {
        /// <summary>
        /// スキャナ名チェック
        /// </summary>
        private void CheckScannerName()
        {
            // The four scanner name fields are tested in order, and the first null or empty one
            // raises 2024. All four raise the same code, so the code alone does not tell which
            // field was missing.
            if (string.IsNullOrEmpty(this.scannerName))
                throw new ScandAllPROException(2024);
            if (string.IsNullOrEmpty(this.realScannerName))
                throw new ScandAllPROException(2024);
            if (string.IsNullOrEmpty(this.driverName))
                throw new ScandAllPROException(2024);
            if (string.IsNullOrEmpty(this.selectScannerName))
                throw new ScandAllPROException(2024);
        }

        /// <summary>
        /// カラー/モノクロ自動検出/両面サポートチェック
        /// </summary>
        private void CheckColorMonoAutoDetectAndMulti()
        {
            // Automatic detection and simultaneous output cannot both be on; that pair raises 2055
            // before any scanner name lookup.
            if (this.doAutomaticDetection && this.doOutputSimultaneously)
                throw new ScandAllPROException(2055);
        
            // The model lists below are matched against this short name, while the SIPC and VRS
            // markers are searched in the full scannerName.
            string shortScannerName = GetShortScannerName();

            if (this.doAutomaticDetection)
            {
                // Auto detection fails with 2055 if the full name contains "+ " followed by
                // SCANNER_SIPC, even for a listed model. Without that marker it passes when the
                // short name is in SCANNERNAMES_AUTODETECT or the full name contains the VRS
                // keyword.
                Boolean checkret = ScandAllApiUtility.CheckSameString(SCANNERNAMES_AUTODETECT, shortScannerName);
                if ((this.scannerName.IndexOf("+ " + SCANNER_SIPC) != -1) ||
                    (!checkret && (this.scannerName.IndexOf(SCANNER_NAME_KEYWORD_VRS) == -1)))
                    throw new ScandAllPROException(2055);
            }

            if (this.doOutputSimultaneously)
            {
                // Simultaneous output is accepted when the short name is in SCANNERNAMES_MULTI or
                // the full name carries the "+ " SCANNER_SIPC marker; 2056 is thrown only when
                // neither holds.
                Boolean checkret = ScandAllApiUtility.CheckSameString(SCANNERNAMES_MULTI, shortScannerName);
                if (!checkret && (this.scannerName.IndexOf("+ " + SCANNER_SIPC) == -1))
                    throw new ScandAllPROException(2056);                
            }
        }

        /// <summary>
        /// 自動検出/カラー/モノクロA4両面サポートチェック
        /// </summary>
        /// <param name="hWnd"></param>
        private void CheckAutoDetectAndMultiSupport(IntPtr hWnd)
        {
            // Both flags start false, so when neither option is requested the native query is
            // skipped; the checks that read the flags are guarded by the same options.
            Boolean bRet = false;
            Boolean bMultiRet = false;
            if (this.doAutomaticDetection || this.doOutputSimultaneously)
            {
                // SetScannerName runs before the native query so the query uses the current
                // scanner selection. The results come back through the two ref flags: bRet for
                // auto detection and bMultiRet for multi output.
                this.SetScannerName();
                this.scandAllApiCli.CheckAutoDetectAndMultiSupportCli(hWnd, ref bRet, ref bMultiRet);
            }

            if (this.doAutomaticDetection)
            {
                // If the device reports no auto-detect support, the profile is still accepted when
                // the full scanner name contains the VRS keyword; otherwise 2055.
                if (!bRet && (scannerName.IndexOf(SCANNER_NAME_KEYWORD_VRS) == -1))
                    throw new ScandAllPROException(2055);
            }

            if (this.doOutputSimultaneously)
            {
                // When the device reports multi-output support, no name rule is applied.
                if (!bMultiRet)
                {
                    // Without device support the name decides. 2056 is thrown if the "+ SIPC"
                    // marker is absent, or if it is present but the short name is also in
                    // SCANNERNAMES_MULTI. Only a SIPC-marked scanner whose short name is not in
                    // that list passes.
                    string shortScannerName = GetShortScannerName();
                    Boolean checkret = ScandAllApiUtility.CheckSameString(SCANNERNAMES_MULTI, shortScannerName);
                    // 「sipc 表裏取得」と判断
                    if ((this.scannerName.IndexOf("+ " + SCANNER_SIPC) == -1) || 
                        (checkret && (this.scannerName.IndexOf("+ " + SCANNER_SIPC) != -1)))
                        throw new ScandAllPROException(2056);
                }
            }

        }



        /// <summary>
        /// 取込画像タイプをチェックする。
        /// </summary>
        private void CheckPixcelType()
        {
            // pixelType must be a declared PIXEL_TYPE value, else 2005. The switch then restricts
            // only the four high bit depth types; any other declared type passes unchanged.
            if (!Enum.IsDefined(typeof(PIXEL_TYPE), this.pixelType))
                throw new ScandAllPROException(2005);

            switch (this.pixelType)
            {
                case (short)BatchProfile.PIXEL_TYPE.PIXEL_TYPE_RGB64:
                case (short)BatchProfile.PIXEL_TYPE.PIXEL_TYPE_RGB48:
                case (short)BatchProfile.PIXEL_TYPE.PIXEL_TYPE_GRAY16:
                case (short)BatchProfile.PIXEL_TYPE.PIXEL_TYPE_GRAY12:
                    // RGB64, RGB48, GRAY16 and GRAY12 cannot be combined with simultaneous output
                    // or auto detection, nor with the SIPC driver when the scanner name ends with
                    // SCANNER_SIPC.
                    if (this.doOutputSimultaneously || this.doAutomaticDetection)
                        throw new ScandAllPROException(2022);

                    if (this.driverType == (short)DRIVER_TYPE.DRIVER_SIPC
                        && this.scannerName.EndsWith(SCANNER_SIPC))
                        throw new ScandAllPROException(2022);

                    // For names ending with SCANNER_ICUBE or starting with
                    // ALNORIX_IP_SCANNER_ICUBE_TWAIN, only RGB48 is refused here; RGB64, GRAY16
                    // and GRAY12 continue to the next test.
                    if ((this.scannerName.EndsWith(SCANNER_ICUBE) ||
                        this.scannerName.StartsWith(ALNORIX_IP_SCANNER_ICUBE_TWAIN)) &&
                        this.pixelType == (short)BatchProfile.PIXEL_TYPE.PIXEL_TYPE_RGB48)
                        throw new ScandAllPROException(2022);

                    // Same RGB48 rule for names ending with SCANNER_ICUBE_ISIS or starting with
                    // ALNORIX_IP_SCANNER_ICUBE_ISIS.
                    if ((this.scannerName.EndsWith(SCANNER_ICUBE_ISIS) ||
                        this.scannerName.StartsWith(ALNORIX_IP_SCANNER_ICUBE_ISIS)) &&
                        this.pixelType == (short)BatchProfile.PIXEL_TYPE.PIXEL_TYPE_RGB48)
                        throw new ScandAllPROException(2022);
                    // Any high bit depth type that survives the four tests is accepted.
                    break;
            }
        }

        /// <summary>
        /// 読み取り用紙サイズをチェックする。
        /// </summary>
        private void CheckPaperSize()
        {
            // paperSize must be a declared PAPER_SIZE value, else 2006. PAPER_SIZE_FIT then
            // returns at once, so it bypasses every model and driver rule below.
            if (!Enum.IsDefined(typeof(PAPER_SIZE), this.paperSize))
                throw new ScandAllPROException(2006);

            if (this.paperSize == (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_FIT)
                return;

            // A short name containing the VRS keyword is replaced by GetVRSDefaultScannerName, so
            // the model lists and the FI-5015C test below match against that default name instead.
            string shortScannername = GetShortScannerName();
            if (shortScannername.IndexOf(SCANNER_NAME_KEYWORD_VRS) != -1)
                shortScannername = GetVRSDefaultScannerName();

            // Because FIT has already returned, this refuses every size for the SIPC driver when
            // the scanner name ends with SCANNER_SIPC.
            if (this.driverType == (short)DRIVER_TYPE.DRIVER_SIPC
                && this.scannerName.EndsWith(SCANNER_SIPC))
                throw new ScandAllPROException(2023);

            // i selects the size table. 0 means the model is in neither list, 1 is
            // SCANNERNAMES_MAXPAPERSIZE_1 and 2 is SCANNERNAMES_MAXPAPERSIZE_2. The first list is
            // tested first, so a name in both gets table 1. The A4_CARD and FI-5015C tests after
            // the switch apply on top of the chosen table.
            int i = 0;

            if (ScandAllApiUtility.CheckSameString(SCANNERNAMES_MAXPAPERSIZE_1, shortScannername))
            {
                i = 1;
            }
            else if (ScandAllApiUtility.CheckSameString(SCANNERNAMES_MAXPAPERSIZE_2, shortScannername))
            {
                i = 2;
            }

            switch (i)
            {
                // Table 0 has separate sets for the SIPC driver and for other drivers.
                // PAPER_SIZE_CUSTOM is allowed only with the SIPC driver. A6, EXECUTIVE and A4_R
                // are allowed only with other drivers. Any size outside the chosen set raises
                // 2023.
                case 0:
                    //A3/Ledgerサポート機種以外の機種を指定したが、A3/Ledger用紙を指定した場合、エラー
                    if (this.driverType == (short)DRIVER_TYPE.DRIVER_SIPC)
                    {
                        switch (this.paperSize)
                        {
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A4:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A5:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_LETTER:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A3:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_LEDGER:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_B6:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A5_R:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_LETTER_R:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_B5_R:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A6_R:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_CUSTOM:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A4_CARD:
                                break;
                            default:
                                throw new ScandAllPROException(2023);
                        }
                    }
                    else
                    {
                        switch (this.paperSize)
                        {
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A4:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A5:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_LETTER:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A3:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_LEDGER:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A6:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_B6:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_EXECUTIVE:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A5_R:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A4_R:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_LETTER_R:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_B5_R:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A6_R:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A4_CARD:
                                break;
                            default:
                                throw new ScandAllPROException(2023);
                        }
                    }
                    break;
                // Table 1 also keeps two driver sets. Only the SIPC set has CUSTOM and LONG_PAGE.
                // Only the other-driver set has B5, A6, POSTCARD, EXECUTIVE and A4_R. Both sets
                // include B4, DOUBLE_LETTER, LEGAL, BUSINESS_CARD, B6_R and MAX.
                case 1:
                    //サポート用紙サイズ以外の用紙を指定した場合、エラー
                    if (this.driverType == (short)DRIVER_TYPE.DRIVER_SIPC)
                    {
                        switch (this.paperSize)
                        {
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_B4:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A4:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_DOUBLE_LETTER:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A5:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_LETTER:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A3:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_LEDGER:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_LEGAL:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_B6:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_BUSINESS_CARD:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A5_R:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_LETTER_R:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_B5_R:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A6_R:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_B6_R:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_CUSTOM:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_LONG_PAGE:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_MAX:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A4_CARD:
                                break;
                            default:
                                throw new ScandAllPROException(2023);
                        }
                    }
                    else
                    {
                        switch (this.paperSize)
                        {
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_B4:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A4:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_DOUBLE_LETTER:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A5:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_LETTER:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A3:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_LEDGER:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_B5:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_LEGAL:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A6:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_B6:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_POSTCARD:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_BUSINESS_CARD:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_EXECUTIVE:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A5_R:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A4_R:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_LETTER_R:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_B5_R:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A6_R:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_B6_R:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_MAX:
                            case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A4_CARD:
                                break;
                            default:
                                throw new ScandAllPROException(2023);
                        }
                    }
                    break;
                // Table 2 models accept only A3 and A4_CARD, whatever the driver.
                case 2:
                    if (this.paperSize != (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A3
                        && this.paperSize != (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A4_CARD)
                        throw new ScandAllPROException(2023);
                    break;
            }
            
            // サポートＡ４カード機種以外の機種を指定したが、「A4用カード」用紙を指定した場合、エラー
            if (this.paperSize == (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A4_CARD
                    && !ScandAllApiUtility.CheckSameString(SCANNERNAMES_CARD, shortScannername))
                throw new ScandAllPROException(2023);

            // FI-5015CはA3/Ledger/A4_R/LetterRサポートしていない為、その用紙を指定した場合、エラー
            if (shortScannername.Equals(SCANNER_NAME_FI_5015C))
            {
                // Only these four sizes are refused for that model; any other size leaves the
                // switch without error, since it has no default.
                switch (this.paperSize)
                {
                    case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A3:
                    case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_LEDGER:
                    case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_A4_R:
                    case (short)BatchProfile.PAPER_SIZE.PAPER_SIZE_LETTER_R:
                        throw new ScandAllPROException(2023);
                }
            }
        }

        // <summary>
        // 給紙方式をチェックする。
        // </summary>
        private void CheckPaperSupply()
        {
            // paperSupply must be a declared PAPER_SUPPLY value, else 2007. Unlike CheckPaperSize,
            // a VRS short name is not mapped to a default model here; it skips every remaining
            // rule.
            if (!Enum.IsDefined(typeof(PAPER_SUPPLY), this.paperSupply))
                throw new ScandAllPROException(2007);

            string shortScannername = GetShortScannerName();
            if (shortScannername.IndexOf(SCANNER_NAME_KEYWORD_VRS) != -1)
                return;

            // The SIPC driver with a scanner name ending in SCANNER_SIPC allows only
            // PAPER_SUPPLY_AUTO.
            if (this.driverType == (short)DRIVER_TYPE.DRIVER_SIPC
                && this.scannerName.EndsWith(SCANNER_SIPC) 
                && this.paperSupply != (short)BatchProfile.PAPER_SUPPLY.PAPER_SUPPLY_AUTO)
                throw new ScandAllPROException(2025);

            // i selects the supply rule. The four lists are tested in order and the first match
            // wins, so a name in several lists gets the lowest number; 0 means no list matched.
            int i = 0;

            if (ScandAllApiUtility.CheckSameString(SCANNERNAMES_PAPERSUPPLY1, shortScannername))
            {
                i = 1;
            }
            else if (ScandAllApiUtility.CheckSameString(SCANNERNAMES_PAPERSUPPLY2, shortScannername))
            {
                i = 2;
            }
            else if (ScandAllApiUtility.CheckSameString(SCANNERNAMES_PAPERSUPPLY3, shortScannername))
            {
                i = 3;
            }
            else if (ScandAllApiUtility.CheckSameString(SCANNERNAMES_PAPERSUPPLY4, shortScannername))
            {
                i = 4;
            }

            switch (i)
            {
                // Unlisted models accept AUTO, LTAS, SQU and REVERSE; anything else, such as OPT,
                // raises 2025.
                case 0:
                    // サポート給紙方式以外の機種を指定したが、「定型外サイズ分割送信」を指定した場合、エラー
                    if (this.paperSupply != (short)BatchProfile.PAPER_SUPPLY.PAPER_SUPPLY_AUTO
                        && this.paperSupply != (short)BatchProfile.PAPER_SUPPLY.PAPER_SUPPLY_LTAS
                        && this.paperSupply != (short)BatchProfile.PAPER_SUPPLY.PAPER_SUPPLY_SQU
                        && this.paperSupply != (short)BatchProfile.PAPER_SUPPLY.PAPER_SUPPLY_REVERSE)
                        throw new ScandAllPROException(2025);
                    break;
                // Table 1 accepts the same four values as unlisted models, plus OPT.
                case 1:
                    if (this.paperSupply != (short)BatchProfile.PAPER_SUPPLY.PAPER_SUPPLY_AUTO
                        && this.paperSupply != (short)BatchProfile.PAPER_SUPPLY.PAPER_SUPPLY_LTAS
                        && this.paperSupply != (short)BatchProfile.PAPER_SUPPLY.PAPER_SUPPLY_SQU
                        && this.paperSupply != (short)BatchProfile.PAPER_SUPPLY.PAPER_SUPPLY_REVERSE
                        && this.paperSupply != (short)BatchProfile.PAPER_SUPPLY.PAPER_SUPPLY_OPT)
                        throw new ScandAllPROException(2025);
                    break;
                // Tables 2 and 3 accept the same three values: AUTO, LTAS and OPT.
                case 2:
                    if (this.paperSupply != (short)BatchProfile.PAPER_SUPPLY.PAPER_SUPPLY_AUTO
                        && this.paperSupply != (short)BatchProfile.PAPER_SUPPLY.PAPER_SUPPLY_LTAS
                        && this.paperSupply != (short)BatchProfile.PAPER_SUPPLY.PAPER_SUPPLY_OPT)
                        throw new ScandAllPROException(2025);
                    break;
                case 3:
                    if (this.paperSupply != (short)BatchProfile.PAPER_SUPPLY.PAPER_SUPPLY_AUTO
                        && this.paperSupply != (short)BatchProfile.PAPER_SUPPLY.PAPER_SUPPLY_LTAS
                        && this.paperSupply != (short)BatchProfile.PAPER_SUPPLY.PAPER_SUPPLY_OPT)
                        throw new ScandAllPROException(2025);
                    break;
                // Table 4 is the narrowest and accepts only AUTO and OPT.
                case 4:
                    if (this.paperSupply != (short)BatchProfile.PAPER_SUPPLY.PAPER_SUPPLY_AUTO
                       && this.paperSupply != (short)BatchProfile.PAPER_SUPPLY.PAPER_SUPPLY_OPT)
                        throw new ScandAllPROException(2025);
                    break;
            }
        }

        // <summary>
        // 解像度をチェックする。
        // </summary>
        private void CheckResolution()
        {
            // A resolution of 0 skips the range check. Any other value must lie within
            // RESOLUTION_MIN to RESOLUTION_MAX, both bounds included; for example, RESOLUTION_MAX
            // + 1 raises 2008.
            if (this.resolution == 0) return;

            if (this.resolution < RESOLUTION_MIN || this.resolution > RESOLUTION_MAX)
                throw new ScandAllPROException(2008);
        }

        /// <summary>
        /// 保存先フォルダをチェックする。(1024バイト)
        /// </summary>
        private void CheckFolderName()
        {
            // Only spaces are trimmed, and the trimmed value is stored back before any test.
            this.folderName = this.folderName.Trim(' ');
            if (String.IsNullOrEmpty(this.folderName))
                throw new ScandAllPROException(2032);
            // Fewer than three characters cannot hold a drive root such as "D:\" or a double
            // backslash followed by a server name, so such a value is refused up front.
            if (this.folderName.Length < 3)
                throw new ScandAllPROException(2032);

            String driveOrServer = null;
            try
            {
                // A value starting with a backslash must start with two. driveOrServer is then
                // everything up to the next backslash at or after index 2; for example
                // \\srv\share\scan gives \\srv. If no later backslash exists, IndexOf returns -1
                // and Substring throws, which the catch turns into 2032.
                if (folderName.StartsWith("\\"))
                {
                    char c = folderName[1];
                    // ドライブの先頭は "\\"
                    if ((!c.Equals('\\')))
                        throw new ScandAllPROException(2032);
                    // ドライブ名取得
                    driveOrServer = folderName.Substring(0, folderName.IndexOf('\\', 2));
                }
                else
                {
                    // ドライブ名取得
                    driveOrServer = folderName.Substring(0, 3);
                }
            }
            catch (Exception)
            {
                // Every failure in the try block is rethrown as a new 2032, including the
                // ScandAllPROException thrown for a missing second backslash.
                throw new ScandAllPROException(2032);
            }

            // A non-backslash value whose three-character root does not exist is accepted only if
            // Uri parses it as UNC and that root does not end with a backslash. For example,
            // D:\scan on a machine without drive D parses as a non-UNC file URI and gives 2032. A
            // string Uri cannot parse also gives 2032, while the 2032 thrown inside the try passes
            // through unchanged.
            if ((!folderName.StartsWith("\\")) && (!Directory.Exists(driveOrServer)))
            {
                try
                {
                    Uri result = new Uri(folderName);
                    Boolean isServer = result.IsUnc;
                    if (!isServer)
                        throw new ScandAllPROException(2032);
                    // 該当サーバーまで"/"の場合、文字数が3以下で存在しないと判断
                    if (driveOrServer.EndsWith("\\"))
                        throw new ScandAllPROException(2032);
                }
                catch (UriFormatException)
                {
                    throw new ScandAllPROException(2032);
                }
            }

            // path is the part after the root; for example, D:\scan\out\ leaves scan\out\.
            String path = folderName.Substring(driveOrServer.Length);
            // Windows予約文字と文字数チェック
            path.TrimEnd('\\');
            // Any character from PATH_INVALID_CHARS anywhere in that remainder raises 2032; the
            // root part is not searched.
            foreach (char c in PATH_INVALID_CHARS)
            {
                if (path.IndexOf(c) >= 0)
                    throw new ScandAllPROException(2032);
            }

            // savePath is rebuilt from the space-trimmed root plus each non-empty, space-trimmed
            // segment, joined by single backslashes. For example, D:\ a\\b\ splits into " a", ""
            // and "b"; the empty segment is skipped, giving D:\a\b, and the trailing backslash is
            // restored below as D:\a\b\.
            String savePath = driveOrServer;
            savePath = savePath.Trim(' ');
            path = path.TrimEnd('\\');
            String[] directories = path.Split('\\');
            foreach (String directory in directories)
            {
                if (directory.Length == 0)
                    continue;
                String tmp = directory.Trim(' ');
                if (!String.IsNullOrEmpty(tmp))
                    if (String.IsNullOrEmpty(savePath))
                        savePath = tmp;
                    else
                    {
                        savePath = savePath.TrimEnd('\\');
                        savePath = savePath + '\\' + tmp;
                    }
                // Device names are tested on the part of a segment before its first dot, so a
                // segment name.ext is compared as NAME against each entry of
                // arrayWindowsDeviceWord after trimming and uppercasing.
                int i = tmp.IndexOf(".");
                if (i != -1)
                    tmp = tmp.Substring(0, i);
                foreach (String deviceWord in arrayWindowsDeviceWord)
                    if (tmp.Trim(' ').ToUpper().CompareTo(deviceWord) == 0)
                        throw new ScandAllPROException(2032);
            }
            //ファイルパスの末尾が"\"の場合、"\"追加
            if (this.folderName.EndsWith("\\"))
                savePath = savePath + '\\';
            // folderName now holds the rebuilt path, so later code sees the normalized form rather
            // than the input text.
            this.folderName = savePath;

            // 保存先ディレクトリ作成
            if (!Directory.Exists(this.folderName))
            {
				// Directory.CreateDirectory also creates missing parent directories. Any failure
				// is wrapped as 2032 with the original exception kept as the inner exception.
				try
                {
                    Directory.CreateDirectory(this.folderName);
                }
                catch (Exception ex)
                {
                    throw new ScandAllPROException(2032, ex);
                }
            }

            //カラー/モノクロ分離の場合のみ、裏のフォルダをチェック
            if (this.doOutputSimultaneously || this.doAutomaticDetection)
            {
                // The second folder goes through the same steps with code 2033 and is written back
                // to subFolderName. Without either output option it is neither checked, trimmed
                // nor created.
                this.subFolderName = this.subFolderName.Trim(' ');
                if (String.IsNullOrEmpty(this.subFolderName))
                    throw new ScandAllPROException(2033);
                if (this.subFolderName.Length < 3)
                    throw new ScandAllPROException(2033);

                driveOrServer = null;
                try
                {
                    // Same root extraction as for folderName: a leading backslash needs a second
                    // one and ends at the next backslash, otherwise the first three characters are
                    // used.
                    if (subFolderName.StartsWith("\\"))
                    {
                        // ドライブの先頭は "\\"
                        if ((!subFolderName[1].Equals('\\')))
                            throw new ScandAllPROException(2033);
                        // ドライブ名取得
                        driveOrServer = subFolderName.Substring(0, subFolderName.IndexOf('\\', 2));
                    }
                    else
                    {
                        // ドライブ名取得
                        driveOrServer = subFolderName.Substring(0, 3);
                    }
                }
                catch (Exception)
                {
                    throw new ScandAllPROException(2033);
                }

                // Same UNC fallback for a three-character root that does not exist, raising 2033
                // instead of 2032.
                if ((!subFolderName.StartsWith("\\")) && (!Directory.Exists(driveOrServer)))
                {
                    try
                    {
                        Uri result = new Uri(subFolderName);
                        Boolean isServer = result.IsUnc;
                        if (!isServer)
                            throw new ScandAllPROException(2033);
                        // 該当サーバーまで"/"の場合、文字数が3以下で存在しないと判断
                        if (driveOrServer.EndsWith("\\"))
                            throw new ScandAllPROException(2033);
                    }
                    catch (UriFormatException)
                    {
                        throw new ScandAllPROException(2033);
                    }
                }

                // The remainder after the root is searched for PATH_INVALID_CHARS and then split
                // into segments, as for the main folder.
                path = subFolderName.Substring(driveOrServer.Length);
                // Windows予約文字と文字数チェック
                path.TrimEnd('\\');
                foreach (char c in PATH_INVALID_CHARS)
                {
                    if (path.IndexOf(c) >= 0)
                        throw new ScandAllPROException(2033);
                }

                // The path is rebuilt segment by segment and device names are rejected, exactly as
                // for folderName above.
                savePath = driveOrServer;
                savePath = savePath.Trim(' ');
                path = path.TrimEnd('\\');
                directories = path.Split('\\');
                foreach (String directory in directories)
                {                    
                    if (directory.Length == 0)
                        continue;
                    String tmp = directory.Trim(' ');
                    if (!String.IsNullOrEmpty(tmp))
                        if (String.IsNullOrEmpty(savePath))
                            savePath = tmp;
                        else
                        {
                            savePath = savePath.TrimEnd('\\');
                            savePath = savePath + '\\' + tmp;
                        }
                    int i = tmp.IndexOf(".");
                    if (i != -1)
                        tmp = tmp.Substring(0, i);
                    foreach (string deviceWord in arrayWindowsDeviceWord)
                        if (tmp.Trim(' ').ToUpper().CompareTo(deviceWord) == 0)
                            throw new ScandAllPROException(2033);
                }
                //ファイルパスの末尾が"\"の場合、"\"追加
                if (this.subFolderName.EndsWith("\\"))
                    savePath = savePath + '\\';
                // subFolderName is overwritten with the rebuilt path, including a trailing
                // backslash when the input had one.
                this.subFolderName = savePath;

                // 保存先ディレクトリ作成
                if (!Directory.Exists(this.subFolderName))
                {
    				// A missing second folder is created; a failure is wrapped as 2033 with the
    				// original exception as the inner one.
    				try
                    {
                        Directory.CreateDirectory(this.subFolderName);
                    }
                    catch (Exception ex)
                    {
                        throw new ScandAllPROException(2033, ex);
                    }
                }
            }
        }

        /// <summary>
        /// 保存ファイルフォーマットをチェックする。
        /// </summary>
        private void CheckFileFormat()
        {
            // The main-side settings are checked first, so an error in them is reported before any
            // error in the sub settings.
            CheckColorFileFormat();
            CheckMonoFileFormat();
        }

        /// <summary>
        /// 保存ファイルフォーマットをチェックする。(表用)
        /// </summary>
        private void CheckColorFileFormat()
        {
            // Three declared-enum tests, each with its own code (2009, 2010, 2011), run before the
            // combination rules.
            if (!Enum.IsDefined(typeof(FILE_FORMAT), this.fileFormat))
                throw new ScandAllPROException(2009);
            if (!Enum.IsDefined(typeof(BatchProfile.COLOR_FORMAT), this.colorFormat))
                throw new ScandAllPROException(2010);
            if (!Enum.IsDefined(typeof(BatchProfile.COMPRESSION_TYPE), this.compressionType))
                throw new ScandAllPROException(2011);

            // Monochrome main output cannot be combined with either output option.
            if (this.colorFormat == (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_MONOCHROME)
            {
                if (this.doAutomaticDetection || this.doOutputSimultaneously)
                    throw new ScandAllPROException(2027);
            }

            // The switch applies a matrix of file format, then allowed color formats, then allowed
            // compression types. An unlisted color format raises 2027 (2010 for TIFF), a wrong
            // compression type raises 2028, and a file format with no case raises 2026.
            switch (this.fileFormat)
            {
                case (short)BatchProfile.FILE_FORMAT.FILE_FORMAT_BMP:
                    switch (this.colorFormat)
                    {
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_COLOR:
                            // Color BMP, like color JPEG, PNG and PDF, requires compressionType to
                            // equal the constant SCHEMA_DIGIT_MAX.
                            if (this.compressionType != SCHEMA_DIGIT_MAX)
                                throw new ScandAllPROException(2028);
                            break;
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_MONOCHROME:
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_GRAY32:
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_GRAY256:
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_COLOR8:
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_COLOR16:
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_COLOR256:
                            // Monochrome, grayscale and indexed color BMP all require
                            // COMPRESSION_TYPE_NONE.
                            if (this.compressionType != (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_NONE)
                                throw new ScandAllPROException(2028);
                            break;
                        default:
                            throw new ScandAllPROException(2027);
                    }
                    break;
                case (short)BatchProfile.FILE_FORMAT.FILE_FORMAT_TIFF:
                case (short)BatchProfile.FILE_FORMAT.FILE_FORMAT_TIFF_MULTI_PAGE:
                    // Single-page and multi-page TIFF share one rule set. Color TIFF allows NONE
                    // or TIFF_JPEG.
                    switch (this.colorFormat)
                    {
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_COLOR:
                            if (!(this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_NONE
                                || this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_JPEG))
                                throw new ScandAllPROException(2028);
                            break;
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_MONOCHROME:
                            // Monochrome TIFF has the widest choice: NONE, the three G3 variants,
                            // MMR, MH or Deflate.
                            if (!(this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_NONE
                                || this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_G3_1D
                                || this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_G3_2D
                                || this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_G3_FAX2D
                                || this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_MMR
                                || this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_MH
                                || this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_Deflate))
                                throw new ScandAllPROException(2028);
                            break;
                        // GRAY16 and GRAY accept only TIFF_MMR, with no uncompressed option.
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_GRAY16:
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_GRAY:
                            if (this.compressionType != (short)COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_MMR)
                                throw new ScandAllPROException(2028);
                            break;
                        // GRAY32 allows NONE, MMR, MH or Deflate.
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_GRAY32:
                            if (!(this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_NONE
                                || this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_MMR
                                || this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_MH
                                || this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_Deflate))
                                throw new ScandAllPROException(2028);
                            break;
                        // GRAY256 allows NONE, MH, Deflate or PDF_FLATE.
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_GRAY256:
                            if (!(this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_NONE
                                || this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_MH
                                || this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_Deflate
                                || this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_PDF_FLATE))
                                throw new ScandAllPROException(2028);
                            break;
                        // COLOR8 and COLOR16 allow NONE, MH or Deflate.
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_COLOR8:
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_COLOR16:
                            if (!(this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_NONE
                                || this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_MH
                                || this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_Deflate))
                                throw new ScandAllPROException(2028);
                            break;
                        // COLOR256 allows NONE, Deflate, PDF_FLATE or PDF_DCT.
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_COLOR256:
                            if (!(this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_NONE
                                || this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_Deflate
                                || this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_PDF_FLATE
                                || this.compressionType == (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_PDF_DCT))
                                throw new ScandAllPROException(2028);
                            break;
                        // For TIFF, an unlisted color format raises 2010 rather than the 2027 used
                        // by the other formats.
                        default:
                            throw new ScandAllPROException(2010);
                    }
                    break;
                // JPEG accepts only COLOR and COLOR256, and COLOR256 requires PDF_JBIG_SHARED.
                case (short)BatchProfile.FILE_FORMAT.FILE_FORMAT_JPEG:
                    switch (this.colorFormat)
                    {
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_COLOR:
                            if (this.compressionType != SCHEMA_DIGIT_MAX)
                                throw new ScandAllPROException(2028);
                            break;
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_COLOR256:
                            if (this.compressionType != (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_PDF_JBIG_SHARED)
                                throw new ScandAllPROException(2028);
                            break;
                        default:
                            throw new ScandAllPROException(2027);
                    }
                    break;
                // PNG accepts COLOR, GRAY256 with PDF_FLATE, and COLOR256 with PDF_FLATE or
                // PDF_DCT.
                case (short)BatchProfile.FILE_FORMAT.FILE_FORMAT_PNG:
                    switch (this.colorFormat)
                    {
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_COLOR:
                            if (this.compressionType != SCHEMA_DIGIT_MAX)
                                throw new ScandAllPROException(2028);
                            break;
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_GRAY256:
                            if (this.compressionType != (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_PDF_FLATE)
                                throw new ScandAllPROException(2028);
                            break;
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_COLOR256:
                            if (this.compressionType != (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_PDF_FLATE
                                && this.compressionType != (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_PDF_DCT)
                                throw new ScandAllPROException(2028);
                            break;
                        default:
                            throw new ScandAllPROException(2027);
                    }
                    break;
                // All four PDF formats share one rule set: monochrome needs TIFF_G3_1D, and
                // GRAY256 and COLOR256 need PDF_FLATE.
                case (short)BatchProfile.FILE_FORMAT.FILE_FORMAT_PDF:
                case (short)BatchProfile.FILE_FORMAT.FILE_FORMAT_PDF_MULTI_PAGE:
                case (short)BatchProfile.FILE_FORMAT.FILE_FORMAT_PDF_SIGNATURE:
                case (short)BatchProfile.FILE_FORMAT.FILE_FORMAT_PDF_ENCRYPT_PRINT:
                    switch (this.colorFormat)
                    {
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_COLOR:
                            if (this.compressionType != SCHEMA_DIGIT_MAX)
                                throw new ScandAllPROException(2028);
                            break;
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_MONOCHROME:
                            if (this.compressionType != (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_G3_1D)
                                throw new ScandAllPROException(2028);
                            break;
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_GRAY256:
                        case (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_COLOR256:
                            if (this.compressionType != (short)BatchProfile.COMPRESSION_TYPE.COMPRESSION_TYPE_PDF_FLATE)
                                throw new ScandAllPROException(2028);
                            break;
                        default:
                            throw new ScandAllPROException(2027);
                    }
                    break;
                default:
                    throw new ScandAllPROException(2026);
            }

            // Monochrome main output is refused with 2027 whenever either output option is set,
            // whichever file format passed the switch.
            if (this.colorFormat == (short)BatchProfile.COLOR_FORMAT.COLOR_FORMAT_MONOCHROME)
            {
                if (this.doOutputSimultaneously || this.doAutomaticDetection)
                    throw new ScandAllPROException(2027);
            }
        }

        /// <summary>
        /// 保存ファイルフォーマットをチェックする。（裏用）
        /// </summary>
        private void CheckMonoFileFormat()
        {
            //２種類同時出力の場合にチェックする
            if (!this.doOutputSimultaneously && !this.doAutomaticDetection)
                return;

            // The sub fields get their own codes for undeclared values: 2013 for file format, 2014
            // for color format and 2015 for compression.
            if (!Enum.IsDefined(typeof(FILE_FORMAT), this.subFileFormat))
                throw new ScandAllPROException(2013);
            if (!Enum.IsDefined(typeof(COLOR_FORMAT), this.subColorFormat))
                throw new ScandAllPROException(2014);
            if (!Enum.IsDefined(typeof(COMPRESSION_TYPE), this.subCompressionType))
                throw new ScandAllPROException(2015);

            // The sub side allows only COLOR and MONOCHROME and only the BMP, TIFF and PDF
            // families. A JPEG, PNG or other sub format raises 2060, an unlisted color format
            // raises 2061, and a wrong compression type raises 2062.
            switch (this.subFileFormat)
            {
                case (short)FILE_FORMAT.FILE_FORMAT_BMP:
                    switch (this.subColorFormat)
                    {
                        case (short)COLOR_FORMAT.COLOR_FORMAT_COLOR:
                            if (this.subCompressionType != SCHEMA_DIGIT_MAX)
                                throw new ScandAllPROException(2062);
                            break;
                        case (short)COLOR_FORMAT.COLOR_FORMAT_MONOCHROME:
                            if (this.subCompressionType != (short)COMPRESSION_TYPE.COMPRESSION_TYPE_NONE)
                                throw new ScandAllPROException(2062);
                            break;
                        default:
                            throw new ScandAllPROException(2061);
                    }
                    break;
                case (short)FILE_FORMAT.FILE_FORMAT_TIFF:
                case (short)FILE_FORMAT.FILE_FORMAT_TIFF_MULTI_PAGE:
                    switch (this.subColorFormat)
                    {
                        case (short)COLOR_FORMAT.COLOR_FORMAT_COLOR:
                            // Sub TIFF uses the same compression choices as main TIFF for color
                            // and monochrome.
                            if (!(this.subCompressionType == (short)COMPRESSION_TYPE.COMPRESSION_TYPE_NONE
                                || this.subCompressionType == (short)COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_JPEG))
                                throw new ScandAllPROException(2062);
                            break;
                        case (short)COLOR_FORMAT.COLOR_FORMAT_MONOCHROME:
                            if (!(this.subCompressionType == (short)COMPRESSION_TYPE.COMPRESSION_TYPE_NONE
                                || this.subCompressionType == (short)COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_G3_1D
                                || this.subCompressionType == (short)COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_G3_2D
                                || this.subCompressionType == (short)COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_G3_FAX2D
                                || this.subCompressionType == (short)COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_MMR
                                || this.subCompressionType == (short)COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_MH
                                || this.subCompressionType == (short)COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_Deflate))
                                throw new ScandAllPROException(2062);
                            break;
                        default:
                            throw new ScandAllPROException(2061);
                    }
                    break;
                case (short)FILE_FORMAT.FILE_FORMAT_PDF:
                case (short)FILE_FORMAT.FILE_FORMAT_PDF_MULTI_PAGE:
                case (short)FILE_FORMAT.FILE_FORMAT_PDF_SIGNATURE:
                case (short)FILE_FORMAT.FILE_FORMAT_PDF_ENCRYPT_PRINT:
                    switch (this.subColorFormat)
                    {
                        case (short)COLOR_FORMAT.COLOR_FORMAT_COLOR:
                            if (this.subCompressionType != SCHEMA_DIGIT_MAX)
                                throw new ScandAllPROException(2062);
                            break;
                        case (short)COLOR_FORMAT.COLOR_FORMAT_MONOCHROME:
                            if (this.subCompressionType != (short)COMPRESSION_TYPE.COMPRESSION_TYPE_TIFF_G3_1D)
                                throw new ScandAllPROException(2062);
                            break;
                        default:
                            throw new ScandAllPROException(2061);
                    }

                    // Plain PDF or PDF multi page on one side cannot be paired with PDF_SIGNATURE
                    // or PDF_ENCRYPT_PRINT on the other, in either direction. A main format
                    // outside the PDF family is not limited by this test, and PDF_SIGNATURE paired
                    // with PDF_ENCRYPT_PRINT passes.
                    if (this.subFileFormat == (short)FILE_FORMAT.FILE_FORMAT_PDF || this.subFileFormat == (short)FILE_FORMAT.FILE_FORMAT_PDF_MULTI_PAGE)
                    {
                        if (this.fileFormat == (short)FILE_FORMAT.FILE_FORMAT_PDF_SIGNATURE || this.fileFormat == (short)FILE_FORMAT.FILE_FORMAT_PDF_ENCRYPT_PRINT)
                            throw new ScandAllPROException(2060);
                    }
                    else if (this.subFileFormat == (short)FILE_FORMAT.FILE_FORMAT_PDF_SIGNATURE || this.subFileFormat == (short)FILE_FORMAT.FILE_FORMAT_PDF_ENCRYPT_PRINT)
                    {
                        if (this.fileFormat == (short)FILE_FORMAT.FILE_FORMAT_PDF || this.fileFormat == (short)FILE_FORMAT.FILE_FORMAT_PDF_MULTI_PAGE)
                            throw new ScandAllPROException(2060);
                    }
                    break;
                default:
                    throw new ScandAllPROException(2060);
            }


        }

        /// <summary>
        /// JPEG 画質コードチェック。
        /// </summary>
        private void CheckJPEGQuality()
        {
            // jpegQuality only has to be a declared JPEG_QUALITY value; it is not tied to the file
            // format here.
            if (!Enum.IsDefined(typeof(JPEG_QUALITY), this.jpegQuality))
                throw new ScandAllPROException(2012);
        }

        /// <summary>
        ///  ファイルチェック
        /// </summary>
        private void CheckFileName()
        {
            // ファイル名をチェック
            String tmp = this.fileNameOrNameSchema.Trim(' ');
            // The empty test uses a trimmed copy, so a name made only of spaces raises 2030.
            // Trim(' ') removes spaces only, not tabs or other whitespace.
            if (String.IsNullOrEmpty(tmp))
                throw new ScandAllPROException(2030);

            // When doUseNameRule is set, the text is treated as a naming schema and only the empty
            // test applies; invalid characters and device names are not checked.
            if (!this.doUseNameRule)
            {
                // The stored name is trimmed before the character scan, so leading or trailing
                // spaces never count as invalid.
                this.fileNameOrNameSchema = this.fileNameOrNameSchema.Trim(' ');

                foreach (char c in FILE_INVALID_CHARS)
                {
                    if (this.fileNameOrNameSchema.IndexOf(c) >= 0)
                        throw new ScandAllPROException(2030);
                }

                // As in CheckFolderName, the part before the first dot is compared with each entry
                // of arrayWindowsDeviceWord after uppercasing.
                int i = tmp.IndexOf(".");
                if (i != -1)
                    tmp = tmp.Substring(0, i);
                foreach (string deviceWord in arrayWindowsDeviceWord)
                    if (tmp.Trim(' ').ToUpper().CompareTo(deviceWord) == 0)
                        throw new ScandAllPROException(2030);
            }

            //カラー/モノクロ分離の場合のみ、裏側のファイル名をチェック
            if (this.doOutputSimultaneously || this.doAutomaticDetection)
            {
                // The sub name follows the same rules with code 2034. Whether it is treated as a
                // schema is decided by doSubUseNameRule, independently of doUseNameRule.
                tmp = this.subFileNameOrNameSchema.Trim(' ');
                if (String.IsNullOrEmpty(tmp))
                    throw new ScandAllPROException(2034);

                if (!this.doSubUseNameRule)
                {
                    this.subFileNameOrNameSchema = this.subFileNameOrNameSchema.Trim(' ');
                    foreach (char c in FILE_INVALID_CHARS)
                    {
                        if (this.subFileNameOrNameSchema.IndexOf(c) >= 0)
                            throw new ScandAllPROException(2034);
                    }

                    // The sub-side device name test also uses only the part before the first dot
                    // of the trimmed name.
                    int i = tmp.IndexOf(".");
                    if (i != -1)
                        tmp = tmp.Substring(0, i);
                    foreach (string deviceWord in arrayWindowsDeviceWord)
                        if (tmp.Trim(' ').ToUpper().CompareTo(deviceWord) == 0)
                            throw new ScandAllPROException(2034);
                }
            }
        }

    }
}
