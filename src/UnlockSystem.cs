/*
 * Systems that can be unlocked, with None as the zero default.
 */
using CommonComponent;

public enum UnlockSystem
{
    None,
    Character,
    CandyFactory,
}
