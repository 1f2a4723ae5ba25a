/*
 * Keeps a list of ClockTracker objects and passes each the current local time every frame. The
 * list is created on the first RegisterClock, so Update does nothing until a clock registers.
 */
using NaughtyAttributes;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SystemClock : Singleton<SystemClock>
{
    private DateTime timeRef;
    List<ClockTracker> linkedClocks;

    private void Awake()
    {
    }

    private void Start()
    {
        timeRef = DateTime.UtcNow;
    }

    private void Update()
    {
        if (linkedClocks == null)
            return;

        // A single DateTime.Now read per frame is shared by all clocks, so every registered clock
        // receives the same instant.
        DateTime currentDateTime = DateTime.Now;

        linkedClocks.ForEach(_clock =>
        {
            _clock.UpdateTime(currentDateTime);
        });
    }

    public void RegisterClock(ClockTracker _clock)
    {
        if (linkedClocks == null)
            CreateClockList();

        linkedClocks.Add(_clock);
    }

    public void UnRegisterClock(ClockTracker _clock)
    {
        linkedClocks.Remove(_clock);
    }

    void CreateClockList()
    {
        linkedClocks = new List<ClockTracker>();
    }
}
