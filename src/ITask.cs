/*
 * Startable task whose progress and completion callers can poll.
 */
using System;
using CommonComponent;

public interface ITask
{
    float Progress { get; }

    bool IsDone { get; }

    void StartTask();
}
