// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using FarseerPhysics.Dynamics;

namespace FarseerPhysics.Controllers
{
    /// <summary>Something that acts on the world's bodies at the start of every step while enabled.</summary>
    public abstract class Controller
    {
        protected Controller()
        {
            Enabled = true;
        }

        public bool Enabled { get; set; }

        /// <summary>The world the controller was added to, or null.</summary>
        public World World { get; internal set; }

        public abstract void Update(float dt);
    }
}
