// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
namespace FarseerPhysics.Dynamics
{
    /// <summary>The world's contact events.</summary>
    public class ContactManager
    {
        /// <summary>Raised after each step for every solid contact that is touching.</summary>
        public event PostSolveDelegate PostSolve;

        internal void RaisePostSolve(Contacts.Contact contact, Contacts.ContactVelocityConstraint impulse)
        {
            PostSolveDelegate handler = PostSolve;
            if (handler != null)
                handler(contact, impulse);
        }
    }
}
