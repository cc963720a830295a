/*
 * Supplies the game's base content pack. It loads the entity and ship sprite sheets from the
 * "spritesheets" content path. The entity sheet becomes both this pack's main sheet and the
 * engine-wide main sprite sheet.
 */
using System.Collections;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Plugins;

namespace SpaceEscape
{
    public class BaseContentPack : vxIContentPack
    {
        private bool _isLoaded;
        private Texture2D _contentPackSpriteSheet;
        public vxEngine Engine { get; private set; }

        public string Name => "Base Content Pack";

        public string Description => "Base Content Pack Description";

        public Texture2D MainSpriteSheet => _contentPackSpriteSheet;

        public bool IsLoaded => _isLoaded;

        public vxContentPackType ContentPackType => vxContentPackType.Base;

        public string ID => "base_content";

        public void Initialise()
        {

        }

        #region Overrides of vxIContentPack

        /// <summary>
        /// Runs as an iterator that the caller steps through. The first step loads both sheets and
        /// publishes the entity sheet. IsLoaded turns true only on the second step.
        /// </summary>
        public IEnumerator LoadContent()
        {
            SpriteSheets.LoadSpriteSheetForEntities(vxEngine.Instance.Game.Content, "spritesheets");
            SpriteSheets.LoadSpriteSheetForShips(vxEngine.Instance.Game.Content, "spritesheets");
            _contentPackSpriteSheet = SpriteSheets.EntitiesSpriteSheet;
            vxGraphics.MainSpriteSheet = _contentPackSpriteSheet;
            yield return null;
            _isLoaded = true;
            yield return null;
        }

        #endregion
    }
}
