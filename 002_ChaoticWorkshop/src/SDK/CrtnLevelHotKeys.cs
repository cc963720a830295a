/*
 * Default editor key bindings stored inside the player profile. Each field is written to XML under
 * the element name in its attribute, so the C# field names can change without affecting saved
 * files.
 */
using Microsoft.Xna.Framework.Input;
using System.Xml;
using System.Xml.Serialization;

namespace ChaoticWorkshop.SDK
{
    public class CrtnLevelHotKeys
    {
        [XmlElement("key_mode_translate")]
        public Keys SetModeToTranslate = Keys.M;


        [XmlElement("key_mode_rotate")]
        public Keys SetModeToRotate = Keys.R;

        [XmlElement("key_toggle_toolbox")]
        public Keys ToggleToolbox = Keys.T;

        [XmlElement("key_toggle_snap")]
        public Keys ToggleSnap = Keys.S;

        [XmlElement("key_toggle_flip")]
        public Keys ToggleFlip = Keys.F;

        [XmlElement("key_toggle_zoom")]
        public Keys ToggleZoom = Keys.Z;

        [XmlElement("key_editor_undo")]
        public Keys EditorUndo = Keys.Z;

        [XmlElement("key_editor_redo")]
        public Keys EditorRedo = Keys.Y;

    }
}
