/*
 * Wraps a delegate as a WPF ICommand. Execute forwards the parameter to the stored action, and
 * CanExecute asks the optional predicate. Change notification is handed to CommandManager, so
 * bindings re-query on WPF's own triggers.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace TELDANEX.AlnoRix.Capture.AdminTool
{
    /// <summary>
    /// RelayCommand
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region fields

        /// <summary>
        /// Required, because the constructor rejects null, so Execute calls it without a check.
        /// </summary>
        readonly Action<object> _execute;
        /// <summary>
        /// May be null, in which case the command is enabled for any parameter.
        /// </summary>
        readonly Predicate<object> _canExecute;

        #endregion // fields

        #region Constructors

        /// <summary>
        /// RelayCommand
        /// </summary>
        /// <param name="execute"></param>
        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// RelayCommand
        /// </summary>
        /// <param name="execute"></param>
        /// <param name="canExecute"></param>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            _execute = execute;
            _canExecute = canExecute;
        }
        #endregion // Constructors

        #region ICommand Members

        #region CanExecute

        /// <summary>
        /// CanExecute
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // A null predicate yields true even for a null parameter; otherwise the predicate's
            // answer is returned unchanged.
            return _canExecute == null ? true : _canExecute(parameter);
        }

        /// <summary>
        /// EventHandler
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Handlers are not stored here but go to the global RequerySuggested event, so they
            // fire whenever CommandManager suggests a re-query, never on a call from this class.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        #endregion // CanExecute

        #region Execute

        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="parameter"></param>
        public void Execute(object parameter)
        {
            _execute(parameter);
        }
        #endregion // Execute

        #endregion // ICommand Members
    }
}
