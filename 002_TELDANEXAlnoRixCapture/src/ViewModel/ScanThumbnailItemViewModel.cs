/*
 * Holds the display and interaction state of one page thumbnail in the scanned-page list: image,
 * size and resolution text, rotation, page-mark flags and check state, all pushed to WPF bindings
 * through OnPropertyChanged. SetVM copies a ScanThumbnailItemModel into these properties, and
 * documentImage keeps reading from that model afterwards. The menu enable flags and commands hold
 * no state here; each getter asks WorkSpaceInstance for the shared ScanThumbnailViewModel and
 * forwards its value, and UpdateMenuItem raises them again. Mouse and touch handlers share
 * tap-timing fields, so a press and its release together decide between single select, Ctrl
 * toggle, Shift range select and opening the full page view.
 */
namespace TELDANEX.AlnoRix.Capture.ViewModel
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Reflection;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;
  using System.Windows.Media;
  using System.Windows.Media.Imaging;

  using TELDANEX.AlnoRix.Capture.Model;
  using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
  using TELDANEX.AlnoRix.Capture.Util;
  using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
  using TELDANEX.AlnoRix.Capture.View;
  using TELDANEX.AlnoRix.Capture.Properties;

  /// <summary>
  /// ScanThumbnailItemのViewModel
  /// </summary>
  public class ScanThumbnailItemViewModel : ViewModelBase
  {
    // Last Tap Time
    private DateTime lastTapTime = DateTime.MinValue;
    public int LineIndex = -1;

    // Mouse Left Button Donw Time
    private DateTime mouseLeftButtonDownTime = DateTime.Now;

    // Thumbnail Image Is Checked
    private bool _imageIsChecked = false;

    // check Full Page View Condition
    private bool doOpenFullPageView = false;

    // Adorner Visibility
    private bool adornerVisible = false;
    private bool adornerVisibleAfter = false;

    // SeparatorString indicator Is Checked
    private bool _indicatorIsChecked = false;
    private bool _indicatorAfterIsChecked = false;

    //Menu item
    private string _deletemenuItem = Strings.ButtonDelete;
    /// <summary>
    /// Menu captions start from the localized resource strings. The shortcut texts start empty, and
    /// the constructor fills them only for functions that have a key assigned.
    /// </summary>
    private string _deletemenuItemShortcut = string.Empty;
    private string _cutmenuItem = Strings.ButtonLiteralCut;
    private string _cutmenuItemShortcut = string.Empty;
    private string _copymenuItem = Strings.ButtonLiteralCopy;
    private string _copymenuItemShortcut = string.Empty;
    private string _pastemenuItem = Strings.ButtonLiteralPaste;
    private string _pastemenuItemShortcut = string.Empty;

    // Image Scale Mode
    private BitmapScalingMode scaleMode;

    // Image Edge Mode
    private EdgeMode edgeMode;

    // Border Color
    private string borderColor1 = "#898989";
    /// <summary>
    /// Colour strings in #RRGGBB hex form, one per border kind, returned unchanged by the
    /// BorderColor1 properties; nothing in this class switches between them.
    /// </summary>
    private string borderColor1Aiqc = "#D9E021";
    private string borderColor1UserMark = "#F7931E";
    private string borderColor1Multifeed = "#c1272d";
    private string _borderColor1BlankPage = "#000000";

    // Page Mark Info
    public bool TwoSidesFlag { get; set; }
    /// <summary>
    /// The PageMark flags are auto-properties that raise no change event of their own. MarkState's
    /// setter recomputes all four and raises their events, so set MarkState rather than these flags
    /// when the view must update.
    /// </summary>
    public bool PageMarkAIQC { get; set; }
    public bool PageMarkUserMarked { get; set; }
    public bool PageMarkMultifeed { get; set; }
    public bool PageMarkBlankPage { get; set; }
    /// <summary>
    /// Copied from the model in SetVM; as an auto-property it raises no change event, so a binding
    /// keeps the value it first read.
    /// </summary>
    public string SeparatorString { get; set; }

    //Page MarkState
    private int markState;

    // Total Page
    private string _totalPage;

    // Image Page Index
    private int _index;

    // Multi-Image
    private double multiImageNum;

    // Panel Width
    private double panelWidth;

    // Document Image File Path
    private string _documentImagePath;

    // Thumbnail Image
    private BitmapImage _bmiImage;

    // Document Image File Name
    private string _imagename;

    // Rotate Angle
    private double _rotate;

    // Image Height
    private double height;

    // Image Width
    private double width;

    // Width
    private string widthVal;

    // Height
    private string heightVal;

    // Page No
    private string _pageVal;

    // Check Box Visibility
    private bool? CheckBoxVisbility = false;

    // Checked
    private bool? _checked = false;

    // For Progress Visibility
    private bool? _enabled = true;

    // Command
    private RelayCommand _Command;

    // Model
    private ScanThumbnailItemModel myModel;

    #region for MenuCtrl
    // Browse Item Result Border
    private Brush _browseItemResultBorder = GlobalVariablesModel.m_brushItemNormal;

    // Index Item
    private int indexItem = -1;
    #endregion
    #region Mouse Action

    // The current mouse position
    Point currentMousePoint;
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="ScanThumbnailItemViewModel"/> class.
    /// </summary>
    public ScanThumbnailItemViewModel()
    {
      // Each instance reads the global shortcut settings once, here; shortcut changes made later
      // reach an existing item only if a caller sets the shortcut properties again.
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

      // A null or empty shortcut list leaves all four shortcut texts at their empty defaults.
      if (GlobalVariablesModel.settings.shortcutToolbarList != null && GlobalVariablesModel.settings.shortcutToolbarList.Count > 0)
      {
        string str = String.Empty;

        foreach (ShortcutInfo si in GlobalVariablesModel.settings.shortcutToolbarList)
        {
          // Converts the stored key to display text. The result is compared with the localized
          // "nothing" text below, so a function without a key keeps the empty default instead of
          // showing that text.
          str = TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.HotKeyToString(si.strShortcutKey);

          // Matches on the English function name, so the mapping does not depend on the UI
          // language. Names other than Copy, Paste, Cut and Delete are ignored, and if a name
          // appears twice the later entry overwrites the earlier one.
          if (si.strEnglishFunctionItem.Equals("Copy"))
          {
            if (!str.Equals(Strings.SettingDialogHotKeyNothing))
            {
              CopymenuItemShortcut = str;
            }
          }
          else if (si.strEnglishFunctionItem.Equals("Paste"))
          {
            if (!str.Equals(Strings.SettingDialogHotKeyNothing))
            {
              PastemenuItemShortcut = str;
            }
          }
          else if (si.strEnglishFunctionItem.Equals("Cut"))
          {
            if (!str.Equals(Strings.SettingDialogHotKeyNothing))
            {
              CutmenuItemShortcut = str;
            }
          }
          else if (si.strEnglishFunctionItem.Equals("Delete"))
          {
            if (!str.Equals(Strings.SettingDialogHotKeyNothing))
            {
              DeletemenuItemShortcut = str;
            }
          }
        }
      }
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
    }

    #region MenuCtrl

    #region IMenuEnable

    /// <summary>
    /// Menu Item Delete
    /// </summary>
    public string DeletemenuItem
    {
      get
      {
        return this._deletemenuItem;
      }

      // The setter raises the change event so a caption replaced at runtime reaches the bound menu
      // item; the other caption and shortcut properties below work the same way.
      set
      {
        this._deletemenuItem = value;
        OnPropertyChanged("DeletemenuItem");
      }
    }

    /// <summary>
    /// Menu Item Delete Shortcut Key
    /// </summary>
    public string DeletemenuItemShortcut
    {
      get
      {
        return this._deletemenuItemShortcut;
      }

      set
      {
        this._deletemenuItemShortcut = value;
        OnPropertyChanged("DeletemenuItemShortcut");
      }
    }

    /// <summary>
    /// Menu Item Cut
    /// </summary>
    public string CutmenuItem
    {
      get
      {
        return this._cutmenuItem;
      }

      set
      {
        this._cutmenuItem = value;
        OnPropertyChanged("CutmenuItem");
      }
    }

    /// <summary>
    /// Menu Item Cut Shortcut Key
    /// </summary>
    public string CutmenuItemShortcut
    {
      get
      {
        return this._cutmenuItemShortcut;
      }

      set
      {
        this._cutmenuItemShortcut = value;
        OnPropertyChanged("CutmenuItemShortcut");
      }
    }


    /// <summary>
    /// Menu Item Copy
    /// </summary>
    public string CopymenuItem
    {
      get
      {
        return this._copymenuItem;
      }

      set
      {
        this._copymenuItem = value;
        OnPropertyChanged("CopymenuItem");
      }
    }

    /// <summary>
    /// Menu Item Copy Shortcut Key
    /// </summary>
    public string CopymenuItemShortcut
    {
      get
      {
        return this._copymenuItemShortcut;
      }

      set
      {
        this._copymenuItemShortcut = value;
        OnPropertyChanged("CopymenuItemShortcut");
      }
    }

    /// <summary>
    /// Menu Item Paste
    /// </summary>
    public string PastemenuItem
    {
      get
      {
        return this._pastemenuItem;
      }

      set
      {
        this._pastemenuItem = value;
        OnPropertyChanged("PastemenuItem");
      }
    }

    /// <summary>
    /// Menu Item Paste Shortcut Key
    /// </summary>
    public string PastemenuItemShortcut
    {
      get
      {
        return this._pastemenuItemShortcut;
      }

      set
      {
        this._pastemenuItemShortcut = value;
        OnPropertyChanged("PastemenuItemShortcut");
      }
    }
    #endregion

    /// <summary>
    /// Adorner Visible
    /// </summary>
    public bool AdornerVisible
    {
      get
      {
        return this.adornerVisible;
      }

      // Two separate flags, AdornerVisible and AdornerVisibleAfter, each with its own change
      // event; setting one leaves the other unchanged.
      set
      {
        this.adornerVisible = value;
        OnPropertyChanged("AdornerVisible");
      }
    }
    /// <summary>
    /// Adorner Visible After
    /// </summary>
    public bool AdornerVisibleAfter
    {
      get
      {
        return this.adornerVisibleAfter;
      }

      set
      {
        this.adornerVisibleAfter = value;
        OnPropertyChanged("AdornerVisibleAfter");
      }
    }

    /// <summary>
    /// Image representation of SeparatorString Indicator
    /// </summary>
    public bool IndicatorIsChecked
    {
      get
      {
        return this._indicatorIsChecked;
      }

      // IndicatorIsChecked and IndicatorAfterIsChecked are independent of SeparatorString; nothing
      // here derives them from it, so callers set them directly.
      set
      {
        this._indicatorIsChecked = value;
        OnPropertyChanged("IndicatorIsChecked");
      }
    }
    /// <summary>
    /// Image representation of After Page of SeparatorString Indicator
    /// </summary>
    public bool IndicatorAfterIsChecked
    {
      get
      {
        return this._indicatorAfterIsChecked;
      }

      set
      {
        this._indicatorAfterIsChecked = value;
        OnPropertyChanged("IndicatorAfterIsChecked");
      }
    }

    /// <summary>
    /// Image Scale Mode
    /// </summary>
    public BitmapScalingMode ScaleMode
    {
      get
      {
        return this.scaleMode;
      }

      // SetVM copies this from the model. Raising ScaleMode lets a bound image pick up the new
      // scaling mode; EdgeMode below follows the same pattern.
      set
      {
        this.scaleMode = value;
        OnPropertyChanged("ScaleMode");
      }
    }

    /// <summary>
    /// Image Edge Mode
    /// </summary>
    public EdgeMode EdgeMode
    {
      get
      {
        return this.edgeMode;
      }

      set
      {
        this.edgeMode = value;
        OnPropertyChanged("EdgeMode");
      }
    }

    /// <summary>
    /// Border Color 1
    /// </summary>
    public string BorderColor1
    {
      get
      {
        return this.borderColor1;
      }

      set
      {
        this.borderColor1 = value;
        OnPropertyChanged("BorderColor1");
      }
    }

    /// <summary>
    /// Border Colorr AIQC
    /// </summary>
    public string BorderColor1Aiqc
    {
      get
      {
        return this.borderColor1Aiqc;
      }

      set
      {
        this.borderColor1Aiqc = value;
        OnPropertyChanged("BorderColor1Aiqc");
      }
    }

    /// <summary>
    /// Border Color 1 User Mark
    /// </summary>
    public string BorderColor1UserMark
    {
      get
      {
        return this.borderColor1UserMark;
      }

      set
      {
        this.borderColor1UserMark = value;
        OnPropertyChanged("BorderColor1UserMark");
      }
    }

    /// <summary>
    /// Border Color 1 Multifeed
    /// </summary>
    public string BorderColor1Multifeed
    {
      get
      {
        return this.borderColor1Multifeed;
      }

      set
      {
        this.borderColor1Multifeed = value;
        OnPropertyChanged("BorderColor1Multifeed");
      }
    }

    /// <summary>
    /// Border Color 1 BlankPage
    /// </summary>
    public string BorderColor1BlankPage
    {
      get
      {
        return this._borderColor1BlankPage;
      }

      set
      {
        this._borderColor1BlankPage = value;
        OnPropertyChanged("BorderColor1BlankPage");
      }
    }

    /// <summary>
    /// total page
    /// </summary>
    public string TotalPage
    {
      get
      {
        return this._totalPage;
      }

      // A string copied from the model's TotalpageNo in SetVM; it is stored and shown as-is, not
      // parsed.
      set
      {
        this._totalPage = value;
        OnPropertyChanged("TotalPage");
      }
    }

    /// <summary>
    /// Image CheckBox Visbility
    /// </summary>
    public bool? imageCheckBoxVisbility
    {
      get
      {
        return this.CheckBoxVisbility;
      }

      // Backed by the bool? field CheckBoxVisbility. isChecked, MouseEnter and MouseLeave all
      // write it, so the last writer decides whether the checkbox shows.
      set
      {
        this.CheckBoxVisbility = value;
        OnPropertyChanged("imageCheckBoxVisbility");
      }
    }

    /// <summary>
    /// Page Mark state
    /// </summary>
    public int MarkState
    {
      get
      {
        return markState;
      }

      // Stores the raw bit value and derives at most one PageMark flag from it.
      set
      {
        markState = value;
        // All four flags are cleared first, so after the setter runs no more than one of them is
        // true.
        PageMarkAIQC = false;
        PageMarkUserMarked = false;
        PageMarkMultifeed = false;
        PageMarkBlankPage = false;

        // The priority order is bit 2, then 4, then 1, then 8, not numeric order. For example,
        // MarkState 6 (bits 2 and 4) sets only PageMarkAIQC, and 9 (bits 1 and 8) sets only
        // PageMarkMultifeed. A value with none of these bits, such as 0 or 16, leaves all four
        // false.
        if ((markState & 2) != 0)
        {
          PageMarkAIQC = true;
        }
        else if ((markState & 4) != 0)
        {
          PageMarkUserMarked = true;
        }
        else if ((markState & 1) != 0)
        {
          PageMarkMultifeed = true;
        }
        else if ((markState & 8) != 0)
        {
          PageMarkBlankPage = true;
        }
        // The flags have no notifying setters, so their change events are raised here together
        // with MarkState's own event.
        OnPropertyChanged("MarkState");
        OnPropertyChanged("PageMarkAIQC");
        OnPropertyChanged("PageMarkUserMarked");
        OnPropertyChanged("PageMarkMultifeed");
        OnPropertyChanged("PageMarkBlankPage");
      }
    }

    /// <summary>
    /// Image Index
    /// </summary>
    public int iPageIndex
    {
      get
      {
        return this._index;
      }

      // Raises no change event. A binding to iPageIndex shows whatever value it read first; SetVM
      // sets it from the model.
      set
      {
        this._index = value;
      }
    }

    /// <summary>
    /// Multi-Image
    /// </summary>
    public double MultiImageNumber
    {
      get
      {
        return this.multiImageNum;
      }

      set
      {
        this.multiImageNum = value;
        OnPropertyChanged("MultiImageNumber");
      }
    }

    /// <summary>
    /// Panel Width
    /// </summary>
    public double PanelWidth
    {
      get
      {
        return this.panelWidth;
      }

      set
      {
        this.panelWidth = value;
        OnPropertyChanged("PanelWidth");
      }
    }

    /// <summary>
    /// Document Image File Path
    /// </summary>
    public string documentImagePath
    {
      get
      {
        return this._documentImagePath;
      }

      // documentImage is raised too, because its getter reads the model's image rather than a
      // field here. A new path is therefore what makes a bound image fetch the model image again.
      set
      {
        this._documentImagePath = value;
        OnPropertyChanged("documentImagePath");
        OnPropertyChanged("documentImage");
      }
    }

    /// <summary>
    /// Image representation of document
    /// </summary>
    public ImageSource documentImage
    {
      get
      {
        // Reads myModel, which SetVM assigns; before SetVM runs, myModel is null and this getter
        // throws.
        return myModel.documentImage;
      }
    }

    /// <summary>
    /// Image representation of document
    /// </summary>
    public ImageSource documentThumbnailImage
    {
      get
      {
        // The "as" cast yields null when the model's image is an ImageSource other than
        // BitmapImage, so a binding then shows no image.
        return myModel.documentImage as BitmapImage;
      }
    }

    /// <summary>
    /// Thumbnail image
    /// </summary>
    public BitmapImage bmiImage
    {
      get
      {
        return this._bmiImage;
      }

      set
      {
        this._bmiImage = value;
        OnPropertyChanged("bmiImage");
      }
    }

    /// <summary>
    /// Document Image File Name
    /// </summary>
    public string documentImageName
    {
      get
      {
        return this._imagename;
      }

      set
      {
        this._imagename = value;
        OnPropertyChanged("documentImageName");
      }
    }

    /// <summary>
    /// Checkbox checked
    /// </summary>
    public bool? isChecked
    {
      get
      {
        return this._checked;
      }

      // Besides storing the value, the setter makes checkbox visibility follow the checked state
      // and switches the border brush. Only true selects the background brush; false and null both
      // select the normal brush.
      set
      {
        this._checked = value;
        OnPropertyChanged("isChecked");
        this.imageCheckBoxVisbility = this._checked;
        OnPropertyChanged("imageCheckBoxVisbility");
        if (this._checked == true)
        {
          BrowseItemResultBorder = GlobalVariablesModel.m_brushItemBackground;
        }
        else
        {
          BrowseItemResultBorder = GlobalVariablesModel.m_brushItemNormal;
        }
      }
    }

    /// <summary>
    /// For Progress Visibility is Allocation
    /// </summary>
    public bool? IsEnabled
    {
      get
      {
        return this._enabled;
      }

      set
      {
        this._enabled = value;
        OnPropertyChanged("IsEnabled");
      }
    }

    /// <summary>
    /// Rotate Angle
    /// </summary>
    public double Rotate
    {
      get
      {
        return this._rotate;
      }

      set
      {
        // ShadowRotate is computed from Rotate, so its change event is raised here as well.
        this._rotate = value;
        OnPropertyChanged("Rotate");
        OnPropertyChanged("ShadowRotate");
      }
    }

    /// <summary>
    /// Shadow Rotate Angle
    /// </summary>
    public double ShadowRotate
    {
      get
      {
        // ShadowRotate is Rotate minus 45 degrees, wrapped once: Rotate 0 gives -45 and then 315,
        // Rotate 90 gives 45, and Rotate 450 gives 405 and then 45.
        double dRotate = this.Rotate - 90.0 + 45.0;
        // Only one wrap is applied, so the result stays within 0 up to but not including 360 only
        // while Rotate lies from -315 up to but not including 765. For example, Rotate 900 returns
        // 495.
        if (dRotate >= 360.0)
        {
          dRotate = dRotate - 360.0;
        }
        else if (dRotate < 0.0)
        {
          dRotate = dRotate + 360.0;
        }

        return dRotate;
      }
    }

    /// <summary>
    /// Image Height
    /// </summary>
    public double ImageHeight
    {
      get
      {
        return this.height;
      }

      set
      {
        // Equal values return early, so no change event is raised; the test is exact double
        // equality. ImageWidth below behaves the same way.
        if (this.height == value)
        {
          return;
        }

        this.height = value;
        OnPropertyChanged("ImageHeight");
      }
    }

    /// <summary>
    /// Image Width
    /// </summary>
    public double ImageWidth
    {
      get
      {
        return this.width;
      }

      set
      {
        if (this.width == value)
        {
          return;
        }

        this.width = value;
        OnPropertyChanged("ImageWidth");
      }
    }

    /// <summary>
    /// ResolutionX
    /// </summary>
    public string ResolutionX { get; set; }

    /// <summary>
    /// ResolutionY
    /// </summary>
    public string ResolutionY { get; set; }

    /// <summary>
    /// Width
    /// </summary>
    public string WidthVal
    {
      get
      {
        return this.widthVal;
      }

      set
      {
        this.widthVal = value;
        OnPropertyChanged("WidthVal");
      }
    }

    /// <summary>
    /// Height
    /// </summary>
    public string HeightVal
    {
      get
      {
        return this.heightVal;
      }

      set
      {
        this.heightVal = value;
        OnPropertyChanged("HeightVal");
      }
    }

    /// <summary>
    /// Depth
    /// </summary>
    public string DepthVal { get; set; }

    public string PageSide { get; set; }

    /// <summary>
    /// Page No
    /// </summary>
    public string PageVal
    {
      get
      {
        return this._pageVal;
      }

      set
      {
        // Only a different string raises PageVal. The mouse handlers parse this value as a 1-based
        // page number, so it must hold digits for the hover status message to work.
        if (this._pageVal != value)
        {
          this._pageVal = value;
          this.OnPropertyChanged("PageVal");
        }
      }
    }

    /// <summary>
    /// IsDeleteEnabled
    /// </summary>
    public bool? IsDeleteEnabled
    {
      get
      {
        // Like each menu enable flag below, the value is not stored here. Each read fetches the
        // shared ScanThumbnailViewModel and forwards its flag, and any exception, including one
        // from a null view model, is logged and reported as false. Bindings see a new value only
        // after UpdateMenuItem raises the change event.
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.IsDeleteEnabled;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to IsDeleteEnabled.ErrorCode:{0}", ex.Message));
          return false;
        }
      }
    }

    /// <summary>
    /// IsRotate90Enabled
    /// </summary>
    public bool? IsRotate90Enabled
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.IsRotate90Enabled;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to IsRotate90Enabled.ErrorCode:{0}", ex.Message));
          return false;
        }
      }
    }

    /// <summary>
    /// IsRotateNegative90Enabled
    /// </summary>
    public bool? IsRotateNegative90Enabled
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.IsRotateNegative90Enabled;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to IsRotateNegative90Enabled.ErrorCode:{0}", ex.Message));
          return false;
        }
      }
    }

    /// <summary>
    /// IsRotate180Enabled
    /// </summary>
    public bool? IsRotate180Enabled
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.IsRotate180Enabled;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to IsRotate180Enabled.ErrorCode:{0}", ex.Message));
          return false;
        }
      }
    }

    /// <summary>
    /// IsCutEnabled
    /// </summary>
    public bool? IsCutEnabled
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.IsCutEnabled;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to IsCutEnabled.ErrorCode:{0}", ex.Message));
          return false;
        }
      }
    }

    /// <summary>
    /// IsCopyEnabled
    /// </summary>
    public bool? IsCopyEnabled
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.IsCopyEnabled;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to IsCopyEnabled.ErrorCode:{0}", ex.Message));
          return false;
        }
      }
    }

    /// <summary>
    /// IsPasteEnabled
    /// </summary>
    public bool IsPasteEnabled
    {
      get
      {
        // Typed as plain bool, unlike the bool? flags around it; a failure still yields false.
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.IsPasteEnabled;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to IsPasteEnabled.ErrorCode:{0}", ex.Message));
          return false;
        }
      }
    }
    
    /// <summary>
    /// IsMarkEnabled
    /// </summary>
    public bool? IsMarkEnabled
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          // Mark and Unmark are two separate flags read from the list view model, so both can be
          // true, or both false, at the same time; this item does not relate them to its own
          // MarkState.
          return thumbnailViewModel.IsMarkEnabled;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to IsMarkEnabled.ErrorCode:{0}", ex.Message));
          return false;
        }
      }
    }
    
    /// <summary>
    /// IsUnmarkEnabled
    /// </summary>
    public bool? IsUnmarkEnabled
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.IsUnmarkEnabled;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to IsUnmarkEnabled.ErrorCode:{0}", ex.Message));
          return false;
        }
      }
    }

    /// <summary>
    /// IsAddScanEnabled
    /// </summary>
    public bool? IsAddScanEnabled
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          // The four scan flags (add, assisted add, replace, assisted replace) are forwarded one
          // by one, so each can differ from the others.
          return thumbnailViewModel.IsAddScanEnabled;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to IsAddScanEnabled.ErrorCode:{0}", ex.Message));
          return false;
        }
      }
    }

    /// <summary>
    /// IsAssistedAddScanEnabled
    /// </summary>
    public bool? IsAssistedAddScanEnabled
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.IsAssistedAddScanEnabled;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to IsAssistedAddScanEnabled.ErrorCode:{0}", ex.Message));
          return false;
        }
      }
    }

    /// <summary>
    /// IsReplaceScanEnabled
    /// </summary>
    public bool? IsReplaceScanEnabled
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.IsReplaceScanEnabled;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to IsReplaceScanEnabled.ErrorCode:{0}", ex.Message));
          return false;
        }
      }
    }

    /// <summary>
    /// IsAssistedReplaceScanEnabled
    /// </summary>
    public bool? IsAssistedReplaceScanEnabled
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.IsAssistedReplaceScanEnabled;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to IsAssistedReplaceScanEnabled.ErrorCode:{0}", ex.Message));
          return false;
        }
      }
    }

    /// <summary>
    /// IsSplitDocEnabled
    /// </summary>
    public bool? IsSplitDocEnabled
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.IsSplitDocEnabled;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to IsSplitDocEnabled.ErrorCode:{0}", ex.Message));
          return false;
        }
      }
    }

    /// <summary>
    /// IsInsertFileEnabled
    /// </summary>
    public bool? IsInsertFileEnabled
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.IsInsertFileEnabled;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to IsInsertFileEnabled.ErrorCode:{0}", ex.Message));
          return false;
        }
      }
    }


    /// <summary>
    /// IsBrowseEnabled
    /// </summary>
    public bool? IsBrowseEnabled
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.IsBrowseEnabled;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to IsFullPageViewEnabled.ErrorCode:{0}", ex.Message));
          return false;
        }
      }
    }

    /// <summary>
    /// IsThumbnailViewEnabled
    /// </summary>
    public bool? IsThumbnailViewEnabled
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          // The four view-mode flags (browse, thumbnail, full page, two page) are read
          // independently from the list view model; none is inferred from another here.
          return thumbnailViewModel.IsThumbnailViewEnabled;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to IsFullPageViewEnabled.ErrorCode:{0}", ex.Message));
          return false;
        }
      }
    }

    /// <summary>
    /// IsFullPageViewEnabled
    /// </summary>
    public bool? IsFullPageViewEnabled
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.IsFullPageViewEnabled;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to IsFullPageViewEnabled.ErrorCode:{0}", ex.Message));
          return false;
        }
      }
    }

    /// <summary>
    /// IsTwoPageViewEnabled
    /// </summary>
    public bool? IsTwoPageViewEnabled
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.IsTwoPageViewEnabled;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to IsTwoPageViewEnabled.ErrorCode:{0}", ex.Message));
          return false;
        }
      }
    }

    /// <summary>
    /// Browse Item Result Border
    /// </summary>
    public Brush BrowseItemResultBorder
    {
      get
      {
        return this._browseItemResultBorder;
      }

      set
      {
        this._browseItemResultBorder = value;
        OnPropertyChanged("BrowseItemResultBorder");
      }
    }

    /// <summary>
    /// IndexItem
    /// </summary>
    public int IndexItem
    {
      // Set from model.index in SetVM and passed to the list view model as editSepIndex when a
      // separator window opens; it is -1 until SetVM runs and raises no change event.
      get
      {
        return indexItem;
      }
      set
      {
        indexItem = value;
      }
    }

    /// <summary>
    /// AddScanCommand
    /// </summary>
    public ICommand AddScanCommand
    {
      get
      {
        // Commands are forwarded the same way as the enable flags, so this item's menu runs the
        // list view model's shared command objects. On failure the getter returns null, which
        // leaves the bound menu item without a command.
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.AddScanCommand;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to AddScanCommand.ErrorCode:{0}", ex.Message));
          return null;
        }
      }
    }

    /// <summary>
    /// AssistedAddScanCommand
    /// </summary>
    public ICommand AssistedAddScanCommand
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.AssistedAddScanCommand;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to AssistedAddScanCommand.ErrorCode:{0}", ex.Message));
          return null;
        }
      }
    }

    /// <summary>
    /// ReplaceScanCommand
    /// </summary>
    public ICommand ReplaceScanCommand
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.ReplaceScanCommand;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to ReplaceScanCommand.ErrorCode:{0}", ex.Message));
          return null;
        }
      }
    }

    /// <summary>
    /// AssistedReplaceScanCommand
    /// </summary>
    public ICommand AssistedReplaceScanCommand
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.AssistedReplaceScanCommand;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to AssistedReplaceScanCommand.ErrorCode:{0}", ex.Message));
          return null;
        }
      }
    }

    /// <summary>
    /// Rotate Left 90 Command
    /// </summary>
    public ICommand Rotate90Command
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          // Each read goes through getThumbnailView again, so a binding that reads this after the
          // list view model replaces its command gets the new one.
          return thumbnailViewModel.Rotate90Command;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to Rotate90Command.ErrorCode:{0}", ex.Message));
          return null;
        }
      }
    }

    /// <summary>
    /// Rotate Right 90 Command
    /// </summary>
    public ICommand RotateNegative90Command
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.RotateNegative90Command;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to RotateNegative90Command.ErrorCode:{0}", ex.Message));
          return null;
        }
      }
    }

    /// <summary>
    /// Rotate 180 Command
    /// </summary>
    public ICommand Rotate180Command
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.Rotate180Command;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to Rotate180Command.ErrorCode:{0}", ex.Message));
          return null;
        }
      }
    }

    /// <summary>
    /// Delete Command
    /// </summary>
    public ICommand DeleteCommand
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.DeleteCommand;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to DeleteCommand.ErrorCode:{0}", ex.Message));
          return null;
        }
      }
    }

    /// <summary>
    /// Cut Command
    /// </summary>
    public ICommand CutCommand
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.CutCommand;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to CutCommand.ErrorCode:{0}", ex.Message));
          return null;
        }
      }
    }

    /// <summary>
    /// Copy Command
    /// </summary>
    public ICommand CopyCommand
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.CopyCommand;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to CopyCommand.ErrorCode:{0}", ex.Message));
          return null;
        }
      }
    }

    /// <summary>
    /// Paste Command
    /// </summary>
    public ICommand PasteCommand
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.PasteCommand;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to PasteCommand.ErrorCode:{0}", ex.Message));
          return null;
        }
      }
    }

    /// <summary>
    /// SplitDocCommand
    /// </summary>
    public ICommand SplitDocCommand
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.SplitDocCommand;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to SplitDocCommand.ErrorCode:{0}", ex.Message));
          return null;
        }
      }
    }

    /// <summary>
    /// MarkCommand
    /// </summary>
    public ICommand MarkCommand
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.MarkCommand;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to MarkCommand.ErrorCode:{0}", ex.Message));
          return null;
        }
      }
    }

    /// <summary>
    /// UnmarkCommand
    /// </summary>
    public ICommand UnmarkCommand
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.UnmarkCommand;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to UnmarkCommand.ErrorCode:{0}", ex.Message));
          return null;
        }
      }
    }

    /// <summary>
    /// BrowseCommand
    /// </summary>
    public ICommand BrowseCommand
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.BrowseCommand;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to FullPageViewCommand.ErrorCode:{0}", ex.Message));
          return null;
        }
      }
    }

    /// <summary>
    /// ThumbnailViewCommand
    /// </summary>
    public ICommand ThumbnailViewCommand
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.ThumbnailViewCommand;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to FullPageViewCommand.ErrorCode:{0}", ex.Message));
          return null;
        }
      }
    }

    /// <summary>
    /// FullPageViewCommand
    /// </summary>
    public ICommand FullPageViewCommand
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.FullPageViewCommand;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to FullPageViewCommand.ErrorCode:{0}", ex.Message));
          return null;
        }
      }
    }

    /// <summary>
    /// TwoPageViewCommand
    /// </summary>
    public ICommand TwoPageViewCommand
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.TwoPageViewCommand;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to TwoPageViewCommand.ErrorCode:{0}", ex.Message));
          return null;
        }
      }
    }

    /// <summary>
    /// InsertFileCommand
    /// </summary>
    public ICommand InsertFileCommand
    {
      get
      {
        try
        {
          ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
          return thumbnailViewModel.InsertFileCommand;
        }
        catch (Exception ex)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to InsertFileCommand.ErrorCode:{0}", ex.Message));
          return null;
        }
      }
    }

    /// <summary>
    /// ShowAddSeparatorCommand
    /// </summary>
    public ICommand ShowAddSeparatorCommand
    {
      get
      {
        // A new RelayCommand is built on every read and stored in _Command, which
        // ShowInsertSeparatorPageCommand also overwrites. Each returned command still calls
        // ShowEditSeparatorWindow with its own mode, because the lambda captures only this
        // instance.
        _Command = new RelayCommand(param =>
        {
          ShowEditSeparatorWindow(Const.SEPARATOR_EDIT_MODE.ADD);
        }
            );
        return _Command;
      }
    }

    /// <summary>
    /// ShowInsertSeparatorPageCommand
    /// </summary>
    public ICommand ShowInsertSeparatorPageCommand
    {
      get
      {
        // Same pattern with INSERT_PAGE. ShowEditSeparatorWindow prepares both modes alike and
        // only passes the mode on to the list view model.
        _Command = new RelayCommand(param =>
        {
          ShowEditSeparatorWindow(Const.SEPARATOR_EDIT_MODE.INSERT_PAGE);
        }
            );
        return _Command;
      }
    }
    #endregion
    #region Operation Method
    /// <summary>
    /// Model assignment
    /// </summary>
    /// <param name="model">Model</param>
    public void SetVM(ScanThumbnailItemModel model)
    {
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

      // If any step throws, the properties after it keep their previous values, and only a log
      // entry records the failure.
      try
      {
        // myModel is assigned first because the documentImagePath setter raises documentImage,
        // whose getter reads myModel.
        this.myModel = model;
        // iPageIndex, TwoSidesFlag, ResolutionX and ResolutionY, DepthVal, PageSide and
        // SeparatorString raise no change events, so a view that read them before SetVM keeps the
        // old values.
        this.iPageIndex = model.iPageIndex;
        this.documentImagePath = model.documentImagePath;
        this.documentImageName = model.documentImageName;
        this.IndexItem = model.index;
        this.TwoSidesFlag = model.TwoSidesFlag;
        this.ResolutionX = model.ResolutionX;
        this.ResolutionY = model.ResolutionY;
        this.WidthVal = model.WidthVal;
        this.HeightVal = model.HeightVal;
        this.DepthVal = model.DepthVal;
        // The model's multiStreamNum goes into MultiImageNumber. pageNo and TotalpageNo are
        // strings copied unchanged into PageVal and TotalPage.
        this.MultiImageNumber = model.multiStreamNum;
        this.PageVal = model.pageNo;
        this.TotalPage = model.TotalpageNo;
        this.PageSide = model.PageSide;
        this.ScaleMode = model.ScaleMode;
        this.EdgeMode = model.EdgeMode;
        this.SeparatorString = model.SeparatorString;
        // MarkState is set last; its setter derives the four PageMark flags from the bits and
        // raises their change events.
        this.MarkState = model.MarkState;
      }
      catch (Exception ex)
      {
        Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to SetVM.ErrorCode:{0}", ex.Message));
      }
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
    }

    /// <summary>
    /// Update Menu Item
    /// </summary>
    public void UpdateMenuItem()
    {
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

      try
      {
        // The enable flags are computed when read, so raising their names is what makes bindings
        // fetch current values; call this after the list view model's state changes. The command
        // properties are not raised here.
        this.OnPropertyChanged("IsAddScanEnabled");
        this.OnPropertyChanged("IsAssistedAddScanEnabled");
        this.OnPropertyChanged("IsReplaceScanEnabled");
        this.OnPropertyChanged("IsAssistedReplaceScanEnabled");
        this.OnPropertyChanged("IsRotate90Enabled");
        this.OnPropertyChanged("IsRotateNegative90Enabled");
        this.OnPropertyChanged("IsRotate180Enabled");
        this.OnPropertyChanged("IsDeleteEnabled");
        this.OnPropertyChanged("IsCutEnabled");
        this.OnPropertyChanged("IsCopyEnabled");
        this.OnPropertyChanged("IsPasteEnabled");
        this.OnPropertyChanged("IsSplitDocEnabled");
        this.OnPropertyChanged("IsMarkEnabled");
        this.OnPropertyChanged("IsUnmarkEnabled");
        this.OnPropertyChanged("IsBrowseEnabled");
        this.OnPropertyChanged("IsThumbnailViewEnabled");
        this.OnPropertyChanged("IsFullPageViewEnabled");
        this.OnPropertyChanged("IsTwoPageViewEnabled");
        this.OnPropertyChanged("IsInsertFileEnabled");
      }
      catch (Exception ex)
      {
        Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to UpdateMenuItem.ErrorCode:{0}", ex.Message));
      }
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
    }

    /// <summary>
    /// Operation Rotate
    /// </summary>
    /// <param name="orientation">Orientation</param>
    public void operationRotate(PageInfo.ORIENTATION orientation)
    {
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

      try
      {
        // Rotate is increased rather than set, and this method never reduces it modulo 360, so
        // four 90-degree turns leave it at 360, not 0. Only ShadowRotate wraps its own result.
        if (orientation == PageInfo.ORIENTATION.ORIENTATION_90)
        {
          this.Rotate = this.Rotate + 90;
          // A quarter turn swaps the width and height display strings; for example, a width of
          // "210" and height of "297" become "297" and "210". The 180 case keeps them.
          string tmp = this.HeightVal;
          this.HeightVal = this.WidthVal;
          this.WidthVal = tmp;
        }
        else if (orientation == PageInfo.ORIENTATION.ORIENTATION_180)
        {
          this.Rotate = this.Rotate + 180;
        }
        else if (orientation == PageInfo.ORIENTATION.ORIENTATION_270)
        {
          // Adding 270 gives the same displayed orientation as a -90 turn and swaps the strings as
          // in the 90 case. Any other orientation value changes nothing.
          this.Rotate = this.Rotate + 270;
          string tmp = this.HeightVal;
          this.HeightVal = this.WidthVal;
          this.WidthVal = tmp;
        }
      }
      catch (Exception ex)
      {
        Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to operationRotate.ErrorCode:{0}", ex.Message));
      }
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
    }

    /// <summary>
    /// Operation Rotate
    /// </summary>
    /// <param name="dOrientation">Orientation</param>
    public void operationRotate(double dOrientation)
    {
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

      try
      {
        // Adds the given angle as-is, without swapping WidthVal and HeightVal and without
        // wrapping; a negative value turns the other way.
        this.Rotate = this.Rotate + dOrientation;
      }
      catch (Exception ex)
      {
        Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to operationRotate.ErrorCode:{0}", ex.Message));
      }
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
    }

    /// <summary>
    /// Operation Rotate for Page View
    /// </summary>
    /// <param name="dOrientation">Orientation</param>
    public void operationPageViewRotate(double dOrientation)
    {
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

      try
      {
        // Replaces the accumulated angle with an absolute one, unlike the operationRotate
        // overloads, which add to it.
        this.Rotate = dOrientation;
      }
      catch (Exception ex)
      {
        Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to operationPageViewRotate.ErrorCode:{0}", ex.Message));
      }
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
    }

    /// <summary>
    /// One Side is Selected
    /// </summary>
    public void SingleSelect(object sender, MouseButtonEventArgs e)
    {
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

      try
      {
        // Looks up the enclosing ScanThumbnailView from the sender; without it there is no list in
        // which to select.
        ScanThumbnailView thumbnailView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ScanThumbnailView>(sender as FrameworkElement);
        // Selection is skipped when the event came from the checkbox, when the pointer is not at
        // currentMousePoint (recorded at the press in ItemClickedDown), or when no list view model
        // is found. Because of the position test, a press and release at different points, as when
        // the mouse moves while held, do not collapse the selection to this item.
        if ((e != null && e.Source.GetType() == typeof(CheckBox)) || this.currentMousePoint != e.GetPosition(Application.Current.MainWindow) || thumbnailView == null || thumbnailView.VM == null)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
          return;
        }
        this.SingleSelect(thumbnailView.VM);
      }
      catch (Exception ex)
      {
        Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to SingleSelect.ErrorCode:{0}", ex.Message));
      }
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
    }

    /// <summary>
    /// One Side is Selected
    /// </summary>
    /// <param name="ScanThumbnailViewModel">ScanThumbnailViewModel</param>
    public void SingleSelect(ScanThumbnailViewModel ScanThumbnailViewModel)
    {
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

      try
      {
        // Checks this item first, then unchecks every other item in the list, so only this one
        // stays checked. Each assignment also updates that item's border brush and checkbox
        // visibility through the isChecked setter.
        isChecked = true;
        foreach (ScanThumbnailItemViewModel vm in ScanThumbnailViewModel.itemViewModel.Where(vm => vm != this))
        {
          vm.isChecked = false;
        }
        // The list view model is then told about the newly checked item, and CountCheckedDocuments
        // gets a one-item list that holds only this item.
        ScanThumbnailViewModel.CheckThumbnailItem(true, this, true);
        List<ScanThumbnailItemViewModel> targetVMList = new List<ScanThumbnailItemViewModel>();
        targetVMList.Add(this);
        ScanThumbnailViewModel.CountCheckedDocuments(1, false, false, targetVMList);
      }
      catch (Exception ex)
      {
        Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to SingleSelect.ErrorCode:{0}", ex.Message));
      }
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
    }

    /// <summary>
    /// If the One Side is Clicked Down
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">MouseButtonEventArgs</param>
    public void ItemClickedDown(object sender, MouseButtonEventArgs e)
    {
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

      try
      {
        ScanThumbnailViewModel viewModel = WorkSpaceInstance.Instance.getThumbnailView();
        // This runs before the checkbox test, so even a click on the checkbox calls
        // SetStoryboardUnchecked.
        viewModel.SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NOT_CREATE);
        // Checkbox clicks are left to the checkbox's own binding; the rest of this handler deals
        // only with presses on the rest of the item.
        if (e != null && e.Source.GetType() == typeof(CheckBox))
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));

          return;
        }
        // Each press clears any pending full-page request and records the press time that
        // ItemClickedUp compares against its 150 ms limit.
        this.doOpenFullPageView = false;
        this.mouseLeftButtonDownTime = DateTime.Now;
        ScanThumbnailView thumbnailView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ScanThumbnailView>(sender as FrameworkElement);
        if (thumbnailView == null || thumbnailView.VM == null)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
          return;
        }
        // Shift with the left button hands range selection to the list view model. It returns
        // before SetShiftFirstIndex, so the item recorded there stays the one from the last press
        // without Shift.
        if ((Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) && e.ChangedButton == MouseButton.Left)
        {
          thumbnailView.VM.ShiftSelect(this);
          Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
          return;
        }
        thumbnailView.VM.SetShiftFirstIndex(this);
        // Ctrl with the left button toggles only this item. If isChecked is null, !isChecked is
        // also null, so it stays null and is reported to the list as unchecked. The timing below
        // is skipped, so Ctrl presses do not update lastTapTime.
        if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) && e.ChangedButton == MouseButton.Left)
        {
          isChecked = !isChecked;
          if (isChecked == true)
          {
            thumbnailView.VM.CheckThumbnailItem(true, this, true);
          }
          else
          {
            thumbnailView.VM.CheckThumbnailItem(false, this, true);
          }
          thumbnailView.VM.CountCheckedDocuments(1, false);
          Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
          return;
        }
        // lastTapTime starts at DateTime.MinValue, so the first press always counts as a single
        // press. For example, presses at 0 ms and 300 ms give a period of 300 ms, which is below
        // 500, so the second press arms doOpenFullPageView; a third press at 900 ms gives 600 ms
        // and counts as single again.
        DateTime now = DateTime.Now;
        double lastMouseClickPeriod = (now - this.lastTapTime).TotalMilliseconds;
        this.lastTapTime = now;
        if (lastMouseClickPeriod >= 500)
        {
          // The press position is stored in main-window coordinates so SingleSelect can compare
          // the release position against it.
          this.currentMousePoint = e.GetPosition(Application.Current.MainWindow);
          // An unchecked item is selected at once. An already checked item only sets
          // _imageIsChecked, which defers the single select to the release, so pressing one of
          // several checked items leaves all of them checked until ItemClickedUp decides.
          if (isChecked == false)
          {
            isChecked = true;
            this.SingleSelect(sender, e);
            this._imageIsChecked = false;
          }
          else
          {
            _imageIsChecked = true;
          }
        }
        else
        {
          // A second press within 500 ms neither selects nor toggles; it only arms the full-page
          // request for the release.
          doOpenFullPageView = true;
        }
      }
      catch (Exception ex)
      {
        Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to ItemClickedDown.ErrorCode:{0}", ex.Message));
      }
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
    }

    /// <summary>
    /// If the One Side is Clicked Up
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">MouseButtonEventArgs</param>
    public void ItemClickedUp(object sender, MouseButtonEventArgs e)
    {
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

      try
      {
        if (e != null && e.Source.GetType() == typeof(CheckBox))
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
          return;
        }
        // A single select deferred from the press is carried out now. SingleSelect(sender, e)
        // compares the release position with currentMousePoint and does nothing if the pointer
        // moved.
        if (_imageIsChecked)
        {
          _imageIsChecked = false;
          this.SingleSelect(sender, e);
        }
        // The full page view opens only when the second press of a double press is released within
        // 150 ms of that press. For example, a second press at 300 ms and a release at 400 ms give
        // 100 ms and open it, while a release at 500 ms gives 200 ms and drops the request. The
        // flag is cleared either way.
        if (doOpenFullPageView)
        {
          doOpenFullPageView = false;
          TimeSpan tmpTimeSpan = DateTime.Now.Subtract(mouseLeftButtonDownTime);
          if (tmpTimeSpan.TotalMilliseconds <= 150)
          {
            ScanThumbnailView thumbnailView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ScanThumbnailView>(sender as FrameworkElement);
            if (thumbnailView == null || thumbnailView.VM == null)
            {
              Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
              return;
            }
            // This item is checked before FullPageView is called; other checked items are not
            // unchecked here.
            isChecked = true;
            thumbnailView.VM.FullPageView();
          }
        }
      }
      catch (Exception ex)
      {
        Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to ItemClickedUp.ErrorCode:{0}", ex.Message));
      }
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
    }


    /// <summary>
    /// If the One Side is Touched Down
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">TouchEventArgs</param>
    public void ItemTouchedDown(object sender, TouchEventArgs e)
    {
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

      try
      {
        // Follows the same steps as ItemClickedDown and shares lastTapTime, doOpenFullPageView and
        // mouseLeftButtonDownTime with the mouse handlers. Shift and Ctrl act without any button
        // test, and currentMousePoint is not recorded.
        ScanThumbnailViewModel viewModel = WorkSpaceInstance.Instance.getThumbnailView();
        viewModel.SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NOT_CREATE);
        if (e != null && e.Source.GetType() == typeof(CheckBox))
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));

          return;
        }
        this.doOpenFullPageView = false;
        this.mouseLeftButtonDownTime = DateTime.Now;
        ScanThumbnailView thumbnailView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ScanThumbnailView>(sender as FrameworkElement);
        if (thumbnailView == null || thumbnailView.VM == null)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
          return;
        }
        if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
        {
          thumbnailView.VM.ShiftSelect(this);
          Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
          return;
        }
        thumbnailView.VM.SetShiftFirstIndex(this);
        if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
        {
          isChecked = !isChecked;
          if (isChecked == true)
          {
            thumbnailView.VM.CheckThumbnailItem(true, this, true);
          }
          else
          {
            thumbnailView.VM.CheckThumbnailItem(false, this, true);
          }
          thumbnailView.VM.CountCheckedDocuments(1, false);
          Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
          return;
        }
        DateTime now = DateTime.Now;
        double lastMouseClickPeriod = (now - this.lastTapTime).TotalMilliseconds;
        this.lastTapTime = now;
        if (lastMouseClickPeriod >= 500)
        {
          // An unchecked item is selected through SingleSelect(ScanThumbnailViewModel), which has
          // no position test, so a touch selects even if the finger moved.
          if (isChecked == false)
          {
            isChecked = true;
            thumbnailView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ScanThumbnailView>(sender as FrameworkElement);
            if (thumbnailView != null && thumbnailView.VM != null)
            {
              this.SingleSelect(thumbnailView.VM);
            }
            this._imageIsChecked = false;
          }
          else
          {
            _imageIsChecked = true;
          }
        }
        else
        {
          doOpenFullPageView = true;
        }
      }
      catch (Exception ex)
      {
        Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to ItemTouchedDown.ErrorCode:{0}", ex.Message));
      }
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
    }

    /// <summary>
    /// If the One Side is Touched Up
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">TouchEventArgs</param>
    public void ItemTouchedUp(object sender, TouchEventArgs e)
    {
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

      try
      {
        if (e != null && e.Source.GetType() == typeof(CheckBox))
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
          return;
        }

        // The deferred single select uses the list view model overload, so unlike the mouse path
        // it runs wherever the touch was lifted.
        if (_imageIsChecked)
        {
          _imageIsChecked = false;
          ScanThumbnailView thumbnailView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ScanThumbnailView>(sender as FrameworkElement);
          if (thumbnailView != null && thumbnailView.VM != null)
          {
            this.SingleSelect(thumbnailView.VM);
          }
        }
        if (doOpenFullPageView)
        {
          doOpenFullPageView = false;
          TimeSpan tmpTimeSpan = DateTime.Now.Subtract(mouseLeftButtonDownTime);
          // Uses the same 150 ms press-to-release limit as the mouse path, measured from the time
          // stored in mouseLeftButtonDownTime at the touch press.
          if (tmpTimeSpan.TotalMilliseconds <= 150)
          {
            ScanThumbnailView thumbnailView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ScanThumbnailView>(sender as FrameworkElement);
            if (thumbnailView == null || thumbnailView.VM == null)
            {
              Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
              return;
            }
            isChecked = true;
            thumbnailView.VM.FullPageView();
          }
        }
      }
      catch (Exception ex)
      {
        Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to ItemTouchedUp.ErrorCode:{0}", ex.Message));
      }
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
    }

    /// <summary>
    /// Add SeparatorPage
    /// </summary>
    /// <param name="sepEditMode">sepEditMode</param>
    private void ShowEditSeparatorWindow(Const.SEPARATOR_EDIT_MODE sepEditMode)
    {
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

      try
      {
        ScanThumbnailViewModel thumbnailView = null;
        thumbnailView = WorkSpaceInstance.Instance.getThumbnailView();
        // Without a list view model, nothing is shown and no error is logged.
        if (thumbnailView == null)
        {
          Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
          return;
        }
        switch (sepEditMode)
        {
          case Const.SEPARATOR_EDIT_MODE.ADD:
          case Const.SEPARATOR_EDIT_MODE.INSERT_PAGE:
            // The separator target index comes from this item's IndexItem, and SeparatorContent is
            // cleared so the window starts empty in both modes. Any other mode value falls to
            // default and does nothing.
            thumbnailView.editSepIndex = indexItem;
            thumbnailView.SeparatorContent = string.Empty;
            thumbnailView.ShowEditSeparatorWindow(sepEditMode);
            break;
          default:
            break;
        }
      }
      catch (Exception ex)
      {
        Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to ShowEditSeparatorWindow.ErrorCode:{0}", ex.Message));
      }
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
    }

    /// <summary>
    /// ScanThumbnailItemView MouseEnter Event
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">MouseEventArgs</param>
    public void ScanThumbnailItemView_MouseEnter(object sender, MouseEventArgs e)
    {
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
      try
      {
        // Hovering shows the checkbox and the background brush, the same look as a checked item;
        // MouseLeave reverts both only for an unchecked item.
        imageCheckBoxVisbility = true;
        BrowseItemResultBorder = GlobalVariablesModel.m_brushItemBackground;
      }
      catch (Exception ex)
      {
        Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to ScanThumbnailItemView_MouseEnter.ErrorCode:{0}", ex.Message));
      }
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
    }

    /// <summary>
    /// ScanThumbnailItemView MouseLeave Event
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">MouseEventArgs</param>
    public void ScanThumbnailItemView_MouseLeave(object sender, MouseEventArgs e)
    {
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

      try
      {
        ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
        // PageVal is a 1-based page number string, while the status message takes a 0-based index,
        // so "3" becomes 2. A null or non-numeric PageVal throws here, is logged, and skips the
        // hover reset below.
        int pageNumber = int.Parse(PageVal) - 1;
        if (thumbnailViewModel != null)
        {
          thumbnailViewModel.SetStatusMessage(pageNumber, Const.STATUSMSGFLG.ITEMVIEW, string.Empty, 0);
        }

        // isChecked == false is false for null, so a null state also keeps the hover look after
        // the mouse leaves.
        if (isChecked == false)
        {
          imageCheckBoxVisbility = false;
          BrowseItemResultBorder = GlobalVariablesModel.m_brushItemNormal;
        }
      }
      catch (Exception ex)
      {
        Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to ScanThumbnailItemView_MouseLeave.ErrorCode:{0}", ex.Message));
      }
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
    }

    /// <summary>
    /// ScanThumbnailItemView MouseMove Event
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">MouseEventArgs</param>
    public void ScanThumbnailItemView_MouseMove(object sender, MouseEventArgs e)
    {
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

      try
      {
        ScanThumbnailViewModel thumbnailViewModel = WorkSpaceInstance.Instance.getThumbnailView();
        // Refreshes the status message for this page on every mouse move, using the same 0-based
        // conversion as MouseLeave.
        int pageNumber = int.Parse(PageVal) - 1;
        if (thumbnailViewModel != null)
        {
          thumbnailViewModel.SetStatusMessage(pageNumber, Const.STATUSMSGFLG.ITEMVIEW, string.Empty, 0);
        }
      }
      catch (Exception ex)
      {
        Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to ScanThumbnailItemView_MouseMove.ErrorCode:{0}", ex.Message));
      }
      Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("ScanThumbnailItemViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
    }
    #endregion
  }
}
