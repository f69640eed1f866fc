/*
 * Adapts two delegates to ICommand: an action to run and an optional predicate that decides
 * whether it may run, with typed methods plus explicit object-typed interface members that cast
 * the parameter to T. Without a predicate the command can always execute. After every Execute call
 * the command raises CanExecuteChanged itself, so bound controls query CanExecute again right
 * after the action.
 */
using System;
using System.Windows.Input;

namespace SilverlightApplication6
{
    public class DelegateCommand<T> : ICommand 
    {
        public event EventHandler CanExecuteChanged;

        #region Attributes Private
        private Action<T> _executeAction = null;
        private Predicate<T> _canExecute = null;
        #endregion

        #region Construct
        public DelegateCommand(Action<T> executeAction)
        {
            this._executeAction = executeAction;
        }
        public DelegateCommand(Action<T> executeAction, Predicate<T> canExecute):
            this(executeAction)
        {
            this._canExecute = canExecute;
        }
        #endregion

        #region Interface ICommand & methodes
        public bool CanExecute(T parameter)
        {
            if (this._canExecute != null)
                return this._canExecute(parameter);
            else
                return true;
        }
       public void Execute(T parameter)
        {
            if (this._executeAction != null)
                this._executeAction(parameter);
            // Raised even when no action was given.
            if (this.CanExecuteChanged != null)
                this.CanExecuteChanged(this, EventArgs.Empty);
        }
        public void RaiseCanExecuteChanged()
        {
            OnCanExecuteChanged();
        }
        protected virtual void OnCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        bool ICommand.CanExecute(object parameter)
        {
            // A parameter that cannot be cast to T makes the cast throw InvalidCastException.
            return CanExecute((T)parameter);
        }

        void ICommand.Execute(object parameter)
        {
            Execute((T)parameter);
        }
    }
}
