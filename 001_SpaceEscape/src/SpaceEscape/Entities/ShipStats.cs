/*
 * Builds a fixed stat block for one ship key. The constructor fills in the sprite-sheet bounds, a
 * title and description, and the speed, agility and strength values. A switch on the key overrides
 * those values. Every field is readonly, so all values are set for good once the constructor
 * returns.
 */
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace SpaceEscape.Entities
{
    public class ShipStats
    {
        public readonly ShipsKeys ShipsKeys;
        public readonly Rectangle SpriteSheetLocation;
        public readonly string Title = "";
        public readonly string Description = "";
        public readonly string LockedDescription = "";

        /// <summary>
        /// Default ratings for any key that falls through to the default case, which leaves them at
        /// 4, 4 and 2.
        /// </summary>
        public readonly float Speed = 4;
        public readonly float Agility = 4;
        public readonly float Strength = 2;

        public ShipStats(ShipsKeys shipsKeys)
        {
            ShipsKeys = shipsKeys;
            // The title falls back to the enum name. Only the first five cases replace it with
            // localized text. BlueArrow, Hornet, Spiker and Lifter keep the raw name and an empty
            // Description.
            Title = shipsKeys.ToString();
            // The sprite lookup runs before the switch, so every key gets bounds whether or not it
            // has a case.
            SpriteSheetLocation = SpriteSheets.GetSpriteInfo(shipsKeys).Bounds;

            switch (shipsKeys)
            {
                case ShipsKeys.MarkTwo:
                    Title = vxLocalizer.GetText("Ship/Type/MarkTwo/Title");
                    Description = vxLocalizer.GetText("Ship/Type/MarkTwo/Description");
                    Speed = 3;
                    Agility = 3;
                    Strength = 2;
                    break;
                case ShipsKeys.RazorBack:
                    Title = vxLocalizer.GetText("Ship/Type/RazorBack/Title");
                    Description = vxLocalizer.GetText("Ship/Type/RazorBack/Description");
                    Speed = 4;
                    Agility = 4;
                    Strength = 1;
                    break;
                case ShipsKeys.TheBeast:
                    Title = vxLocalizer.GetText("Ship/Type/TheBeast/Title");
                    Description = vxLocalizer.GetText("Ship/Type/TheBeast/Description");
                    Speed = 3;
                    Agility = 1;
                    Strength = 4;
                    break;
                case ShipsKeys.Javelins:
                    Title = vxLocalizer.GetText("Ship/Type/Javelin/Title");
                    Description = vxLocalizer.GetText("Ship/Type/Javelin/Description");
                    Speed = 4;
                    Agility = 5;
                    Strength = 2;
                    break;
                case ShipsKeys.Icaris:
                    Title = vxLocalizer.GetText("Ship/Type/Icaris/Title");
                    Description = vxLocalizer.GetText("Ship/Type/Icaris/Description");
                    Speed = 5;
                    Agility = 4;
                    Strength = 3;
                    break;
                // These four cases set only the ratings; their text stays at the fallbacks. For
                // example, Lifter ends with Speed 3, Agility 2, Strength 4 and Title "Lifter".
                case ShipsKeys.BlueArrow:
                    Speed = 4f;
                    Agility = 3f;
                    Strength = 3f;
                    break;
                case ShipsKeys.Hornet:
                    Speed = 4f;
                    Agility = 3f;
                    Strength = 3f;
                    break;
                case ShipsKeys.Spiker:
                    Speed = 4f;
                    Agility = 3f;
                    Strength = 3f;
                    break;
                case ShipsKeys.Lifter:
                    Speed = 3f;
                    Agility = 2f;
                    Strength = 4f;
                    break;
                default:
                    break;
            }
        }
    }
}
