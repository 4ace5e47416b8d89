// Stand-in for the engine's 2D physics (UnityEngine), not the engine itself: no simulation; the
// host starts and ends contacts, and each contact's messages are delivered to both objects.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A collider; a trigger one reports contacts without blocking.
    /// </summary>
    public class Collider2D : Component
    {
        public bool isTrigger { get; set; }
    }

    /// <summary>
    /// A contact as told to one object: collider is the one it touched, otherCollider its own.
    /// </summary>
    public class Collision2D
    {
        internal Collision2D(Collider2D collider, Collider2D otherCollider)
        {
            this.collider = collider;
            this.otherCollider = otherCollider;
        }

        public Collider2D collider { get; }
        public Collider2D otherCollider { get; }
    }

    /// <summary>
    /// Keeps the ignored pairs and the open contacts; a contact between two solid colliders gets a
    /// stay message each frame until it ends.
    /// </summary>
    public static class Physics2D
    {
        private static readonly HashSet<(Collider2D, Collider2D)> ignoredPairs = new HashSet<(Collider2D, Collider2D)>();
        private static readonly List<(Collider2D own, Collider2D other, bool solid)> contacts = new List<(Collider2D, Collider2D, bool)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            ignoredPairs.Remove((collider1, collider2));
            ignoredPairs.Remove((collider2, collider1));
            if (ignore)
            {
                ignoredPairs.Add((collider1, collider2));
            }
        }

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) =>
            ignoredPairs.Contains((collider1, collider2)) || ignoredPairs.Contains((collider2, collider1));

        public static void BeginContact(Collider2D collider, Collider2D otherCollider)
        {
            bool solid = !collider.isTrigger && !otherCollider.isTrigger;
            contacts.Add((collider, otherCollider, solid));
            Tell(collider, otherCollider, solid, "Enter");
        }

        public static void EndContact(Collider2D collider, Collider2D otherCollider)
        {
            int index = contacts.FindIndex(contact => contact.own == collider && contact.other == otherCollider);
            if (index >= 0)
            {
                bool solid = contacts[index].solid;
                contacts.RemoveAt(index);
                Tell(collider, otherCollider, solid, "Exit");
            }
        }

        internal static void Stay()
        {
            foreach (var contact in contacts.ToArray())
            {
                if (contact.solid)
                {
                    Tell(contact.own, contact.other, true, "Stay");
                }
            }
        }

        internal static void Clear()
        {
            ignoredPairs.Clear();
            contacts.Clear();
        }

        private static void Tell(Collider2D collider, Collider2D otherCollider, bool solid, string phase)
        {
            if (solid)
            {
                collider.gameObject.SendMessage("OnCollision" + phase + "2D", new Collision2D(otherCollider, collider));
                otherCollider.gameObject.SendMessage("OnCollision" + phase + "2D", new Collision2D(collider, otherCollider));
            }
            else if (phase != "Stay")
            {
                collider.gameObject.SendMessage("OnTrigger" + phase + "2D", otherCollider);
                otherCollider.gameObject.SendMessage("OnTrigger" + phase + "2D", collider);
            }
        }
    }
}
