/*
 * Declares a command with a CanExecute check and a parameterless Execute.
 */
namespace Gravity.DataBinding
{
    public interface ICommand
    {
        bool CanExecute();

        void Execute();
    }
}
