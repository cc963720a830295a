/*
 * Holds an entity's id, position and rotation as a plain record and turns it into JSON and back
 * with Newtonsoft.Json. ToString serializes the whole object and ToEntity parses such a string, so
 * the two calls round-trip.
 */
using ChaoticWorkshop.SDK.Serialization;
using Microsoft.Xna.Framework;
using Newtonsoft.Json;

namespace ChaoticWorkshop.SDK.Entities
{
    public class EntityInfo
    {
        public string ID;
        public Vector2 Position;
        public float Rotation;

        /// <summary>
        /// Leaves every field at its default, which gives JsonConvert a constructor with no
        /// arguments to use before it fills the public fields from the JSON.
        /// </summary>
        public EntityInfo()
        {

        }
        public EntityInfo(string ID, Vector2 Position, float Rotation)
        {
            this.ID = ID;
            this.Position = Position;
            this.Rotation = Rotation;
        }

        public EntityInfo(VerticesEngine.vxEntity2D entity)
        {
            this.ID = entity.Id;
            this.Position = entity.Position;
            this.Rotation = entity.Rotation;
        }

        public static EntityInfo ToEntity(string json)
        {
            return JsonConvert.DeserializeObject<EntityInfo>(json);
        }
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
