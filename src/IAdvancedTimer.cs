/*
 * Platform timer contract that takes an interval, a tick handler and an auto-reset flag, with
 * start, stop and enabled-state members.
 */
using System;

namespace CalraNex
{
    public interface IAdvancedTimer
    {
        int Interval { get; set; }

        void InitTimer(int interval, EventHandler e, bool autoReset);

        void StartTimer();

        void StopTimer();

        bool IsTimerEnabled { get; }
    }
}
