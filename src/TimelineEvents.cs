/*
 * Provides completion events for PlayableDirectors by polling them. GetOnCompleteEvent lazily
 * creates one hidden TimelineEvents object that survives scene loads. It registers one
 * FireableEvent per director and attaches a TimelineDestroyCallback that drops the entry when the
 * director's GameObject is destroyed. Each frame, Update walks a copy of the map and moves each
 * entry's FireState according to the director's wrap mode, invoking the event when completion is
 * detected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Events;
using System;

public class TimelineEvents : MonoBehaviour
{
    /// <summary>
    /// None means not armed, ShouldFire means armed while playing, and Fired means already raised,
    /// so it is not raised again until the state goes back to None or is re-armed.
    /// </summary>
    public enum FireState
    {
        None,
        ShouldFire,
        Fired
    }

    private class FireableEvent
    {
        public UnityEvent unityEvent;
        public FireState fireState;

        public FireableEvent()
        {
            unityEvent = new UnityEvent();
            fireState = FireState.None;
        }

        public void Fire()
        {
            fireState = FireState.Fired;
            unityEvent.Invoke();
        }
    }

    /// <summary>
    /// The single shared instance, created on demand by EnsureInstance; every registration goes
    /// through it.
    /// </summary>
    private static TimelineEvents instance;

    /// <summary>
    /// Holds one entry per director, added once by GetOnCompleteEvent and removed when that
    /// director's GameObject is destroyed.
    /// </summary>
    Dictionary<PlayableDirector, FireableEvent> onCompleteEvents;

    private static void EnsureInstance()
    {
        if (instance == null)
        {
            instance = new GameObject("TimelineEvents").AddComponent<TimelineEvents>();

            instance.onCompleteEvents = new Dictionary<PlayableDirector, FireableEvent>();
            // HideAndDontSave keeps the helper out of the hierarchy and out of saved scenes;
            // DontDestroyOnLoad keeps it and its registrations across scene loads.
            instance.hideFlags = HideFlags.HideAndDontSave;
            DontDestroyOnLoad(instance.gameObject);
        }
    }


    void Update()
    {
        // A copy, so listeners may register other directors while the events fire.
        foreach (var dirEvent in new Dictionary<PlayableDirector, FireableEvent>(onCompleteEvents))
        {
            PlayableDirector director = dirEvent.Key;
            FireableEvent fireable = dirEvent.Value;

            switch (director.extrapolationMode)
            {
                // A Hold director stays Playing at its end, so completion is detected as time
                // equal to duration. The entry is armed on entering play and re-armed only after
                // the director has left play, so a held end fires once.
                case DirectorWrapMode.Hold:
                    if (director.state == PlayState.Playing && fireable.fireState == FireState.None)
                        fireable.fireState = FireState.ShouldFire;
                    else if (director.state != PlayState.Playing && fireable.fireState != FireState.None)
                    {
                        fireable.fireState = FireState.None;
                    }

                    // This is an exact comparison, so it fires only if the held time matches the
                    // duration exactly.
                    if (director.state == PlayState.Playing && director.time == director.duration &&
                        fireable.fireState == FireState.ShouldFire)
                    {
                        fireable.Fire();
                    }
                    break;

                // A None director stops at its end, so the event fires on the first frame the
                // director is seen not playing after being armed. A pause or a manual stop also
                // meets this test.
                case DirectorWrapMode.None:
                    if (director.state == PlayState.Playing && fireable.fireState != FireState.ShouldFire)
                    {
                        fireable.fireState = FireState.ShouldFire;
                    }
                    else if (director.state != PlayState.Playing && fireable.fireState == FireState.ShouldFire)
                    {
                        fireable.Fire();
                    }
                    break;

                case DirectorWrapMode.Loop:
                    // This warning is logged on every Update for each looping director.
                    Debug.LogWarning("Looped directors dont fire events");
                    break;
            }
        }

    }

    public static UnityEvent GetOnCompleteEvent(PlayableDirector director)
    {
        EnsureInstance();

        // Repeated requests for the same director return the same UnityEvent and add no second
        // destroy callback.
        if (!instance.onCompleteEvents.ContainsKey(director))
        {
            instance.onCompleteEvents.Add(director, new FireableEvent());
            // Removing the entry on destroy keeps Update from reading a destroyed director.
            TimelineDestroyCallback.AddCallback(director.gameObject, () =>
            {
                instance.onCompleteEvents.Remove(director);
            });
        }
        return instance.onCompleteEvents[director].unityEvent;
    }

    /// <summary>
    /// Added to the director's GameObject, it runs its onDestroy actions when Unity destroys that
    /// object.
    /// </summary>
    public class TimelineDestroyCallback : MonoBehaviour
    {
        public event Action onDestroy;

        public static void AddCallback(GameObject go, Action action)
        {
            var component = go.AddComponent<TimelineDestroyCallback>();
            component.onDestroy += action;
        }

        private void OnDestroy()
        {
            if (onDestroy != null)
                onDestroy();
        }
    }
}

public static class TimelineEventsExtensions
{
    /// <summary>
    /// Lets callers write director.GetOnCompleteEvent().
    /// </summary>
    public static UnityEvent GetOnCompleteEvent(this PlayableDirector director)
    {
        return TimelineEvents.GetOnCompleteEvent(director);
    }
}
