// Unity engine stand-in: Object; a destroyed one equals null and tests false, as in Unity.
namespace UnityEngine;

public class Object
{
    private bool destroyed;

    public virtual string name { get; set; }

    internal virtual bool Alive => !destroyed;

    // At once; Unity waits for the end of the frame.
    public static void Destroy(Object obj)
    {
        if (obj)
            obj.OnDestroyed();
    }

    internal virtual void OnDestroyed() => destroyed = true;

    private static bool Dead(Object obj) => ReferenceEquals(obj, null) || !obj.Alive;

    public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object obj) => !Dead(obj);

    public override bool Equals(object other) => other is Object obj && this == obj;
    public override int GetHashCode() => base.GetHashCode();
}
