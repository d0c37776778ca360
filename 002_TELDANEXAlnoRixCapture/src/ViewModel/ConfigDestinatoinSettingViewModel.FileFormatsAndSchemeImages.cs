/*
 * Works out which pixel depths a release configuration produces for three output slots (One, Two,
 * Three) and turns that into per-slot file-format and compression choice lists, along with the
 * saved selections within them. SetFileProperties reads the front entry and, when present, the
 * back entry of ReleaseSettingsInfo. From them it records the pixel kinds shown as front and back
 * icons, whether each slot counts as duplex, and a per-slot pixel key plus multi-color flag.
 * SetFileFormatAndCompression must run afterwards: it feeds those keys into GetFileFormatList,
 * GetFileFormatValueList and GetCompressionList and locates the profile's saved format and
 * compression in the results. Bound properties expose the outcome to the view, and the slot-one
 * format index setter writes the user's choice back into m_UsingdocumentProfileInfo, reverting it
 * when CheckPdfAndPdfAExist reports true. All state is shared through fields of the partial class
 * rather than passed between methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using TELDANEX.AlnoRix.Capture;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using Properties = TELDANEX.AlnoRix.Capture.Properties;
using PSC_Proc = TELDANEX.AlnoRix.Capture.Proc;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ConfigDestinatoinSettingViewModel : WorkspaceViewModel
    {
        #region private

        /// <summary>
        /// FileFormatList - 获取
        /// </summary>
        private List<DocumentTypeBean.FILE_FORMAT> GetFileFormatValueList(DocumentTypeBean.PIXEL_TYPE_KIND pixelType, bool MultiColor)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // Starts empty so that any pixel kind other than the three handled below (for example
            // AUTOCOLOR_DETECT or MULTI_IMAGE) yields a list with no entries; FindIndex on it then
            // returns -1.
            List<DocumentTypeBean.FILE_FORMAT> fileFormatValueList = new List<DocumentTypeBean.FILE_FORMAT>();
            // The pixel kind picks a depth family and MultiColor picks between its two lists, for
            // six possible results in all; for example GRAY8 with MultiColor true returns
            // fileFormatvaluewithoutMultiff8bit.
            switch (pixelType)
            {
                //黑白。
                case DocumentTypeBean.PIXEL_TYPE_KIND.BIN:
                    {
                        // MultiColor is true when the slot mixes more than one depth, as
                        // SetFileProperties derives it; in that case the "withoutMultiff" variant
                        // of the family is returned instead of the plain one.
                        if (MultiColor)
                        {
                            fileFormatValueList = fileFormatvaluewithoutMultiffMonochro;
                        }
                        else
                        {
                            fileFormatValueList = fileFormatvalueMonochro;
                        }
                    }
                    break;

                case DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8:
                    {
                        if (MultiColor)
                        {
                            fileFormatValueList = fileFormatvaluewithoutMultiff8bit;
                        }
                        else
                        {
                            fileFormatValueList = fileFormatvalue8bit;
                        }

                    }
                    break;

                case DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24:
                    {
                        if (MultiColor)
                        {
                            fileFormatValueList = fileFormatvaluewithoutMultiff24bit;
                        }
                        else
                        {
                            fileFormatValueList = fileFormatvalue24bit;
                        }

                    }
                    break;

            }
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return fileFormatValueList;
        }

        /// <summary>
        /// FileFormatList - 获取
        /// </summary>
        private List<IconData> GetFileFormatList(DocumentTypeBean.PIXEL_TYPE_KIND pixelType, bool MultiColor)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // Mirrors GetFileFormatValueList case for case. The index found in the value list is
            // exposed as the selection next to SharpOneFileFormatList, so for a given key and
            // MultiColor the two lists are expected to line up entry by entry; any change to one
            // switch needs the same change in the other.
            List<IconData> fileFormatList = new List<IconData>();
            switch (pixelType)
            {
                //黑白。
                case DocumentTypeBean.PIXEL_TYPE_KIND.BIN:
                    {
                        if (MultiColor)
                        {
                            fileFormatList = fileFormatwithoutMultiffMonochro;
                        }
                        else
                        {
                            fileFormatList = fileFormatMonochro;
                        }
                    }
                    break;

                case DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8:
                    {
                        if (MultiColor)
                        {
                            fileFormatList = fileFormatwithoutMultiff8bit;
                        }
                        else
                        {
                            fileFormatList = fileFormat8bit;
                        }
                    }
                    break;

                case DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24:
                    {
                        if (MultiColor)
                        {
                            fileFormatList = fileFormatwithoutMultiff24bit;
                        }
                        else
                        {
                            fileFormatList = fileFormat24bit;
                        }
                    }
                    break;

            }

            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return fileFormatList;
        }

        ///<summary>
        /// SetFileProperties - 设置文件属性。
        ///</summary>
        ///<description>
        /// 参数1:scanDataMgr.getReleaseSettingsInfo()
        ///</description>
        private void SetFileProperties(ReleaseSettingsInfo releaseSettingsInfo, DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode)
        {
            // Entry 0 of ReleaseSettingsInfoList is handled as the front and entry 1, when exactly
            // two entries exist, as the back. Each side either spreads its output kinds over the
            // three slots by position (auto-color mode) or puts all of them into slot one. The
            // collected flags then set the per-slot duplex flags, the front/back icon kinds and
            // the file-format key and multi-color flag for each slot.
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            //true: 黑白
            bool sharpMono = false;
            //true: 灰色
            bool sharpGray = false;
            //true: 彩色
            bool sharpColor = false;

            //true: 黑白
            bool sharpMono2 = false;
            //true: 灰色
            bool sharpGray2 = false;
            //true: 彩色
            bool sharpColor2 = false;

            // Each numbered triple of flags belongs to one slot (no suffix for slot one, 2 and 3
            // for the others). They are passed by ref to GetPixelColor once for each pixel kind
            // routed to that slot, from either side.
            bool sharpMono3 = false;
            //true: 灰色
            bool sharpGray3 = false;
            //true: 彩色
            bool sharpColor3 = false;

            // 是否存在正面
            bool sharpOneTypeList = false;
            // These two flags and sharpOneTypeList record whether the front supplied an entry for
            // slots One, Two and Three.
            bool sharpTwoTypeList = false;
            bool sharpThreeTypeList = false;

            // 是否存在双面
            bool sharpOneEqualTwoType = false;
            // These two flags and sharpOneEqualTwoType record whether the back supplied an entry
            // for the matching slot; they are combined with the front flags further down.
            bool sharpTwoEqualThreeType = false;
            bool sharpThreeEqualOneType = false;

            // With a null settings object or an empty list nothing below runs, so every slot
            // field, icon kind and duplex flag keeps whatever value it held before this call.
            if (releaseSettingsInfo != null && releaseSettingsInfo.ReleaseSettingsInfoList.Count > 0)
            {
                // Set unconditionally once any entry exists, so the slot-one duplex result below
                // depends only on whether a back entry is present.
                sharpOneTypeList = true;
                //如果上框是自动黑白切换
                if (releaseSettingsInfo.ReleaseSettingsInfoList[0].PixcelTypeKind == DocumentTypeBean.PIXEL_TYPE_KIND.AUTOCOLOR_DETECT
                    || (releaseSettingsInfo.ReleaseSettingsInfoList[0].PixcelTypeKind == DocumentTypeBean.PIXEL_TYPE_KIND.SWITCH_BY_CODE_SHEET
                        && switchByCodeSheetMode == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE))
                {
       
                    // Auto mode (AUTOCOLOR_DETECT, or SWITCH_BY_CODE_SHEET in
                    // AUTOCOLOR_DETECT_STYLE) hands output position 0 to slot one, 1 to slot two
                    // and 2 to slot three. Position 0 is read without a count check, so this
                    // branch expects at least one output entry.
                    FrontPixelSharpOne = releaseSettingsInfo.ReleaseSettingsInfoList[0].OutPutFileInfoList[0];
                    GetPixelColor(ref sharpMono, ref sharpGray, ref sharpColor, FrontPixelSharpOne);
                    if (releaseSettingsInfo.ReleaseSettingsInfoList[0].OutPutFileInfoList.Count >= 2)
                    {
                        FrontPixelSharpTwo = releaseSettingsInfo.ReleaseSettingsInfoList[0].OutPutFileInfoList[1];
                        GetPixelColor(ref sharpMono2, ref sharpGray2, ref sharpColor2, FrontPixelSharpTwo);
                        sharpTwoTypeList = true;
                        // Slot three is filled only when there are exactly three outputs; with two
                        // outputs only slots one and two get front data.
                        if (releaseSettingsInfo.ReleaseSettingsInfoList[0].OutPutFileInfoList.Count == 3)
                        {
                            FrontPixelSharpThree = releaseSettingsInfo.ReleaseSettingsInfoList[0].OutPutFileInfoList[2];
                            GetPixelColor(ref sharpMono3, ref sharpGray3, ref sharpColor3, FrontPixelSharpThree);
                            sharpThreeTypeList = true;
                        }
                    }
                }
                else
                {
                    // Outside auto mode the configured kind itself becomes the slot-one front
                    // icon, and every output kind, however many, is folded into the slot-one
                    // flags.
                    FrontPixelSharpOne = releaseSettingsInfo.ReleaseSettingsInfoList[0].PixcelTypeKind;
                    foreach (DocumentTypeBean.PIXEL_TYPE_KIND sharpOneType in releaseSettingsInfo.ReleaseSettingsInfoList[0].OutPutFileInfoList)
                    {
                        GetPixelColor(ref sharpMono, ref sharpGray, ref sharpColor, sharpOneType);
                    }
                }
                // 存在双面时
                if (releaseSettingsInfo.ReleaseSettingsInfoList.Count == 2)
                {
                    // Only a list of exactly two entries counts as having a back side; a
                    // single-entry list leaves every back flag false.
                    sharpOneEqualTwoType = true;
                    // 当背面取色为自动黑白切换时
                    if (releaseSettingsInfo.ReleaseSettingsInfoList[1].PixcelTypeKind == DocumentTypeBean.PIXEL_TYPE_KIND.AUTOCOLOR_DETECT
                        || (releaseSettingsInfo.ReleaseSettingsInfoList[1].PixcelTypeKind == DocumentTypeBean.PIXEL_TYPE_KIND.SWITCH_BY_CODE_SHEET
                            && switchByCodeSheetMode == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE))
                    {
                        // Same positional spread as the front, but into the Back* icon fields; the
                        // back's outputs accumulate into the same per-slot flags as the front's,
                        // so both sides shape a slot's file format together.
                        BackPixelSharpOne = releaseSettingsInfo.ReleaseSettingsInfoList[1].OutPutFileInfoList[0];
                        GetPixelColor(ref sharpMono, ref sharpGray, ref sharpColor, BackPixelSharpOne);
                        if (releaseSettingsInfo.ReleaseSettingsInfoList[1].OutPutFileInfoList.Count >= 2)
                        {
                            BackPixelSharpTwo = releaseSettingsInfo.ReleaseSettingsInfoList[1].OutPutFileInfoList[1];
                            GetPixelColor(ref sharpMono2, ref sharpGray2, ref sharpColor2, BackPixelSharpTwo);
                            sharpTwoEqualThreeType = true;
                            if (releaseSettingsInfo.ReleaseSettingsInfoList[1].OutPutFileInfoList.Count == 3)
                            {
                                BackPixelSharpThree = releaseSettingsInfo.ReleaseSettingsInfoList[1].OutPutFileInfoList[2];
                                GetPixelColor(ref sharpMono3, ref sharpGray3, ref sharpColor3, BackPixelSharpThree);
                                sharpThreeEqualOneType = true;
                            }
                        }

                    }
                    // 当背面不为自动黑白切换时
                    else
                    {
                        // The non-auto back sends all of its output kinds into the slot-one flags,
                        // merging them with whatever the front contributed.
                        BackPixelSharpOne = releaseSettingsInfo.ReleaseSettingsInfoList[1].PixcelTypeKind;
                        foreach (DocumentTypeBean.PIXEL_TYPE_KIND sharpOneType in releaseSettingsInfo.ReleaseSettingsInfoList[1].OutPutFileInfoList)
                        {
                            GetPixelColor(ref sharpMono, ref sharpGray, ref sharpColor, sharpOneType);
                        }
                    }
                }
                // A slot is duplex only when both sides supplied it. Example: front in auto mode
                // with 2 outputs and back in auto mode with 3 gives One=true, Two=true,
                // Three=false, because the front has no third output.
                m_bFrontAndBackSharpOne = (!sharpOneTypeList) ? false : sharpOneEqualTwoType;
                m_bFrontAndBackSharpTwo = (!sharpTwoTypeList) ? false : sharpTwoEqualThreeType;
                // If only the back supplied slot two, the front icon takes the back's kind, so the
                // simplex view still shows an icon for that slot; the same happens for slot three
                // below.
                if (!sharpTwoTypeList && sharpTwoEqualThreeType)
                {
                    FrontPixelSharpTwo = BackPixelSharpTwo;
                }
                m_bFrontAndBackSharpThree = (!sharpThreeTypeList) ? false : sharpThreeEqualOneType;
                if (!sharpThreeTypeList && sharpThreeEqualOneType)
                {
                    FrontPixelSharpThree = BackPixelSharpThree;
                }

                // The slot-one key depends on the deepest flag set: color is tested first, then
                // gray, and the final else covers mono alone or no flags at all.
                // m_bMultiColorSharpOne is true only when a shallower flag is set alongside the
                // chosen one, e.g. sharpColor with sharpMono gives true, while sharpGray alone
                // gives false.
                if (sharpColor)
                {
                    FileFormatPixelSharpOne = DocumentTypeBean.PIXEL_TYPE_KIND.BIN;
                    if (sharpGray || sharpMono)
                    {
                        m_bMultiColorSharpOne = true;
                    }
                    else
                    {
                        m_bMultiColorSharpOne = false;
                    }
                }
                else if (sharpGray)
                {
                    FileFormatPixelSharpOne = DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8;
                    if (sharpMono)
                    {
                        m_bMultiColorSharpOne = true;
                    }
                    else
                    {
                        m_bMultiColorSharpOne = false;
                    }
                }
                else
                {
                    FileFormatPixelSharpOne = DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24;
                    m_bMultiColorSharpOne = false;
                }
                //如果启用文件名片
                if (m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_bUseOutputFolder)
                {
                    // Slot two's key and multi-color flag are recalculated only when entry 1 of
                    // m_FolderAndSchemaSettingList has its output folder enabled; otherwise they
                    // keep earlier values. This also means that list needs at least three entries.
                    if (sharpColor2)
                    {
                        FileFormatPixelSharpTwo = DocumentTypeBean.PIXEL_TYPE_KIND.BIN;
                        if (sharpGray2 || sharpMono2)
                        {
                            m_bMultiColorSharpTwo = true;
                        }
                        else
                        {
                            m_bMultiColorSharpTwo = false;
                        }
                    }
                    else if (sharpGray2)
                    {
                        FileFormatPixelSharpTwo = DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8;
                        if (sharpMono2)
                        {
                            m_bMultiColorSharpTwo = true;
                        }
                        else
                        {
                            m_bMultiColorSharpTwo = false;
                        }
                    }
                    else
                    {
                        FileFormatPixelSharpTwo = DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24;
                        m_bMultiColorSharpTwo = false;
                    }
                }
                // Same derivation for slot three, gated on entry 2 of the folder-and-schema list.
                if (m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_bUseOutputFolder)
                {
                    if (sharpColor3)
                    {
                        FileFormatPixelSharpThree = DocumentTypeBean.PIXEL_TYPE_KIND.BIN;
                        if (sharpGray3 || sharpMono3)
                        {
                            m_bMultiColorSharpThree = true;
                        }
                        else
                        {
                            m_bMultiColorSharpThree = false;
                        }
                    }
                    else if (sharpGray3)
                    {
                        FileFormatPixelSharpThree = DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8;
                        if (sharpMono3)
                        {
                            m_bMultiColorSharpThree = true;
                        }
                        else
                        {
                            m_bMultiColorSharpThree = false;
                        }
                    }
                    else
                    {
                        FileFormatPixelSharpThree = DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24;
                        m_bMultiColorSharpThree = false;
                    }
                }

            }

            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        
        /// <summary>
        /// SetFileFormatAndCompression - 设置默认格式与压缩方式 List名。
        /// </summary>
        private void SetFileFormatAndCompression()
        {
            // Depends on the key and multi-color flag of each slot having been set beforehand by
            // SetFileProperties. It writes only backing fields and raises no property-change
            // notifications, so the view sees the new lists only when some later notification
            // makes it read them again.
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // Unlike SetFileProperties, slot one is also gated here, on entry 0's output-folder
            // flag; a disabled slot keeps its previous lists and indices.
            if (m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_bUseOutputFolder)
            {
                _sharpOneFileFormatList = GetFileFormatList(FileFormatPixelSharpOne, m_bMultiColorSharpOne);
                _sharpOneFileFormatValueList = GetFileFormatValueList(FileFormatPixelSharpOne, m_bMultiColorSharpOne);
                // FindIndex gives -1 when the saved output type is not in the list for the current
                // key, for example after the depth mix changed; the index is stored as -1 without
                // any fallback.
                this._sharpOneFileFormatIndex = _sharpOneFileFormatValueList.FindIndex(delegate(DocumentTypeBean.FILE_FORMAT fileFormat)
                {
                    return fileFormat == m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_OutputFileType;
                });

                // The compression choices depend on the saved file type as well as the pixel key,
                // so this must run after the format is known. The saved compression is then
                // located the same way, again possibly as -1.
                _sharpOneCompressionList = GetCompressionList(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_OutputFileType, FileFormatPixelSharpOne, m_bMultiColorSharpOne);
                _sharpOneCompressionValueList = GetCompressionValueList(_sharpOneCompressionList);
                this._sharpOneCompressionIndex = _sharpOneCompressionValueList.FindIndex(delegate(DocumentTypeBean.COMPRESSION_TYPE compression)
                {
                    return compression == m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_CompressionType;
                });
            }
            // Same sequence for slot two, reading and matching against entry 1 of the
            // folder-and-schema list.
            if (m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_bUseOutputFolder)
            {
                _sharpTwoFileFormatList = GetFileFormatList(FileFormatPixelSharpTwo, m_bMultiColorSharpTwo);
                _sharpTwoFileFormatValueList = GetFileFormatValueList(FileFormatPixelSharpTwo, m_bMultiColorSharpTwo);
                this._sharpTwoFileFormatIndex = _sharpTwoFileFormatValueList.FindIndex(delegate(DocumentTypeBean.FILE_FORMAT fileFormat)
                {
                    return fileFormat == m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_OutputFileType;
                });

                _sharpTwoCompressionList = GetCompressionList(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_OutputFileType, FileFormatPixelSharpTwo, m_bMultiColorSharpTwo);
                _sharpTwoCompressionValueList = GetCompressionValueList(_sharpTwoCompressionList);
                this._sharpTwoCompressionIndex = _sharpTwoCompressionValueList.FindIndex(delegate(DocumentTypeBean.COMPRESSION_TYPE compression)
                {
                    return compression == m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_CompressionType;
                });

            }

            // Same sequence for slot three, using entry 2.
            if (m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_bUseOutputFolder)
            {
                _sharpThreeFileFormatList = GetFileFormatList(FileFormatPixelSharpThree, m_bMultiColorSharpThree);
                _sharpThreeFileFormatValueList = GetFileFormatValueList(FileFormatPixelSharpThree, m_bMultiColorSharpThree);
                this._sharpThreeFileFormatIndex = _sharpThreeFileFormatValueList.FindIndex(delegate(DocumentTypeBean.FILE_FORMAT fileFormat)
                {
                    return fileFormat == m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_OutputFileType;
                });

                _sharpThreeCompressionList = GetCompressionList(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_OutputFileType, FileFormatPixelSharpThree, m_bMultiColorSharpThree);
                _sharpThreeCompressionValueList = GetCompressionValueList(_sharpThreeCompressionList);
                this._sharpThreeCompressionIndex = _sharpThreeCompressionValueList.FindIndex(delegate(DocumentTypeBean.COMPRESSION_TYPE compression)
                {
                    return compression == m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_CompressionType;
                });
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));

        }

        #endregion

        #region 属性

        /// <summary>
        /// 正面文件夹预览阴影。
        /// </summary>
        public bool SharpOneFolderContextMenuIsOpen
        {
            get
            {
                // The getter ignores _sharpOneFolderContextMenuIsOpen and returns the negation of
                // the view's lost-focus flag; the five sibling properties below follow the same
                // pattern.
                if (view.isbtnMenuFolderLostFoucs == true)
                {
                    return false;
                }
                return true;
            }
            set
            {
                // The stored value is never read back here; raising the notification only makes
                // bindings re-query the getter, which again reflects the view's flag.
                _sharpOneFolderContextMenuIsOpen = value;
                OnPropertyChanged("SharpOneFolderContextMenuIsOpen");
            }
        }

        /// <summary>
        /// 正面文件名预览阴影。
        /// </summary>
        public bool SharpOneFileNameContextMenuIsOpen
        {
            get
            {
                if (view.isbtnMenuFolderLostFoucs == true)
                {
                    return false;
                }
                return true;
            }
            set
            {
                _sharpOneFileNameContextMenuIsOpen = value;
                OnPropertyChanged("SharpOneFileNameContextMenuIsOpen");
            }
        }
        /// <summary>
        /// 名片文件夹预览阴影。
        /// </summary>
        public bool SharpTwoFolderContextMenuIsOpen
        {
            get
            {
                if (view.isbtnMenuFolderLostFoucs == true)
                {
                    return false;
                }
                return true;
            }
            set
            {
                _sharpTwoFolderContextMenuIsOpen = value;
                OnPropertyChanged("SharpTwoFolderContextMenuIsOpen");
            }
        }
        /// <summary>
        /// 名片文件名预览阴影。
        /// </summary>
        public bool SharpTwoFileNameContextMenuIsOpen
        {
            get
            {
                if (view.isbtnMenuFolderLostFoucs == true)
                {
                    return false;
                }
                return true;
            }
            set
            {
                _sharpTwoFileNameContextMenuIsOpen = value;
                OnPropertyChanged("SharpTwoFileNameContextMenuIsOpen");
            }
        }

        public bool SharpThreeFolderContextMenuIsOpen
        {
            get
            {
                if (view.isbtnMenuFolderLostFoucs == true)
                {
                    return false;
                }
                return true;
            }
            set
            {
                _sharpThreeFolderContextMenuIsOpen = value;
                OnPropertyChanged("SharpThreeFolderContextMenuIsOpen");
            }
        }
        public bool SharpThreeFileNameContextMenuIsOpen
        {
            get
            {
                if (view.isbtnMenuFolderLostFoucs == true)
                {
                    return false;
                }
                return true;
            }
            set
            {
                _sharpThreeFileNameContextMenuIsOpen = value;
                OnPropertyChanged("SharpThreeFileNameContextMenuIsOpen");
            }
        }

        #region 正面

        /// <summary>
        /// SharpOneStackPanel - 属性。
        /// </summary>
        public bool IsSharpOneDuplex
        {
            get
            {
                // True only when both front and back supplied slot one, as set by
                // SetFileProperties; IsSharpOneSimplex is always its opposite, so exactly one of
                // the two layouts is active.
                return m_bFrontAndBackSharpOne;
            }
        }

        /// <summary>
        /// SharpOneStackPanel - 属性。
        /// </summary>
        public bool IsSharpOneSimplex
        {
            get
            {
                return !(m_bFrontAndBackSharpOne);
            }
        }

        /// <summary>
        /// SharpOneFrontColorImage - 图片。
        /// </summary>
        public BitmapImage SharpOneFrontColorImage
        {
            get
            {
                // Every read builds a new BitmapImage from the current front kind and the
                // profile's switch-by-code-sheet mode; the value reflects whatever
                // SetFileProperties last stored.
                return GetDisplayColorImage(FrontPixelSharpOne, m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode);
            }
        }

        /// <summary>
        /// SharpOneBackColorImage - 图片。
        /// </summary>
        public BitmapImage SharpOneBackColorImage
        {
            get
            {
                return GetDisplayColorImage(BackPixelSharpOne, m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode);
            }
        }
        #endregion

        #region 名片


        /// <summary>
        /// SharpTwoStackPanel - 属性。
        /// </summary>
        public bool IsSharpTwoDuplex
        {
            get
            {
                return m_bFrontAndBackSharpTwo;
            }
        }

        /// <summary>
        /// SharpTwoStackPanel - 属性。
        /// </summary>
        public bool IsSharpTwoSimplex
        {
            get
            {
                return !(m_bFrontAndBackSharpTwo);
            }
        }

        /// <summary>
        /// SharpTwoFrontColorImage - 图片。
        /// </summary>
        public BitmapImage SharpTwoFrontColorImage
        {
            get
            {
                return GetDisplayColorImage(FrontPixelSharpTwo, m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode);
            }
        }

        /// <summary>
        /// SharpTwoBackColorImage - 图片。
        /// </summary>
        public BitmapImage SharpTwoBackColorImage
        {
            get
            {
                return GetDisplayColorImage(BackPixelSharpTwo, m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode);
            }
        }

        #endregion

        #region 体检卡

        /// <summary>
        /// SharpThreeStackPanel - 属性。
        /// </summary>
        public bool IsSharpThreeDuplex
        {
            get
            {
                return m_bFrontAndBackSharpThree;
            }
        }

        /// <summary>
        /// SharpThreeStackPanel - 属性。
        /// </summary>
        public bool IsSharpThreeSimplex
        {
            get
            {
                return !(m_bFrontAndBackSharpThree);
            }
        }

        /// <summary>
        /// SharpThreeFrontColorImage - 图片。
        /// </summary>
        public BitmapImage SharpThreeFrontColorImage
        {
            get
            {
                return GetDisplayColorImage(FrontPixelSharpThree, m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode);
            }
        }

        /// <summary>
        /// SharpThreeBackColorImage - 图片。
        /// </summary>
        public BitmapImage SharpThreeBackColorImage
        {
            get
            {
                return GetDisplayColorImage(BackPixelSharpThree, m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode);
            }
        }

        #endregion

        /// <summary>
        /// Maps a pixel kind to an icon resource. AUTOCOLOR_DETECT, MULTI_IMAGE and
        /// SWITCH_BY_CODE_SHEET with mode OFF all share one icon, and each call creates a fresh
        /// image object.
        /// </summary>
        BitmapImage GetDisplayColorImage(DocumentTypeBean.PIXEL_TYPE_KIND pixelKind, DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode)
        {
            // Stays null for any kind not listed, and for SWITCH_BY_CODE_SHEET in any mode other
            // than OFF, so the bound image shows nothing in those cases.
            BitmapImage bitmapImage = null;
            switch (pixelKind)
            {
                //黑白。
                case DocumentTypeBean.PIXEL_TYPE_KIND.BIN:
                    {
                        bitmapImage = new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_BW.png"));

                    }
                    break;

                case DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8:
                    {
                        bitmapImage = new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_gray.png"));
                    }
                    break;

                case DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24:
                    {
                        bitmapImage = new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_color.png"));
                    }
                    break;

                case DocumentTypeBean.PIXEL_TYPE_KIND.AUTOCOLOR_DETECT:
                    {
                        bitmapImage = new BitmapImage(new Uri("pack://application:,,/assets/icn_Config_auto_32.png"));
                    }
                    break;

                case DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE:
                    {
                        bitmapImage = new BitmapImage(new Uri("pack://application:,,/assets/icn_Config_auto_32.png"));
                    }
                    break;
                case DocumentTypeBean.PIXEL_TYPE_KIND.SWITCH_BY_CODE_SHEET:
                    {
                        // The mode matters only for SWITCH_BY_CODE_SHEET; every other kind ignores
                        // it.
                        if (switchByCodeSheetMode == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF)
                        {
                            bitmapImage = new BitmapImage(new Uri("pack://application:,,/assets/icn_Config_auto_32.png"));
                        }

                    }
                    break;

            }

            return bitmapImage;
        }

        /// <summary>
        /// SharpOneFileFormatList - 属性。
        /// </summary>
        public List<IconData> SharpOneFileFormatList
        {
            get
            {
                return _sharpOneFileFormatList;
            }
            set
            {
                _sharpOneFileFormatList = value;
                OnPropertyChanged("SharpOneFileFormatList");
            }
        }

        /// <summary>
        /// SharpOneSelectedFileFormatIndex - 属性。
        /// </summary>
        public int SharpOneSelectedFileFormatIndex
        {
            get
            {
                return _sharpOneFileFormatIndex;
            }

            set
            {
                // The previous index is kept so that a rejected choice can be put back later
                // through the dispatcher.
                int iTempIndex = _sharpOneFileFormatIndex;

                // The field is updated before any check, so a rejected value stays visible from
                // the getter until the queued revert runs.
                _sharpOneFileFormatIndex = value;
                // A value of -1 (no selection) or one past the value list only stores the index
                // and notifies; the profile's format and compression are left untouched.
                if (value != -1 && value < _sharpOneFileFormatValueList.Count)
                {
                    // The previous format is kept so that the profile can be restored when the
                    // check below fails.
                    DocumentTypeBean.FILE_FORMAT beforeFormat = m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_OutputFileType;
                    m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_OutputFileType = _sharpOneFileFormatValueList[_sharpOneFileFormatIndex];
                    // The new format is written into the profile first because
                    // CheckPdfAndPdfAExist is evaluated against the profile's current state; on
                    // true, the user is shown an error and the change is undone.
                    if (CheckPdfAndPdfAExist())
                    {
                        Utilities.Instance.PSCMessageBox(
                        Properties.Strings.MsgNotAgreePdfType,
                        Const.MESSAGE_TYPE.ERROR,
                        MessageBoxButton.YesNo,
                        null);
                        m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_OutputFileType = beforeFormat;
                        // The reverting assignment is queued at ContextIdle priority on the main
                        // window's dispatcher instead of being made here, so it runs after this
                        // setter and the binding update in progress have finished. It re-enters
                        // this setter with the old index and goes through the full path again.
                        App.mainWin.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            SharpOneSelectedFileFormatIndex = iTempIndex;
                        })
                            , System.Windows.Threading.DispatcherPriority.ContextIdle);

                        // Returning here skips the compression rebuild, the save-button update and
                        // the change notification for the rejected value; the queued call supplies
                        // them.
                        return ;
                    }

                    // Going through the property setter raises SharpOneCompressionList's change
                    // notification, so the view gets the compression choices valid for the newly
                    // chosen format.
                    SharpOneCompressionList = GetCompressionList(
                        m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_OutputFileType,
                        FileFormatPixelSharpOne,
                        m_bMultiColorSharpOne);
                    _sharpOneCompressionValueList = GetCompressionValueList(SharpOneCompressionList);
                    int compressionIndex =
                        _sharpOneCompressionValueList.FindIndex((DocumentTypeBean.COMPRESSION_TYPE compression) =>
                        {
                            return compression == m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_CompressionType;
                        });
                    // If the current compression is not offered for the new format, the first
                    // choice is used. For example, when the saved compression is missing from a
                    // two-entry list, index 0 is chosen, written to the profile and selected.
                    if (compressionIndex == -1)
                    {
                        compressionIndex = 0;
                    }
                    m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_CompressionType = _sharpOneCompressionValueList[compressionIndex];
                    // Set through the property so that the compression selector follows the
                    // fallback immediately.
                    SharpOneSelectedCompressionIndex = compressionIndex;
                }

                // Runs on every accepted path, including -1 and out-of-range values, so the save
                // button's enabled state follows each selection change.
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("SharpOneSelectedFileFormatIndex");
            }
        }

        /// <summary>
        /// SharpOneCompressionList - 属性。
        /// </summary>
        public List<string> SharpOneCompressionList
        {
            get
            {
                return _sharpOneCompressionList;
            }
            set
            {
                // Callers also replace this list when the format changes, so
                // _sharpOneCompressionValueList must be rebuilt from it, as the format index
                // setter does.
                _sharpOneCompressionList = value;
                OnPropertyChanged("SharpOneCompressionList");
            }
        }
        #endregion
    }
}
