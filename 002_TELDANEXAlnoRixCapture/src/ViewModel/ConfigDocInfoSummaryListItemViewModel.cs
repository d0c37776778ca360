/*
 * View model for one row of the document info summary list. It holds the title and content text,
 * the warning message and its colour, visibility flags for the line, menu icon, colon and tooltip,
 * and the margins and line length. Each settable property raises PropertyChanged on every
 * assignment so that bound controls refresh. The row's UI part is held through a WeakReference.
 * MenuTitleWidth is read-only and is derived from the global language flags.
 */
using System;
using System.Windows;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.View.UIParts;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// 文書情報 サマリ項目 View Model
    /// </summary>
    public class ConfigDocInfoSummaryListItemViewModel : ViewModelBase
    {
        /// <summary>
        /// ビューホルダー
        /// </summary>
        private WeakReference _viewHolder;

        /// <summary>
        /// ビュー
        /// </summary>
        public ConfigDocInfoSummaryListItemUIParts view
        {
            get
            {
                // Returns null when the view was never set, was cleared, or has been garbage
                // collected.
                if (_viewHolder == null || _viewHolder.IsAlive == false)
                {
                    return null;
                }
                else
                {
                    // The `as` cast returns null if the stored target is some other type.
                    return _viewHolder.Target as ConfigDocInfoSummaryListItemUIParts;
                }
            }
            set
            {
                if (value == null)
                {
                    _viewHolder = null;
                }
                else
                {
                    // The weak reference keeps this row view model from holding the UI part alive.
                    _viewHolder = new WeakReference(value);
                }
            }
        }

        /// <summary>
        /// Mouse Down Warning Icon QA情報を保持する
        /// </summary>
        public string m_strIconMouseDownShowMSG = string.Empty;

        /// <summary>
        /// 水平線 描画フラグ
        /// </summary>
        private Visibility _titleLineVisibility = Visibility.Hidden;
        /// <summary>
        /// 水平線 描画フラグを設定する
        /// </summary>
        public Visibility TitleLineVisibility 
        {
            get
            {
                return _titleLineVisibility;
            }
            set
            {
                // The notification fires on every assignment, even when the value is unchanged;
                // the other setters below behave the same way.
                _titleLineVisibility = value;
                base.OnPropertyChanged("TitleLineVisibility");
            }
        }

        /// <summary>
        /// メニュー アイコン 描画フラグ
        /// </summary>
        private Visibility _menuVisibility;
        /// <summary>
        ///  メニュー アイコン 描画フラグを設定する
        /// </summary>
        public Visibility MenuVisibility
        {
            get
            {
                return _menuVisibility;
            }
            set
            {
                _menuVisibility = value;
                base.OnPropertyChanged("MenuVisibility");
            }
        }

        /// <summary>
        /// Colon Icon　描画フラグ
        /// </summary>
        private Visibility _textColonVisibility;
        /// <summary>
        /// Colon Icon　描画フラグを設定する
        /// </summary>
        public Visibility TextColonVisibility
        {
            get
            {
                return _textColonVisibility;
            }
            set
            {
                _textColonVisibility = value;
                base.OnPropertyChanged("TextColonVisibility");
            }
        }

        /// <summary>
        /// 警告・エラー 色設定
        /// </summary>
        private string _showWarningMSGColor;

        /// <summary>
        /// 警告・エラー 色設定
        /// </summary>
        public string ShowWarningMSGColor
        { 
            get
            {
                return _showWarningMSGColor;
            }
            set
            {
                _showWarningMSGColor = value;
                base.OnPropertyChanged("ShowWarningMSGColor");
            }
        }

        /// <summary>
        /// 警告ICON ツールチップ多言語対応
        /// </summary>
        private Visibility _warningToolTipVisibility = Visibility.Hidden;
        
        /// <summary>
        /// 警告ICON ツールチップ多言語対応
        /// </summary> 
        public Visibility WarningToolTipVisibility 
        { 
            get
            {
                return _warningToolTipVisibility;
            }
            set
            {
                _warningToolTipVisibility = value;
                base.OnPropertyChanged("WarningToolTipVisibility");
            }
        }

        /// <summary>
        /// ツールチップ 設定
        /// </summary>
        private bool _bToolTipIsEnabled;
        
        /// <summary>
        /// ツールチップ 設定
        /// </summary>
        public bool ToolTipIsEnabled
        {
            get
            {
                return _bToolTipIsEnabled;
            }
            set
            {
                _bToolTipIsEnabled = value;
                base.OnPropertyChanged("ToolTipIsEnabled");
            }
        }

        /// <summary>
        /// 警告・エラー文言
        /// 警告・エラー種別と文言情報の整合確認NG　行エラー行の警告部分を文言をを多言語対応する。
        /// </summary>
        string strShowWarningMSGString = string.Empty;

        /// <summary>
        /// 警告・エラー文言
        /// 警告・エラー種別と文言情報の整合確認NG　行エラー行の警告部分を文言をを多言語対応する。
        /// </summary>
        public string ShowWarningMSGString
        {
            get
            {
                return strShowWarningMSGString;
            }
            set
            {
                strShowWarningMSGString = value;
                base.OnPropertyChanged("ShowWarningMSGString");
            }
        }

        /// <summary>
        /// メニューレベルマージン
        /// 行レベルに応じて、余白を左右に加えて内容存在率を調整する。
        /// </summary>
        private Thickness _menuLevelMargin = new Thickness(0, 0, 0, 0);

        /// <summary>
        /// メニューレベルマージン
        /// 行レベルに応じて、余白を左右に加えて内容存在率を調整する。
        /// </summary>
        public Thickness MenuLevelMargin
        {
            get
            {
                return _menuLevelMargin;
            }
            set
            {
                _menuLevelMargin = value;
                base.OnPropertyChanged("MenuLevelMargin");
            }
        }

        /// <summary>
        /// メニューキャプションマージン
        /// 左部文言の余白を加えて内容存在率を調整する。
        /// </summary>
        private Thickness _menuTitleMargin = new Thickness(0, 0, 0, 0);

        /// <summary>
        /// メニューキャプションマージン
        /// 左部文言の余白を加えて内容存在率を調整する。
        /// </summary>
        public Thickness MenuTitleMargin
        {
            get
            {
                return _menuTitleMargin;
            }
            set
            {
                _menuTitleMargin = value;
                base.OnPropertyChanged("MenuTitleMargin");
            }
        }

        /// <summary>
        /// メニューキャプションマージン
        /// 左部文言の余白の初期化を調整する。
        /// </summary>
        public double MenuTitleWidth
        {
            // The flags are checked in order (Korean, Arabic, then the Chinese/Traditional
            // Chinese/Japanese group), so the first true flag decides the width. For example, if
            // both the Korean and Arabic flags are true, the result is 300. When no flag is set,
            // the result is 400. The value is recomputed on each read and never raises a
            // notification.
            get
            {
                //言語によって初期化値を調整する。
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bKoreanStyle == true)
                {
                    return 300;
                }
                else if (GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle == true)
                {
                    return 310;
                }
                else if (GlobalVariablesModel.LANGUAGESTYLE.m_bChineseStyle == true || GlobalVariablesModel.LANGUAGESTYLE.m_bChineseHantStyle == true
                    || GlobalVariablesModel.LANGUAGESTYLE.m_bJapanStyle == true)
                {
                    return 250;
                }
                else
                {
                    return 400;
                }
            }
        }

        /// <summary>
        /// メニュータイトル（左部文言の項目）
        /// </summary>
        private string _strTbxMenuTitle = string.Empty;

        /// <summary>
        /// メニュータイトル（左部文言の項目）
        /// </summary>
        public string StrTbxMenuTitle
        {
            get
            {
                return _strTbxMenuTitle;
            }
            set
            {
                _strTbxMenuTitle = value;
                base.OnPropertyChanged("StrTbxMenuTitle");
            }
        }

        /// <summary>
        /// メニュー内容（右部文言の項目）
        /// </summary>
        private string _strTbxMenuContent = string.Empty;

        /// <summary>
        /// メニュー内容（右部文言の項目）
        /// </summary>
        public string StrTbxMenuContent
        {
            get
            {
                return _strTbxMenuContent;
            }
            set
            {
                _strTbxMenuContent = value;
                base.OnPropertyChanged("StrTbxMenuContent");
            }
        }

        /// <summary>
        /// 水平　線　長さ
        /// </summary>
        private double _dLineLength;
        /// <summary>
        /// 水平　線　長さ 設定
        /// </summary>
        public double DLineLength
        {
            get
            {
                return _dLineLength;
            }
            set
            {
                _dLineLength = value;
                base.OnPropertyChanged("DLineLength");
            }
        }
    }
}
