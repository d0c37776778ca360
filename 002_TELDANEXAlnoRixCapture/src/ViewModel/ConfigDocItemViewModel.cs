/*
 * Holds the display and interaction state of one entry in a configuration document list, and
 * forwards its edit, clone and delete commands and its selection to the owning
 * ConfigDocListViewModel held in listViewModel. Each visibility, image, hotkey and enable setter
 * raises a property change so the item's bindings refresh, and setting DocumentImage also switches
 * the no-image placeholder between Visible and Collapsed. Mouse and touch handlers write this
 * item's Index into listViewModel.SelectedIndex, using AnimationVisibility together with the
 * list's EventBlockListVisibility as a busy flag around that step. The touch handlers reuse the
 * mouse handlers with null event arguments, and a double click selects the item and then calls
 * EditDoc in edit mode.
 */
using System;
using System.Windows.Input;

using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using System.Windows.Media;
using TELDANEX.AlnoRix.Capture.Properties;
using System.Windows;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    #region Constructor(和初期化)

    /// <summary>
    /// ConfigDocItemViewModel 构造函数
    /// </summary>
    public class ConfigDocItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Does nothing itself; every field keeps the initial value given in its declaration below,
        /// and listViewModel must be assigned before the commands or click handlers can do
        /// anything.
        /// </summary>
        public ConfigDocItemViewModel()
        {
        }

        #endregion

        #region 私有变量

        /// <summary>
        /// The view is held only weakly, so this item does not keep the list control alive;
        /// listView reads back null after the control is collected.
        /// </summary>
        private WeakReference _viewHolder;
        /// <summary>
        /// Hidden, not Collapsed, so the selection mark keeps its layout space while it is not
        /// drawn and the item does not shift when it appears.
        /// </summary>
        private Visibility _configCheckVisbility = Visibility.Hidden;
        /// <summary>
        /// Collapsed at first; the no-image placeholder becomes Visible only once DocumentImage is
        /// assigned null.
        /// </summary>
        private Visibility bNoImageVisibilty = Visibility.Collapsed;
        private Visibility _editBtnVisbility = Visibility.Hidden;
        /// <summary>
        /// Starts true, so the priority label is shown until something clears it; the warning flag
        /// below starts false.
        /// </summary>
        private bool _profilePriorityVisbility = true;
        private bool _profileWarningVisbility;
        /// <summary>
        /// Hidden until a caller sets FunctionPanelVisbility, so the clone and delete panel keeps
        /// its space without showing.
        /// </summary>
        private Visibility _functionPanelVisbility = Visibility.Hidden;
        private ImageSource _documentImage;
        private string _documentImageName;
        /// <summary>
        /// Empty rather than null, so bound text shows blank before any hotkey is assigned; the
        /// setter below also maps the localized no-hotkey text to this empty value.
        /// </summary>
        private string _documentHotkey = string.Empty;
        private string _documentDescription = string.Empty;

        /// <summary>
        /// Position of this item in the owning list; the click handlers copy it into
        /// listViewModel.SelectedIndex, so it must match the item's place in that list.
        /// </summary>
        private int _index;
        /// <summary>
        /// True while a selection or edit start is in progress; ItemClickedDown ignores presses
        /// while it is set.
        /// </summary>
        private bool _animationVisibility;
        private bool _animationCancelVisibility;

        /// <summary>
        /// All three buttons start enabled until the list turns them off through the properties
        /// below.
        /// </summary>
        private bool _isEnableClone = true;
        private bool _isEnableEdit = true;
        private bool _isEnableDelete = true;

        #endregion

        #region Property

        /// <summary>
        /// ConfigDocListView控件的实例
        /// </summary>
        public ConfigDocListViewModel listViewModel { get; set; }

        /// <summary>
        /// 设定文件名称
        /// </summary>
        public string strDocumentXmlFileName { get; set; }

        /// <summary>
        /// 在单文本类型设定界面[Edit]按钮上显示的ToolTip
        /// </summary>
        public string ToolTipButtonWizardDocType { get; set; }

        /// <summary>
        /// 在原稿图像选择设定画面上[Edit]按钮显示的工具提示。
        /// </summary>
        public string ToolTipConfigWizardSource { get; set; }

        /// <summary>
        /// 配置文件选择界面中[Edit]按钮上显示的ToolTip
        /// </summary>
        public string ToolTipLabelDestination { get; set; }

        /// <summary>
        /// 在MetaData设置画面上[Edit]按钮上显示的ToolTip
        /// </summary>
        public string ToolTipConfigWizardMetaData { get; set; }

        /// <summary>
        /// 单文本类型设定画面上的[Edit]按钮上显示的ToolTip
        /// </summary>
        public string ToolTipButtonWizardDocSeparate { get; set; }

        /// <summary>
        /// 配置列表界面上C类型的设定值名称
        /// </summary>
        public string ToolTipProfileName { get; set; }

        /// <summary>
        /// 配置列表界面上C类型的Description
        /// </summary>
        public string ToolTipDescription { get; set; }

        /// <summary>
        /// 配置列表界面上C类型的Separation信息(Text)
        /// </summary>
        public string ToolTipSeparation { get; set; }

        /// <summary>
        /// 配置列表界面上C类型扫描仪信息（扫描仪名称）
        /// </summary>
        public string ToolTipScannerName { get; set; }

        /// <summary>
        /// 配置列表界面上C类型扫描仪信息（配置文件名称）
        /// </summary>
        public string ToolTipScannerProfile { get; set; }

        /// <summary>
        /// 目标走纸页面的ToolTip消息
        /// </summary>
        public string ToolTipRelease { get; set; }

        /// <summary>
        /// ToolTip
        /// </summary>
        public string ToolTipMetaData { get; set; }

        /// <summary>
        /// configDocList's user control
        /// </summary>
        public ConfigDocListView listView
        {
            get
            {
                // Null both when no view was ever stored and when the stored view has been garbage
                // collected.
                if (_viewHolder == null || !_viewHolder.IsAlive)
                {
                    return null;
                }
                // The as cast also yields null if the stored target is not a ConfigDocListView.
                return _viewHolder.Target as ConfigDocListView;
            }
            set
            {
                // Assigning null drops the holder entirely instead of wrapping a null target.
                if (value == null)
                {
                    _viewHolder = null;
                }
                else
                {
                    _viewHolder = new WeakReference(value);
                }
            }
        }

        /// <summary>
        /// 在项目上选择的控件的可见性（绑定到WorkspaceView的DataTemplate）
        /// </summary>
        public Visibility ConfigCheckVisbility
        {
            get { return _configCheckVisbility; }
            // The string passed to OnPropertyChanged must match the property name exactly, or
            // bound controls will not refresh.
            set { _configCheckVisbility = value; OnPropertyChanged("ConfigCheckVisbility"); }
        }

        /// <summary>
        /// 图像文件不存在使用这个imagesource来显示
        /// </summary>
        public Visibility NoImageVisibilty
        {
            get { return bNoImageVisibilty; }
            set { bNoImageVisibilty = value;  OnPropertyChanged("NoImageVisibilty"); }
        }

        /// <summary>
        /// 控制的ConfigBtn的可见性
        /// </summary>
        public Visibility EditBtnVisbility
        {
            get { return _editBtnVisbility; }
            set { _editBtnVisbility = value; OnPropertyChanged("EditBtnVisbility"); }
        }

        /// <summary>
        /// 项目的优先指示（设置不推荐）的可见性(Visibility) 绑定到了该当项目的[Profile Priority]标签的可见性上。
        /// </summary>
        public bool ProfilePriorityVisbility
        {
            get { return _profilePriorityVisbility; }
            set { _profilePriorityVisbility = value; OnPropertyChanged("ProfilePriorityVisbility"); }
        }

        /// <summary>
        /// 控制驱动配置相关警告的可见性(Visibility)
        /// </summary>
        public bool ProfileWarningVisbility
        {
            get { return _profileWarningVisbility; }
            set { _profileWarningVisbility = value; OnPropertyChanged("ProfileWarningVisbility"); }
        }

        /// <summary>
        /// 控制文件功能面板(克隆删除操作按钮等)的可见性(Visibility)
        /// </summary>
        public Visibility FunctionPanelVisbility
        {
            get { return _functionPanelVisbility; }
            set { _functionPanelVisbility = value; OnPropertyChanged("FunctionPanelVisbility"); }
        }

        /// <summary>
        /// 由一个特定的项目表示图像数据
        /// </summary>
        public ImageSource DocumentImage
        {
            get { return _documentImage; }
            set {
                _documentImage = value;
                // A null image shows the placeholder and a real image hides it; NoImageVisibilty
                // raises its own change before DocumentImage's change is raised.
                if(value == null)
                {
                    NoImageVisibilty = Visibility.Visible;
                }
                else
                {
                    NoImageVisibilty = Visibility.Collapsed;
                }
                OnPropertyChanged("DocumentImage");
            }
        }

        /// <summary>
        /// Image file name
        /// </summary>
        public string DocumentImageName
        {
            get { return _documentImageName; }
            set { _documentImageName = value; OnPropertyChanged("DocumentImageName"); }
        }

        /// <summary>
        /// Shortcut key
        /// </summary>
        public string DocumentHotkey
        {
            get { return _documentHotkey; }
            set {
                // 「Nothing」 のローカライズに対応するため               
                if (value == Strings.SettingDialogHotKeyNothing)
                {
                    _documentHotkey = string.Empty;
                }
                else if (value == Utilities.BracketString(Strings.SettingDialogHotKeyNothing))
                {
                    _documentHotkey = string.Empty;
                }
                else 
                {
                    // Any other value, including null, is stored unchanged.
                    _documentHotkey = value;
                }
                
                OnPropertyChanged("DocumentHotkey");
            }
        }

        /// <summary>
        /// document description
        /// </summary>
        public string DocumentDescription
        {
            get { return _documentDescription; }
            set { _documentDescription = value; OnPropertyChanged("DocumentDescription"); }
        }

        /// <summary>
        /// 文档种类索引
        /// </summary>
        public int Index
        {
            get { return _index; }
            // Raises no change notification, so changing Index after the item is bound does not
            // refresh the UI; only the click handlers read it.
            set { _index = value; }
        }

        /// <summary>
        /// 加载Animation是否隐藏
        /// </summary>
        public bool AnimationVisibility
        {
            get { return _animationVisibility; }
            set { _animationVisibility = value; OnPropertyChanged("AnimationVisibility"); }
        }

        /// <summary>
        /// 加载Animation取消控件是否隐藏
        /// </summary>
        public bool AnimationCancelVisibility
        {
            get { return _animationCancelVisibility; }
            set { _animationCancelVisibility = value; OnPropertyChanged("AnimationCancelVisibility"); }
        }

        /// <summary>
        /// 编辑按钮Command
        /// </summary>
        public ICommand EditDocCommand
        {
            get
            {
                try
                {
                    // Reading this property, as a binding does, writes this item's file name into
                    // a static field of ConfigDocListViewModel, so the shared edit command works
                    // on whichever item's EditDocCommand was read most recently.
                    ConfigDocListViewModel.strDocumentXmlFileName = strDocumentXmlFileName;
                    // If listViewModel is still null, the resulting exception is caught below and
                    // logged, and null is returned, leaving the button without a command.
                    return listViewModel.EditDocCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to EditDocCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>
        /// 克隆按钮Command
        /// </summary>
        public ICommand CloneDocCommand
        {
            get
            {
                try
                {
                    // Returns the list's shared command unchanged; unlike EditDocCommand it
                    // records no file name for this item.
                    return listViewModel.CloneDocCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to CloneDocCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        public ICommand DeleteDocCommand
        {
            get
            {
                try
                {
                    return listViewModel.DeleteDocCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to DeleteDocCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>
        /// 克隆按钮是否允许操作
        /// </summary>
        public bool IsCloneEnabled
        {
            get { return _isEnableClone; }
            set { _isEnableClone = value; OnPropertyChanged("IsCloneEnabled"); }
        }

        /// <summary>
        /// 编辑按钮是否允许操作
        /// </summary>
        public bool IsEditEnabled
        {
            get { return _isEnableEdit; }
            set { _isEnableEdit = value; OnPropertyChanged("IsEditEnabled"); }
        }

        /// <summary>
        /// 删除按钮是否允许操作
        /// </summary>
        public bool IsDeleteEnabled
        {
            get { return _isEnableDelete; }
            set { _isEnableDelete = value; OnPropertyChanged("IsDeleteEnabled"); }
        }

        #endregion

        #region Events

        /// <summary>
        /// 项目的选择In ConfigDocListView用户控件在双击单击正常。执行类型设置值编辑。
        /// </summary>
        public void ItemDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocItemViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Mouse events promoted from stylus or touch input carry a StylusDevice and are
                // ignored, so only a real mouse double click starts editing; without a list there
                // is nothing to select.
                if ((e != null && e.StylusDevice != null) || listViewModel == null)
                {
                    return;
                }
                // The item animation runs and the list is blocked only while SelectedIndex
                // changes, and both flags are cleared again before EditDoc so the editor opens
                // with the list usable.
                this.AnimationVisibility = true;
                this.AnimationCancelVisibility = false;
                listViewModel.EventBlockListVisibility = true;
                // The selection has to happen before EditDoc, because EditDoc acts on the list's
                // selected entry.
                this.listViewModel.SelectedIndex = Index;
                this.AnimationVisibility = false;
                listViewModel.EventBlockListVisibility = false;
                listViewModel.EditDoc(CommonFunc.CONFIG_MODE.EDIT);
            }
            catch (Exception ex)
            {
                // Clears both busy flags on failure, so a failed selection or edit start does not
                // leave the list blocked.
                this.AnimationVisibility = false;
                listViewModel.EventBlockListVisibility = false;
                LoggerPSC.Default.Error(string.Format("Failed to ItemDoubleClick.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ConfigDocItemViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 项目的选择In ConfigDocListView用户控件在单击时选择的项目指标或者目录点击按钮事件执行。
        /// </summary>
        public void ItemClickedDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocItemViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Drops stylus-promoted mouse events, presses with no list, and presses that
                // arrive while the list is blocked or this item is already animating; the touch
                // path passes null arguments and so passes this first check.
                if ((e != null && e.StylusDevice != null) || listViewModel == null || listViewModel.EventBlockListVisibility || AnimationVisibility)
                {
                    return;
                }
                // The busy state is set only when the press came from a Button inside the item,
                // matched by exact type so subclasses do not count; a touch press, whose arguments
                // are null, never sets it.
                if (e != null && e.Source.GetType() == typeof(System.Windows.Controls.Button))
                {
                    this.AnimationVisibility = true;
                    this.AnimationCancelVisibility = false;
                    listViewModel.EventBlockListVisibility = true;
                }
                // Selection happens for every press that got past the guard, whether from a button
                // or from the item body.
                this.listViewModel.SelectedIndex = Index;

                // Cleared straight after the selection, so the busy state covers only the
                // SelectedIndex assignment.
                if (e != null && e.Source.GetType() == typeof(System.Windows.Controls.Button))
                {
                    this.AnimationVisibility = false;
                    listViewModel.EventBlockListVisibility = false;
                }
            }
            catch (Exception ex)
            {
                // Resets the busy state on failure so later clicks are not blocked by the guard
                // above.
                this.AnimationVisibility = false;
                listViewModel.EventBlockListVisibility = false;
                LoggerPSC.Default.Error(string.Format("Failed to ItemClickedDown.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ConfigDocItemViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 项目的选择In ConfigDocListView用户控件在触摸时选择的项目指标执行。
        /// </summary>
        public void ItemTouchedDown(object sender, TouchEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // With null arguments ItemClickedDown treats the touch as a plain item press: it
                // selects the item without setting the busy state, and it catches its own
                // exceptions.
                ItemClickedDown(sender, null);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ItemTouchedDown.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 项目的选择In ConfigDocListView用户控件在单击时项目的选择正常。
        /// </summary>
        public void ItemClickedUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Without a list only the item's animation flag is cleared.
                if(listViewModel == null)
                {
                    this.AnimationVisibility = false;
                    return;
                }
                // A release on a Button clears the busy state and skips SetButtonStatus; releases
                // elsewhere, including the null arguments from touch, refresh the list's button
                // states for the new selection.
                if (e != null && e.Source.GetType() == typeof(System.Windows.Controls.Button))
                {
                    this.AnimationVisibility = false;
                    listViewModel.EventBlockListVisibility = false;
                    return;
                }
                listViewModel.SetButtonStatus();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ItemClickedUp.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 项目的选择In ConfigDocListView用户控件触摸时选择的项目指标结束了执行。
        /// </summary>
        public void ItemTouchedUp(object sender, TouchEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Null arguments make ItemClickedUp skip the button branch and call
                // SetButtonStatus.
                ItemClickedUp(sender, null);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ItemTouchedUp.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
