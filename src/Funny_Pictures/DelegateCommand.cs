/*
 * Wraps a parameterless Action as an ICommand. Execute ignores its parameter, and CanExecute
 * always returns true.
 */
using System;
using System.Windows.Input;

namespace Funny_Pictures
{
    public class DelegateCommand : ICommand
    {
        private Action _executeMethod = null;

        public event EventHandler CanExecuteChanged;

        public DelegateCommand(Action action)
        {
            _executeMethod = action;
        }

        #region ICommand Members

        public void Execute(object parameter)
        {
            _executeMethod();
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }
        #endregion
    }
}
