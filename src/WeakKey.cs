/// <summary>
/// Holds an object through a weak reference for use as a hash key, fixing the hash code at
/// construction so it stays stable after the target is collected; two distinct keys are equal only
/// while both targets are alive and are the same object.
/// </summary>
internal sealed class WeakKey<T> : System.IEquatable<WeakKey<T>> where T : class {
    private int hashCode;

    private System.WeakReference reference;

    public WeakKey(T target) {
        reference = new System.WeakReference(target);
        // Taken once, so the key keeps the same hash in a table even after its target is gone.
        hashCode = target.GetHashCode();
    }

    public bool IsTargetAlive() {
        return reference.IsAlive;
    }

    public T GetTarget() {
        return (T) reference.Target;
    }

    public override bool Equals (object other) {
        if (other is WeakKey<T>) {
            return this.Equals((WeakKey<T>)other);
        }
        return false;
    }

    public bool Equals (WeakKey<T> other) {
        return this == other;
    }

    public override int GetHashCode() {
        return hashCode;
    }

    public static bool operator !=(WeakKey<T> left, WeakKey<T> right) {
        return !(left == right);
    }
    public static bool operator ==(WeakKey<T> left, WeakKey<T> right) {
        // A key always equals itself, dead or alive, and never equals null unless both sides are
        // null.
        if (ReferenceEquals(left, null) || ReferenceEquals(right, null) || ReferenceEquals(left, right)) {
            return ReferenceEquals(left, right);
        }
        if (left.hashCode != right.hashCode) {
            return false;
        }
        T leftTarget = (T) left.reference.Target;
        T rightTarget = (T) right.reference.Target;
        if ((leftTarget == null) || (rightTarget == null)) {
            return false;
        }
        // This is a reference comparison, because == on a class-constrained type parameter ignores
        // any operator the target type defines.
        return leftTarget == rightTarget;
    }
}
