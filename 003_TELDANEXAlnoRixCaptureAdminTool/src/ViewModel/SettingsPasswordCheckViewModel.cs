/*
 * Checks the administrator password in a modal dialog. The OK command compares the dialog's
 * PasswordCheck box with the admin password held in Utilities.m_PSCSettings. On a match it closes
 * the dialog with DialogResult true; otherwise it shows an error message owned by the dialog and
 * leaves the dialog open. Cancel closes with DialogResult false. Both commands reach the dialog
 * through a weak reference, so the view must be assigned and still alive when they run.
 */
using System;
using System.Windows.Input;
using TELDANEX.AlnoRix.Capture.AdminTool.View;
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using TELDANEX.AlnoRix.Capture.AdminTool.Properties;

namespace TELDANEX.AlnoRix.Capture.AdminTool.ViewModel
{
    /**********************************************************/
    /// <summary>
    /// パスワード入力のViewModel
    /// </summary>
    /**********************************************************/
    class SettingsPasswordCheckViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Weak reference so this view model does not keep the dialog alive; the getter yields null
        /// once the dialog has been collected.
        /// </summary>
        private WeakReference _viewHolder;

        public SettingsPasswordCheck view
        {
            get
            {
                if (_viewHolder == null || _viewHolder.IsAlive == false)
                {
                    return null;
                }
                return _viewHolder.Target as SettingsPasswordCheck;
            }
            set
            {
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

        #region 登録
        private RelayCommand _Command;
        public ICommand btnToOk
        {
            get
            {
                _Command = new RelayCommand((param) => this.BtnOkCmd());
                return _Command;
            }
        }
        private void BtnOkCmd()
        {
            // string.Equals with one argument is an ordinal, case-sensitive match, so the typed
            // password must equal the stored one character for character.
            if (Utilities.m_PSCSettings.m_strAdminPassword.Equals(this.view.PasswordCheck.Password))
            {
                this.view.DialogResult = true;
                this.view.Close();
            }
            else
            {
                string strMessageText = Strings.MsgErrorPassword;
                Utilities.PSCMessageBox(strMessageText, Const.MESSAGE_TYPE.ERROR, System.Windows.MessageBoxButton.OK, this.view);
            }
        }
        #endregion

        #region 謗û
        public ICommand btnToCancel
        {
            get
            {
                _Command = new RelayCommand((param) => this.BtnCancelCmd());
                return _Command;
            }
        }
        private void BtnCancelCmd()
        {
            this.view.DialogResult = false;
            this.view.Close();
        }
        #endregion

    }

}
