/*
 * View model for a dialog that asks what to do with unsaved edits when closing, where each button
 * command ends by setting the view's DialogResult. Save runs Utilities.SaveAdminTool and sets true
 * only when saving succeeds, OK sets true without saving, and Cancel sets false. The dialog is
 * reached through a weakly held view property, which must be assigned before any command runs
 * because the command bodies use it directly.
 */
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using TELDANEX.AlnoRix.Capture.AdminTool.View;
using System.Windows;
using System.Windows.Input;

namespace TELDANEX.AlnoRix.Capture.AdminTool.ViewModel
{

    /// <summary>
    /// Abort EditView中的ViewModel
    /// </summary>
    class CloseAskForEditModel : WorkspaceViewModel
    {
        /// <summary>
        /// ホルダを取得するか設定します
        /// </summary>
        private System.WeakReference _viewHolder;

        /// <summary>
        /// 保存Button框
        /// </summary>
        public ToolButtonlView ToolBTNView;

        /// <summary>
        /// 获取或设置，View对象
        /// </summary>
        public CloseAskForEdit view
        {
            get
            {
                // Returns null when no view was assigned or it has been garbage collected; the
                // weak reference keeps this object from holding the dialog alive on its own.
                if (null != _viewHolder && _viewHolder.IsAlive)
                {
                    return _viewHolder.Target as CloseAskForEdit;
                }
                else
                {
                    return null;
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
                    _viewHolder = new System.WeakReference(value);
                }
            }
        }

        /// <summary>
        /// RelayCommand对象
        /// </summary>
        private RelayCommand _Command;

        /// <summary>
        /// 保存按钮命令
        /// </summary>
        public System.Windows.Input.ICommand btnToSave
        {
            get
            {
                // Each read of a command property builds a new RelayCommand and stores it in the
                // shared _Command field before returning it.
                _Command = new RelayCommand((param) => this.BtnSaveCmd());
                return _Command;
            }
        }

        /// <summary>
        /// OK按钮命令
        /// </summary>
        public System.Windows.Input.ICommand btnToOk
        {
            get
            {
                _Command = new RelayCommand((param) => this.BtnOkCmd());
                return _Command;
            }
        }

        /// <summary>
        /// Cancel按钮命令
        /// </summary>
        public System.Windows.Input.ICommand btnToCancel
        {
            get
            {
                _Command = new RelayCommand((param) => this.BtnCancelCmd());
                return _Command;
            }
        }

        /// <summary>
        /// 构造函数,初始化ToolButtonView
        /// </summary>
        /// <param name="toolButtonView">保存Button框</param>
        public CloseAskForEditModel(ToolButtonlView toolButtonView)
        {
            this.ToolBTNView = toolButtonView;
        }

        /// <summary>
        /// 阿拉伯语使用时取得的表现形式
        /// </summary>
        public FlowDirection FlowDirec
        {
            get
            {
                // Const.IsArabic selects right-to-left layout; every other language gets
                // left-to-right.
                if (Const.IsArabic)
                {
                    return FlowDirection.RightToLeft;
                }
                else
                {
                    return FlowDirection.LeftToRight;
                }
            }
        }

        /// <summary>
        /// OK按钮点击处理
        /// </summary>
        private void BtnOkCmd()
        {
            view.DialogResult = true;
        }

        /// <summary>
        /// 保存按钮点击处理
        /// </summary>
        private void BtnSaveCmd()
        {
            bool bsave = Utilities.SaveAdminTool();
            // A failed save returns without setting DialogResult, so the dialog keeps waiting for
            // another choice.
            if (!bsave)
            {
                return;
            }
            view.DialogResult = true;
        }

        /// <summary>
        /// Cancel按钮点击处理
        /// </summary>
        private void BtnCancelCmd()
        {
            view.DialogResult = false;
        }
    }
}
