// Stands in for Unity's colliders and 2D collision data: plain shapes; physics messages come only through SendMessage.
namespace UnityEngine
{
    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collider2D : Behaviour { }

    public class Collision2D { }
}
