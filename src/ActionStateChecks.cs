/*
 * Pairs a boolean State, changeable later, with a log message fixed at construction.
 */
using UnityEngine;

public class ActionStateChecks
{
    public ActionStateChecks(bool inState, string inLogMessage)
    {
        State = inState;
        LogMessage = inLogMessage;
    }

    public bool State { get; set; }
    public string LogMessage { get; private set; }
}
