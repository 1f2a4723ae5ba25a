using UnityEngine;

/// <summary>
/// Provides onUpdate and onLateUpdate events that triggers by demand
/// (avoid using MonoBehaviour components and SendMessage)
/// </summary>
/// <remarks>90% of scripts doesn't need to listen to Update/LateUpdate messages at all times.
/// Typically they will listen only to a specific game state.
/// Thus, the idea is to provide onUpdate and onLateUpdate events and only trigger them
/// when there are subscribers</remarks>
public class MonoMaster : MonoBehaviour {
    /// <summary>
    /// Subscribers take no arguments and return nothing.
    /// </summary>
    public delegate void VoidDelegate();
    private static MonoMaster instance;

    /// <summary>
    /// called every Update only if there are subscribers
    /// </summary>
    /// <example>MonoMaster.onUpdate += MyUpdateMethod;</example>

    private static VoidDelegate mOnUpdate;
    public static VoidDelegate onUpdate {
        get {
            EnsureInstance();				// ensures MonoMaster is in the scene
            return mOnUpdate;
        }
        set {
            // Setting also creates the instance, so a `+=` from any script is enough to start
            // receiving calls.
            EnsureInstance();
            if (Application.isPlaying) {	// some situations may force LateUpdate to be called in the editor,
                mOnUpdate = value;			// since not modifying here can create conflicts in the editor we just have to check if game is playing and avoid modification
            }
        }
    }

    /// <summary>
    /// called every LateUpdate only if there are subscribers
    /// </summary>
    /// <example>MonoMaster.onLateUpdate += MyLateUpdateMethod;</example>

    private static VoidDelegate mOnLateUpdate;
    public static VoidDelegate onLateUpdate {
        get {
            EnsureInstance();
            return mOnLateUpdate;
        }
        set {
            EnsureInstance();
            if (Application.isPlaying) {
                mOnLateUpdate = value;
            }
        }
    }
    
    // ensures MonoMaster instance is in the scene,
    // this means coders can make direct calls to MonoMaster.onLateUpdate wihout taking care of instance creation
    static void EnsureInstance() {
        // Created only in play mode, and kept across scene loads so subscriptions keep firing.
        if (instance == null && Application.isPlaying) {
            instance = new GameObject("MonoMaster").AddComponent<MonoMaster>();
            DontDestroyOnLoad(instance.gameObject);
        }
    }

    void Update() {
        CleanUpInEditMode();
        // Reading through the property also ensures the instance. The delegate is null when there
        // are no subscribers.
        if (onUpdate != null) {
            onUpdate();
        }
    }

    void LateUpdate() {
        CleanUpInEditMode();
        if (onLateUpdate != null) {
            onLateUpdate();
        }
    }

    /// <summary>
    /// If this runs outside play mode, the object removes itself from the scene.
    /// </summary>
    void CleanUpInEditMode() {
        if (!Application.isPlaying) {
            DestroyImmediate(gameObject);
        }
    }

    void OnApplicationQuit() {
        Destroy(instance);
    }
}
