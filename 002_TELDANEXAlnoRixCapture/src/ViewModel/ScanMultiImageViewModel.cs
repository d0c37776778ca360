/*
 * Drives navigation over scanned page images for the workspace shown first in the shared workspace
 * list. SetModel takes a page model, copies its selected index, its scan-job index and the global
 * page total into bindable counters, and then recomputes which previous/next page and document
 * buttons are enabled. The Get...ControlViewModel methods wrap the model's first source image in a
 * fresh ScanMultiImageControlViewModel. The Last and NextInput variants first move the model's
 * selection, re-sync Index and IndexInScanJob from it, and refresh the buttons. Keyword rectangle
 * corners captured in view coordinates are scaled through TmpWidth/TmpHeight into image pixel
 * coordinates.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using TELDANEX.AlnoRix.Capture.Model;
using System.Windows;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
	public class ScanMultiImageViewModel : ViewModelBase
	{
        #region private
        /// <summary>
        /// Each read performs a new lookup of the scan process channel, so code that reads it
        /// twice, as SetNavigationButtonEnabled does, makes two lookups. Exceptions from the lookup
        /// reach the caller.
        /// </summary>
        private IScan ScanChannel
        {
            get
            {
                ProcChannel proc = CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN,
                            true, // スキャン中はロックしない
                            true, // 通信不能時Exception送出
                            string.Empty, // 説明
                            string.Empty // コンフィグ名
                    );
                return proc.GetScanChannel(true);// スキャン中はロックしない
            }
        }
        #endregion

        #region  Property
        /// <summary>
        /// Index is the position checked against the global display total for the page buttons, and
        /// it is always copied from model.SelectedIndex. IndexInScanJob is the matching position
        /// within the scan job, and it is passed back to the model when moving its selection.
        /// </summary>
        public int Index { get; set; }
        public int IndexInScanJob { get; set; }
        /// <summary>
        /// 缩放代表点最初位置X
        /// </summary>
        public double TmpWidth { get; set; }
        /// <summary>
        /// 缩放代表点最初位置Y
        /// </summary>
        public double TmpHeight { get; set; }
        /// <summary>
        /// Null until SetModel runs; the methods that read it before then throw inside their try
        /// block and only log the error.
        /// </summary>
        public ScanMultiImageModel model { get; private set; }
        /// <summary>
        /// 字段识别相关属性
        /// </summary>
        private ObservableCollection<ExRectangleViewModel> _itemViewModelRect = new ObservableCollection<ExRectangleViewModel>();
        /// <summary>
        /// Setting a new collection replaces it wholesale and notifies; changes inside the
        /// collection are reported by the collection itself.
        /// </summary>
        public ObservableCollection<ExRectangleViewModel> itemViewModelRect
        {
            get
            {
                return this._itemViewModelRect;
            }
            set
            {
                this._itemViewModelRect = value;
                this.OnPropertyChanged("itemViewModelRect");
            }
        }

        /// <summary>
        /// Held weakly so this view model does not keep the view alive; once the view is collected,
        /// the view property returns null.
        /// </summary>
        private WeakReference _viewHolder;
        public TELDANEX.AlnoRix.Capture.View.ScanMultiImageView view
        {
            get
            {
                if (this._viewHolder == null || !this._viewHolder.IsAlive)
                    return null;
                return this._viewHolder.Target as TELDANEX.AlnoRix.Capture.View.ScanMultiImageView;
            }
            set
            {
                if (value == null)
                {
                    this._viewHolder = null;
                    return;
                }
                this._viewHolder = new WeakReference(value);
            }
        }
        #endregion

        #region SamplingForm

        /// <summary>
        /// 码识别位置
        /// </summary>
        private Point keywordStartPoint = new Point();
        /// <summary>
        /// Both corners are in the view's coordinate space, the same space as TmpWidth and
        /// TmpHeight; the ratio methods below turn them into fractions of that size.
        /// </summary>
        private Point keywordEndPoint = new Point();
        /// <summary>
        /// キーワードの座標を表すプロパティー。
        /// </summary>
        public Point KeyWordStartPoint
        {
            get
            {
                return this.keywordStartPoint;
            }
            set
            {
                this.keywordStartPoint = value;
                this.OnPropertyChanged("KeyWordStartPoint");
            }
        }
        public Point KeyWordEndPoint
        {
            get
            {
                return this.keywordEndPoint;
            }
            set
            {
                this.keywordEndPoint = value;
                this.OnPropertyChanged("KeyWordEndPoint");
            }
        }
        #endregion

        #region navigation button state
        private bool canNext;
        /// <summary>
        /// Every navigation flag notifies only on an actual change, so repeated
        /// SetNavigationButtonEnabled calls with the same result cause no rebinding.
        /// </summary>
        public bool CanNext
        {
            get
            {
                return canNext;
            }
            set
            {
                if (canNext != value)
                {
                    canNext = value;
                    OnPropertyChanged("CanNext");//call every time a property changes
                }
            }
        }
        private bool canNextDoc;
        public bool CanNextDoc
        {
            get
            {
                return canNextDoc;
            }
            set
            {
                if (canNextDoc != value)
                {
                    canNextDoc = value;
                    OnPropertyChanged("CanNextDoc");//call every time a property changes
                }
            }
        }

        private bool canPrevious;
        public bool CanPrevious
        {
            get
            {
                return canPrevious;
            }
            set
            {
                if (canPrevious != value)
                {
                    canPrevious = value;
                    OnPropertyChanged("CanPrevious");
                }
            }
        }
        private bool canPreviousDoc;
        public bool CanPreviousDoc
        {
            get
            {
                return canPreviousDoc;
            }
            set
            {
                if (canPreviousDoc != value)
                {
                    canPreviousDoc = value;
                    OnPropertyChanged("CanPreviousDoc");
                }
            }
        }
        private bool enterNumberTextBoxEnabled = true;
        public bool EnterNumberTextBoxEnabled
        {
            get
            {
                return enterNumberTextBoxEnabled;
            }
            set
            {
                if (enterNumberTextBoxEnabled != value)
                {
                    enterNumberTextBoxEnabled = value;
                    OnPropertyChanged("EnterNumberTextBoxEnabled");
                }
            }
        }
        /// <summary>
        /// Mirrors the global page total at the time SetModel ran; the navigation methods do not
        /// refresh it.
        /// </summary>
        private int sumNumber = 0;

        public int SumNumber
        {
            get
            {
                return sumNumber;
            }
            set
            {
                if (sumNumber != value)
                {
                    sumNumber = value;
                    OnPropertyChanged("SumNumber");
                }
            }
        }
        /// <summary>
        /// One-based page number for display, or 0 when there are no pages.
        /// </summary>
        private int currentNumber = 0;

        public int CurrentNumber
        {
            get
            {
                return currentNumber;
            }
            set
            {
                if (currentNumber != value)
                {
                    currentNumber = value;
                    OnPropertyChanged("CurrentNumber");
                }
            }
        }
        #endregion

        #region SamplingForm2

        /// <summary>
        /// Fraction of the reference width: for example, X 150 with TmpWidth 600 gives 0.25.
        /// Because this is double division, a TmpWidth of 0 yields infinity or NaN rather than an
        /// exception.
        /// </summary>
        public double KeyWordStartPointRatioX()
        {
            return KeyWordStartPoint.X / TmpWidth;
        }

        public double KeyWordStartPointRatioY()
        {
            return KeyWordStartPoint.Y / TmpHeight;
        }

        public double KeyWordEndPointRatioX()
        {
            return KeyWordEndPoint.X / TmpWidth;
        }

        public double KeyWordEndPointRatioY()
        {
            return KeyWordEndPoint.Y / TmpHeight;
        }

        /// <summary>
        /// Scales the width fraction to image pixels: a fraction of 0.25 on a 2400-pixel-wide image
        /// gives 600. If the current index is out of range or no source exists, Source1 is null and
        /// this dereference throws to the caller.
        /// </summary>
        public double actualKeyWordStartX()
        {
            ScanMultiImageControlViewModel tmp = GetCurrentMultiImageControlViewModelForRect();
            return tmp.Source1.PixelWidth * KeyWordStartPointRatioX();
        }

        public double actualKeyWordStartY()
        {
            ScanMultiImageControlViewModel tmp = GetCurrentMultiImageControlViewModelForRect();
            return tmp.Source1.PixelHeight * KeyWordStartPointRatioY();
        }

        public double actualKeyWordEndX()
        {
            ScanMultiImageControlViewModel tmp = GetCurrentMultiImageControlViewModelForRect();
            return tmp.Source1.PixelWidth * KeyWordEndPointRatioX();
        }

        public double actualKeyWordEndY()
        {
            ScanMultiImageControlViewModel tmp = GetCurrentMultiImageControlViewModelForRect();
            return tmp.Source1.PixelHeight * KeyWordEndPointRatioY();
        }

        /// <summary>
        /// Same precondition as the actual* methods: a current image must exist, or the Source1
        /// access throws.
        /// </summary>
        public double getImageHeight()
        {
            ScanMultiImageControlViewModel tmp = GetCurrentMultiImageControlViewModelForRect();
            return tmp.Source1.PixelHeight;
        }

        /// <summary>
        /// ページの幅を取得
        /// </summary>
        public double getImageWidth()
        {
            ScanMultiImageControlViewModel tmp = GetCurrentMultiImageControlViewModelForRect();
            return tmp.Source1.PixelWidth;
        }
        #endregion

        /// <summary>
        /// Reset the workspace to original Model.
        /// </summary>
        /// <param name="model">New model set</param>
        public void SetModel(ScanMultiImageModel model)
        {
            LoggerPSC.Default.Debug(string.Format("MultiImageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                this.model = model;
                // 扫描总页数
                SumNumber = GlobalVariablesModel.m_iDisplaySharpTotalCount;
                // Example: SelectedIndex 0 with a total of 12 shows page 1 of 12, and a total of 0
                // shows 0 regardless of the selection.
                if (GlobalVariablesModel.m_iDisplaySharpTotalCount > 0)
                {
                    CurrentNumber = this.model.SelectedIndex + 1;
                }
                else
                {
                    CurrentNumber = 0;
                }

                // Index must be synced before the button update below, which computes every page
                // bound from it.
                Index = this.model.SelectedIndex;
                IndexInScanJob = this.model.SelectedIndexInScanJob;

                SetNavigationButtonEnabled();
            }
            catch (Exception e)
            {
                // On failure the model may already be replaced while the counters and buttons
                // still reflect the previous one, because only the error is logged.
                LoggerPSC.Default.Error(string.Format("Failed to SetModel.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MultiImageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Get current MultiImageControlViewModel, from global variables.
        /// </summary>
        /// <returns></returns>
        public ScanMultiImageControlViewModel GetCurrentMultiImageControlViewModel()
        {
            // A new wrapper is built on every call, so callers never share an instance; on failure
            // the partly filled wrapper is still returned.
            ScanMultiImageControlViewModel vm = new ScanMultiImageControlViewModel();
            try
            {
                vm.ID = model.ID;
                // The image is attached only when Index lies in [0, total) and a source exists;
                // for example, Index 5 with a total of 5 leaves Source1 null. Only the first
                // source path is used.
                if ((Index >= 0) && (Index < GlobalVariablesModel.m_iDisplaySharpTotalCount) && (model.SourcePaths.Count > 0))
                {
                    vm.Source1 = model.SourcePaths[0];
                }
                // Besides building the wrapper, this call refreshes the displayed page number as a
                // side effect.
                if (GlobalVariablesModel.m_iDisplaySharpTotalCount > 0)
                {
                    CurrentNumber = model.SelectedIndex + 1;
                }
                else
                {
                    CurrentNumber = 0;
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetCurrentMultiImageControlViewModel.ErrorCode:{0}", e.Message));
            }

            return vm;
        }

        /// <summary>
        /// Get current image from ViewModel which is being.
        /// </summary>
        /// <returns></returns>
        public ScanMultiImageControlViewModel GetCurrentImage()
        {
            LoggerPSC.Default.Debug(string.Format("MultiImageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // This method does no bounds check, so an empty SourcePaths throws on the indexer, the
            // error is logged, and the wrapper comes back without an image.
            ScanMultiImageControlViewModel vm = new ScanMultiImageControlViewModel();
            try
            {
                vm.ID = model.ID;
                //当前视图中页面变化后，model.SourcePaths 路径没来得及更新，会取到旧记录  边界问题，恶意点击页码修改 can't open the file if too fast
                vm.Source1 = model.SourcePaths[0];
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetCurrentImage.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MultiImageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return vm;

        }

        public ScanMultiImageControlViewModel GetCurrentMultiImageControlViewModelForRect()
        {            
            // Same guard as GetCurrentMultiImageControlViewModel plus a null check on SourcePaths,
            // but without touching CurrentNumber. The pixel calculations above can therefore call
            // it repeatedly without side effects.
            ScanMultiImageControlViewModel vm = new ScanMultiImageControlViewModel();
            try
            {
                vm.ID = model.ID;
                if ((Index >= 0) && (Index < GlobalVariablesModel.m_iDisplaySharpTotalCount) && (model.SourcePaths != null) && (model.SourcePaths.Count > 0))
                {
                    vm.Source1 = model.SourcePaths[0];
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetCurrentMultiImageControlViewModelForRect.ErrorCode:{0}", e.Message));
            }
            return vm;
        }


        /// <summary>
        /// Get last MultiImageControlViewModel, from MultiImageModel.
        /// </summary>
        /// <returns></returns>
        public ScanMultiImageControlViewModel GetLastMultiImageControlViewModel()
        {
            // Returns null only when an exception occurs; otherwise it returns a wrapper, with
            // Source1 null if the model has no source paths.
            try
            {
                LoggerPSC.Default.Debug(string.Format("MultiImageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
                ScanMultiImageControlViewModel vm = new ScanMultiImageControlViewModel();

                ObservableCollection<WorkspaceViewModel> workspaces = WorkSpaceInstance.Instance.getInstance();

                // Workspace kinds are recognized by a substring of the first workspace's type
                // name. The model's selection is moved only in the full-page and two-page views;
                // elsewhere the current image is returned unchanged.
                if ((workspaces[0].GetType().ToString().Contains("ScanFullPageViewModel")) || (workspaces[0].GetType().ToString().Contains("ScanTwoPageViewModel")))
                {
                    //Temporary plan, to fix the index of image.
                    model.MIMoveToHeadOrTailImageSourcePath(IndexInScanJob, false);
                    // The model decides the new position, so both indices are read back from it
                    // before the buttons and page number are recomputed.
                    Index = model.SelectedIndex;
                    IndexInScanJob = model.SelectedIndexInScanJob;
                    SetNavigationButtonEnabled();
                    if (GlobalVariablesModel.m_iDisplaySharpTotalCount > 0)
                    {
                        CurrentNumber = model.SelectedIndex + 1;
                    }
                    else
                    {
                        CurrentNumber = 0;
                    }
                }

                vm.ID = model.ID;
                // Source1 stays null when the model has no source paths.
                if (model.SourcePaths.Count > 0)
                {
                    vm.Source1 = model.SourcePaths[0];
                }

                LoggerPSC.Default.Debug(string.Format("MultiImageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return vm;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetLastMultiImageControlViewModel.ErrorCode:{0}", e.Message));
            }

            return null;
        }

        /// <summary>
        /// Get Next MultiImageControlViewModel, from MultiImageModel.
        /// </summary>
        /// <returns></returns>
        public ScanMultiImageControlViewModel GetNextInputMultiImageControlViewModel(int iPageNumber)
        {
            LoggerPSC.Default.Debug(string.Format("MultiImageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // A page number of 0 returns null at once, without moving the model or updating
                // the buttons; the finally block still logs the end.
                if (iPageNumber == 0)
                {
                    return null;
                }
                ScanMultiImageControlViewModel vm = new ScanMultiImageControlViewModel();

                ObservableCollection<WorkspaceViewModel> workspaces = WorkSpaceInstance.Instance.getInstance();
                // These substrings also match the corresponding ...ViewModel type names, since
                // Contains compares text only. The config views are included here, unlike in
                // GetLastMultiImageControlViewModel.
                if ((workspaces[0].GetType().ToString().Contains("ScanFullPageView")) || (workspaces[0].GetType().ToString().Contains("ScanTwoPageView"))
                    || (workspaces[0].GetType().ToString().Contains("ConfigMetaDataSettingView")) || (workspaces[0].GetType().ToString().Contains("ConfigSeparationSettingView")))
                {
                    //Temporary plan, to fix the index of image.
                    model.MIMoveToInputPageSourcePath(IndexInScanJob,iPageNumber,false);
                    Index = model.SelectedIndex;
                    IndexInScanJob = model.SelectedIndexInScanJob;
                    if (GlobalVariablesModel.m_iDisplaySharpTotalCount > 0)
                    {
                        CurrentNumber = model.SelectedIndex + 1;
                    }
                    else
                    {
                        CurrentNumber = 0;
                    }
                }

                vm.ID = model.ID;
                if (model.SourcePaths.Count > 0)
                {
                    vm.Source1 = model.SourcePaths[0];
                }
                // Runs for every workspace kind after the wrapper is built, so the buttons reflect
                // any move made above.
                SetNavigationButtonEnabled();
                return vm;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetNextInputMultiImageControlViewModel.ErrorCode:{0}", e.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("MultiImageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
            return null;
        }

        /// <summary>
        /// Set the state of Navigation-Button.
        /// </summary>
        public void SetNavigationButtonEnabled()
        {
            LoggerPSC.Default.Debug(string.Format("MultiImageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Only the first workspace decides the mode; an empty list throws on the indexer
                // and leaves every flag unchanged. A workspace of any other kind also leaves the
                // flags unchanged.
                ObservableCollection<WorkspaceViewModel> workspaces = WorkSpaceInstance.Instance.getInstance();

                if (workspaces[0].GetType().ToString().Contains("ScanTwoPageView"))
                {
                    // Page bounds: with a total of 3, Index 2 disables next and Index 0 disables
                    // previous. Document bounds come from the shared scan-job lookups, where a
                    // previous index above -1 or a next index above 0 counts as available.
                    CanNext = ((Index >= 0) && ((Index + 1) < GlobalVariablesModel.m_iDisplaySharpTotalCount));
                    CanPrevious = ((Index - 1) >= 0);
                    CanPreviousDoc = (WorkSpaceInstance.Instance.GetPreviousDocIndexInScanJob(ScanTwoPageViewModel.m_iCurrentPageIndexInScanJob, 0, false) > -1);
                    CanNextDoc = (WorkSpaceInstance.Instance.GetNextDocIndexInScanJob(ScanTwoPageViewModel.m_iCurrentPageIndexInScanJob, 0, false) > 0);
                }

                else if (workspaces[0].GetType().ToString().Contains("ScanFullPageView"))
                {
                    // The full-page view starts from the same page bounds, which the field branch
                    // below may override.
                    CanPrevious = ((Index - 1) >= 0);
                    CanNext = ((Index >= 0) && ((Index + 1) < GlobalVariablesModel.m_iDisplaySharpTotalCount));
                    if ((GlobalVariablesModel.MFIELD.m_iFieldIndex >= 0) && (WorkSpaceInstance.Instance.CheckIsExistField()))
                    {
                        int iPageNo = 0;
                        Field field = GlobalVariablesModel.documentTypeBean.FieldSettingsList[GlobalVariablesModel.MFIELD.m_iFieldIndex];
                        // A field that is neither sticky nor applied to all pages makes the page
                        // buttons depend on document lookups, and the document buttons mirror
                        // them. m_iAppliedPageNo is one-based, so applied page 2 gives an offset
                        // of 1 for those lookups.
                        if (!field.m_bSticky && !field.m_bAllPagesApplied)
                        {
                            iPageNo = field.m_iAppliedPageNo - 1;
                            CanNext = (WorkSpaceInstance.Instance.GetNextDocIndexInScanJob(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, iPageNo, false) > 0);
                            CanPrevious = (WorkSpaceInstance.Instance.GetPreviousDocIndexInScanJob(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, iPageNo, false) > -1);
                            CanNextDoc = CanNext;
                            CanPreviousDoc = CanPrevious;
                        }
                        else
                        {
                            // Sticky or all-pages fields keep the ordinary page bounds and use
                            // offset 0 for the document lookups.
                            CanPreviousDoc = (WorkSpaceInstance.Instance.GetPreviousDocIndexInScanJob(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, 0, false) > -1);
                            CanNextDoc = (WorkSpaceInstance.Instance.GetNextDocIndexInScanJob(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, 0, false) > 0);
                        }
                    }
                    else
                    {
                        CanPreviousDoc = (WorkSpaceInstance.Instance.GetPreviousDocIndexInScanJob(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, 0, false) > -1);
                        CanNextDoc = (WorkSpaceInstance.Instance.GetNextDocIndexInScanJob(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, 0, false) > 0);
                    }
                }
                else if (workspaces[0].GetType().ToString().Contains("ConfigMetaDataSettingView") || workspaces[0].GetType().ToString().Contains("ConfigSeparationSettingView"))
                {
                    // Config views ask the scan channel for the page count directly instead of
                    // using the global total; a count of 0 disables both buttons.
                    if (0 == ScanChannel.GetPageCount())
                    {
                        CanNext = false;
                        CanPrevious = false;
                    }
                    else
                    {
                        // Example: with a page count of 5, Index 4 disables next and Index 3
                        // leaves it enabled.
                        CanNext = !(Index + 1 == ScanChannel.GetPageCount() ? true : false);
                        CanPrevious = ((Index - 1) >= 0);
                    }

                }
            }
            catch (Exception e)
            {
                // Any failure, including channel lookup errors, is logged and leaves the flags as
                // already set.
                LoggerPSC.Default.Error(string.Format("Failed to SetNavigationButtonEnabled.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MultiImageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #region Constructors

        public ScanMultiImageViewModel()
        {
        }

        #endregion
	}
}
