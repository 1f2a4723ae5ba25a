// Stand-in for UnityEngine.Animator, RuntimeAnimatorController, Collider and Rigidbody: src/ only names these types.
namespace UnityEngine;

public class Animator : Behaviour
{
    internal Animator() { }
}

public class RuntimeAnimatorController : Object
{
    internal RuntimeAnimatorController() { }
}

public class Collider : Component
{
    internal Collider() { }
}

public class Rigidbody : Component
{
    internal Rigidbody() { }
}
