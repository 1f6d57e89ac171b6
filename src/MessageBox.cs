/*
 * Results of a message box choice and of trying to exit one.
 */
using UnityEngine;

public enum MessageBoxResult
{
    None,
    Yes,
    No,
    Cancel,
    Thired,
}

public enum MessageBoxExitResult
{
    Success,
    NoMessageBox,
    IgnoreExit,
    Fail,
}
