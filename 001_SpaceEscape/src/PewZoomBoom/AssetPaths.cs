/*
 * Gives every content asset the game loads a compile-time string constant, so code can write
 * AssetPaths.Snds.ENTITIES_COIN_WAV instead of the literal "snds/entities/coin". Each nested
 * static class stands for one top-level content folder. Each value is the asset's path from the
 * content root with the file extension removed. The constant name runs together the folders below
 * that top folder, the file name and the source extension in upper case, so the format shows in
 * code even though the path omits it. Nothing here has state or logic: a value is right only while
 * it matches where the asset sits and how its folders are cased.
 */
namespace PewZoomBoom {
		/// <summary>
		/// Holds only nested classes, and nothing here can be instantiated. Because the members are
		/// const, C# copies their values into every caller at compile time, so changing a path
		/// takes effect only in code that is rebuilt against it.
		/// </summary>
		public static class AssetPaths {
		/// <summary>
		/// Localized sprite fonts, one folder per language code: de, en, es, fr and ko. Each
		/// language has the same seventeen entries, sixteen point sizes plus a viewer font. The
		/// five codes match the per-language string files in Local.
		/// </summary>
		public static class Fonts {
			/// <summary>
			/// Names follow LANG_FONT_LANG_SIZE_SPRITEFONT and values follow
			/// fonts/lang/font_lang_size. For German at size 10 that gives DE_FONT_DE_10_SPRITEFONT
			/// with the value "fonts/de/font_de_10".
			/// </summary>
			public const string DE_FONT_DE_10_SPRITEFONT = "fonts/de/font_de_10";
			/// <summary>
			/// Entries are in text order, not numeric order, so 108 follows 10 and 8 comes after
			/// 72. The sizes present are 8, 10, 12, 14, 16, 18, 20, 24, 32, 36, 42, 48, 64, 72, 96
			/// and 108.
			/// </summary>
			public const string DE_FONT_DE_108_SPRITEFONT = "fonts/de/font_de_108";
			public const string DE_FONT_DE_12_SPRITEFONT = "fonts/de/font_de_12";
			public const string DE_FONT_DE_14_SPRITEFONT = "fonts/de/font_de_14";
			public const string DE_FONT_DE_16_SPRITEFONT = "fonts/de/font_de_16";
			public const string DE_FONT_DE_18_SPRITEFONT = "fonts/de/font_de_18";
			public const string DE_FONT_DE_20_SPRITEFONT = "fonts/de/font_de_20";
			public const string DE_FONT_DE_24_SPRITEFONT = "fonts/de/font_de_24";
			public const string DE_FONT_DE_32_SPRITEFONT = "fonts/de/font_de_32";
			public const string DE_FONT_DE_36_SPRITEFONT = "fonts/de/font_de_36";
			public const string DE_FONT_DE_42_SPRITEFONT = "fonts/de/font_de_42";
			public const string DE_FONT_DE_48_SPRITEFONT = "fonts/de/font_de_48";
			public const string DE_FONT_DE_64_SPRITEFONT = "fonts/de/font_de_64";
			public const string DE_FONT_DE_72_SPRITEFONT = "fonts/de/font_de_72";
			public const string DE_FONT_DE_8_SPRITEFONT = "fonts/de/font_de_8";
			public const string DE_FONT_DE_96_SPRITEFONT = "fonts/de/font_de_96";
			/// <summary>
			/// The viewer font is the only entry in each language with no point size. A font with
			/// the same file name also exists under Vxengine, at vxengine/fonts/font_viewer,
			/// without a language code.
			/// </summary>
			public const string DE_FONT_DE_VIEWER_SPRITEFONT = "fonts/de/font_de_viewer";
			/// <summary>
			/// The English set has the same seventeen entries and layout as German. Adding or
			/// dropping a size in one language leaves the five blocks out of step unless all of
			/// them change together.
			/// </summary>
			public const string EN_FONT_EN_10_SPRITEFONT = "fonts/en/font_en_10";
			public const string EN_FONT_EN_108_SPRITEFONT = "fonts/en/font_en_108";
			public const string EN_FONT_EN_12_SPRITEFONT = "fonts/en/font_en_12";
			public const string EN_FONT_EN_14_SPRITEFONT = "fonts/en/font_en_14";
			public const string EN_FONT_EN_16_SPRITEFONT = "fonts/en/font_en_16";
			public const string EN_FONT_EN_18_SPRITEFONT = "fonts/en/font_en_18";
			public const string EN_FONT_EN_20_SPRITEFONT = "fonts/en/font_en_20";
			public const string EN_FONT_EN_24_SPRITEFONT = "fonts/en/font_en_24";
			public const string EN_FONT_EN_32_SPRITEFONT = "fonts/en/font_en_32";
			public const string EN_FONT_EN_36_SPRITEFONT = "fonts/en/font_en_36";
			public const string EN_FONT_EN_42_SPRITEFONT = "fonts/en/font_en_42";
			public const string EN_FONT_EN_48_SPRITEFONT = "fonts/en/font_en_48";
			public const string EN_FONT_EN_64_SPRITEFONT = "fonts/en/font_en_64";
			public const string EN_FONT_EN_72_SPRITEFONT = "fonts/en/font_en_72";
			public const string EN_FONT_EN_8_SPRITEFONT = "fonts/en/font_en_8";
			public const string EN_FONT_EN_96_SPRITEFONT = "fonts/en/font_en_96";
			public const string EN_FONT_EN_VIEWER_SPRITEFONT = "fonts/en/font_en_viewer";
			public const string ES_FONT_ES_10_SPRITEFONT = "fonts/es/font_es_10";
			public const string ES_FONT_ES_108_SPRITEFONT = "fonts/es/font_es_108";
			public const string ES_FONT_ES_12_SPRITEFONT = "fonts/es/font_es_12";
			public const string ES_FONT_ES_14_SPRITEFONT = "fonts/es/font_es_14";
			public const string ES_FONT_ES_16_SPRITEFONT = "fonts/es/font_es_16";
			public const string ES_FONT_ES_18_SPRITEFONT = "fonts/es/font_es_18";
			public const string ES_FONT_ES_20_SPRITEFONT = "fonts/es/font_es_20";
			public const string ES_FONT_ES_24_SPRITEFONT = "fonts/es/font_es_24";
			public const string ES_FONT_ES_32_SPRITEFONT = "fonts/es/font_es_32";
			public const string ES_FONT_ES_36_SPRITEFONT = "fonts/es/font_es_36";
			public const string ES_FONT_ES_42_SPRITEFONT = "fonts/es/font_es_42";
			public const string ES_FONT_ES_48_SPRITEFONT = "fonts/es/font_es_48";
			public const string ES_FONT_ES_64_SPRITEFONT = "fonts/es/font_es_64";
			public const string ES_FONT_ES_72_SPRITEFONT = "fonts/es/font_es_72";
			public const string ES_FONT_ES_8_SPRITEFONT = "fonts/es/font_es_8";
			public const string ES_FONT_ES_96_SPRITEFONT = "fonts/es/font_es_96";
			public const string ES_FONT_ES_VIEWER_SPRITEFONT = "fonts/es/font_es_viewer";
			public const string FR_FONT_FR_10_SPRITEFONT = "fonts/fr/font_fr_10";
			public const string FR_FONT_FR_108_SPRITEFONT = "fonts/fr/font_fr_108";
			public const string FR_FONT_FR_12_SPRITEFONT = "fonts/fr/font_fr_12";
			public const string FR_FONT_FR_14_SPRITEFONT = "fonts/fr/font_fr_14";
			public const string FR_FONT_FR_16_SPRITEFONT = "fonts/fr/font_fr_16";
			public const string FR_FONT_FR_18_SPRITEFONT = "fonts/fr/font_fr_18";
			public const string FR_FONT_FR_20_SPRITEFONT = "fonts/fr/font_fr_20";
			public const string FR_FONT_FR_24_SPRITEFONT = "fonts/fr/font_fr_24";
			public const string FR_FONT_FR_32_SPRITEFONT = "fonts/fr/font_fr_32";
			public const string FR_FONT_FR_36_SPRITEFONT = "fonts/fr/font_fr_36";
			public const string FR_FONT_FR_42_SPRITEFONT = "fonts/fr/font_fr_42";
			public const string FR_FONT_FR_48_SPRITEFONT = "fonts/fr/font_fr_48";
			public const string FR_FONT_FR_64_SPRITEFONT = "fonts/fr/font_fr_64";
			public const string FR_FONT_FR_72_SPRITEFONT = "fonts/fr/font_fr_72";
			public const string FR_FONT_FR_8_SPRITEFONT = "fonts/fr/font_fr_8";
			public const string FR_FONT_FR_96_SPRITEFONT = "fonts/fr/font_fr_96";
			public const string FR_FONT_FR_VIEWER_SPRITEFONT = "fonts/fr/font_fr_viewer";
			/// <summary>
			/// The Korean set is the last of the five and mirrors the others entry for entry, with
			/// ko in both the folder and the file name.
			/// </summary>
			public const string KO_FONT_KO_10_SPRITEFONT = "fonts/ko/font_ko_10";
			public const string KO_FONT_KO_108_SPRITEFONT = "fonts/ko/font_ko_108";
			public const string KO_FONT_KO_12_SPRITEFONT = "fonts/ko/font_ko_12";
			public const string KO_FONT_KO_14_SPRITEFONT = "fonts/ko/font_ko_14";
			public const string KO_FONT_KO_16_SPRITEFONT = "fonts/ko/font_ko_16";
			public const string KO_FONT_KO_18_SPRITEFONT = "fonts/ko/font_ko_18";
			public const string KO_FONT_KO_20_SPRITEFONT = "fonts/ko/font_ko_20";
			public const string KO_FONT_KO_24_SPRITEFONT = "fonts/ko/font_ko_24";
			public const string KO_FONT_KO_32_SPRITEFONT = "fonts/ko/font_ko_32";
			public const string KO_FONT_KO_36_SPRITEFONT = "fonts/ko/font_ko_36";
			public const string KO_FONT_KO_42_SPRITEFONT = "fonts/ko/font_ko_42";
			public const string KO_FONT_KO_48_SPRITEFONT = "fonts/ko/font_ko_48";
			public const string KO_FONT_KO_64_SPRITEFONT = "fonts/ko/font_ko_64";
			public const string KO_FONT_KO_72_SPRITEFONT = "fonts/ko/font_ko_72";
			public const string KO_FONT_KO_8_SPRITEFONT = "fonts/ko/font_ko_8";
			public const string KO_FONT_KO_96_SPRITEFONT = "fonts/ko/font_ko_96";
			public const string KO_FONT_KO_VIEWER_SPRITEFONT = "fonts/ko/font_ko_viewer";
		}
		/// <summary>
		/// Localisation data. The names end in _JSON for the source format, but the values drop the
		/// extension like every other path in this class.
		/// </summary>
		public static class Local {
			/// <summary>
			/// The two entries whose file names start with an underscore are not tied to a
			/// language. The five that follow use the same language codes as the font folders, one
			/// file each directly under local/ rather than in a folder per code.
			/// </summary>
			public const string _CONFIG_JSON = "local/_config";
			public const string _LANGUAGES_JSON = "local/_languages";
			public const string DE_JSON = "local/de";
			public const string EN_JSON = "local/en";
			public const string ES_JSON = "local/es";
			public const string FR_JSON = "local/fr";
			public const string KO_JSON = "local/ko";
		}
		/// <summary>
		/// A single background track. The name keeps MP3 as the source format, while the value is
		/// just music/track1.
		/// </summary>
		public static class Music {
			public const string TRACK1_MP3 = "music/track1";
		}
		/// <summary>
		/// Sound effects. Each constant name is built from the subfolder under snds plus the file
		/// name, so snds/exps/sndfx1 becomes EXPS_SNDFX1_WAV.
		/// </summary>
		public static class Snds {
			/// <summary>
			/// Files in the beam folder repeat the folder word in their own names, which is why
			/// these constants start BEAM_BEAM.
			/// </summary>
			public const string BEAM_BEAM_CANNON_FIRE_WAV = "snds/beam/beam_cannon_fire";
			public const string BEAM_BEAM_REV_WAV = "snds/beam/beam_rev";
			public const string ENTITIES_COIN_WAV = "snds/entities/coin";
			public const string ENTITIES_COIN2_WAV = "snds/entities/coin2";
			public const string ENTITIES_DEPLOY_WAV = "snds/entities/deploy";
			public const string ENTITIES_JET_WAV = "snds/entities/jet";
			public const string ENTITIES_SHIELDS_WAV = "snds/entities/shields";
			public const string ENTITIES_SPEEDUP_WAV = "snds/entities/speedup";
			/// <summary>
			/// SoundEffectKey in Keys.cs has members named SndFxExp1 and SndFxExp2, matching the
			/// count of these two numbered files.
			/// </summary>
			public const string EXPS_SNDFX1_WAV = "snds/exps/sndfx1";
			public const string EXPS_SNDFX2_WAV = "snds/exps/sndfx2";
			public const string GUI_MISSION_WAV = "snds/gui/mission";
			public const string LASERS_PEWPEW1_WAV = "snds/lasers/pewpew1";
			/// <summary>
			/// shield1 to shield3 live under lasers, while entities has its own shields file. The
			/// folder, not just the word, tells them apart.
			/// </summary>
			public const string LASERS_SHIELD1_WAV = "snds/lasers/shield1";
			public const string LASERS_SHIELD2_WAV = "snds/lasers/shield2";
			public const string LASERS_SHIELD3_WAV = "snds/lasers/shield3";
			public const string MSLS_MINES_WAV = "snds/msls/mines";
			public const string MSLS_SNDFX_WAV = "snds/msls/sndfx";
			/// <summary>
			/// Six numbered ship failure sounds, ship_fail_1 to ship_fail_6. SoundEffectKey in
			/// Keys.cs has the same count, ShipFail1 through ShipFail6.
			/// </summary>
			public const string SHIP_FAIL_SHIP_FAIL_1_WAV = "snds/ship_fail/ship_fail_1";
			public const string SHIP_FAIL_SHIP_FAIL_2_WAV = "snds/ship_fail/ship_fail_2";
			public const string SHIP_FAIL_SHIP_FAIL_3_WAV = "snds/ship_fail/ship_fail_3";
			public const string SHIP_FAIL_SHIP_FAIL_4_WAV = "snds/ship_fail/ship_fail_4";
			public const string SHIP_FAIL_SHIP_FAIL_5_WAV = "snds/ship_fail/ship_fail_5";
			public const string SHIP_FAIL_SHIP_FAIL_6_WAV = "snds/ship_fail/ship_fail_6";
		}
		/// <summary>
		/// Three sheets, Entities, Ships and UI, each with two assets: a JSON entry named after the
		/// sheet and an image whose file name adds _sheet. The sheet names match the EntitiesKeys,
		/// ShipsKeys and UIKeys enums in Keys.cs.
		/// </summary>
		public static class Spritesheets {
			/// <summary>
			/// Unlike most paths here, these file names start with a capital letter. The value must
			/// keep that case wherever the file system distinguishes it.
			/// </summary>
			public const string ENTITIES_JSON = "spritesheets/Entities";
			public const string SHIPS_JSON = "spritesheets/Ships";
			public const string UI_JSON = "spritesheets/UI";
			/// <summary>
			/// These are the image halves of the three sheets. Each image's stem is its JSON's stem
			/// plus _sheet, so renaming a sheet means renaming both entries.
			/// </summary>
			public const string ENTITIES_SHEET_PNG = "spritesheets/Entities_sheet";
			public const string SHIPS_SHEET_PNG = "spritesheets/Ships_sheet";
			public const string UI_SHEET_PNG = "spritesheets/UI_sheet";
		}
		/// <summary>
		/// Loose textures that are not packed into a sheet: a cursor, space backgrounds and
		/// tutorial pictures.
		/// </summary>
		public static class Txtrs {
			public const string CURSOR_PNG = "txtrs/cursor";
			/// <summary>
			/// space has the suffix JPG while space1 to space5 have JPEG. The difference appears
			/// only in the constant names, since the values carry no extension.
			/// </summary>
			public const string SPACE_JPG = "txtrs/space";
			public const string SPACE1_JPEG = "txtrs/space1";
			public const string SPACE2_JPEG = "txtrs/space2";
			public const string SPACE3_JPEG = "txtrs/space3";
			public const string SPACE4_JPEG = "txtrs/space4";
			public const string SPACE5_JPEG = "txtrs/space5";
			/// <summary>
			/// Five tutorial images in their own subfolder, numbered img1 to img5.
			/// </summary>
			public const string TUTORIAL_IMG1_PNG = "txtrs/tutorial/img1";
			public const string TUTORIAL_IMG2_PNG = "txtrs/tutorial/img2";
			public const string TUTORIAL_IMG3_PNG = "txtrs/tutorial/img3";
			public const string TUTORIAL_IMG4_PNG = "txtrs/tutorial/img4";
			public const string TUTORIAL_IMG5_PNG = "txtrs/tutorial/img5";
		}
		/// <summary>
		/// Assets under the vxengine folder rather than the game's own folders: engine fonts,
		/// shader meshes and models. Names again run the folders under vxengine together, so
		/// vxengine/models/sun/sun_mask becomes MODELS_SUN_SUN_MASK_XNB.
		/// </summary>
		public static class Vxengine {
			/// <summary>
			/// These engine fonts have no language folders or point sizes, unlike the localized
			/// sets in Fonts.
			/// </summary>
			public const string FONTS_FONT_DEBUG_SPRITEFONT = "vxengine/fonts/font_debug";
			public const string FONTS_FONT_GUI_SPRITEFONT = "vxengine/fonts/font_gui";
			public const string FONTS_FONT_GUI_TITLE_SPRITEFONT = "vxengine/fonts/font_gui_title";
			public const string FONTS_FONT_SPLASH_SPRITEFONT = "vxengine/fonts/font_splash";
			public const string FONTS_FONT_VIEWER_SPRITEFONT = "vxengine/fonts/font_viewer";
			/// <summary>
			/// Values here keep mixed-case folders such as Skybox and Water, even though the
			/// constant names are all upper case. Copy the value, not the name, when case matters.
			/// </summary>
			public const string SHADERS_SKYBOX_CUBE_FBX = "vxengine/shaders/Skybox/cube";
			public const string SHADERS_SKYBOX_CUBE_FLIPPEDNORMALS_FBX = "vxengine/shaders/Skybox/cube_flippednormals";
			public const string SHADERS_SKYBOX_CUBE_NORMALS_OUT_FBX = "vxengine/shaders/Skybox/cube_normals_out";
			public const string SHADERS_WATER_WATER_PLANE_FBX = "vxengine/shaders/Water/Water_Plane";
			/// <summary>
			/// Several models come in pairs whose second file adds _mg to the name, as here and
			/// under sun, unit_plane and unit_sphere. The suffix carries into the constant name as
			/// _MG.
			/// </summary>
			public const string SHADERS_WATER_WATER_PLANE_MG_FBX = "vxengine/shaders/Water/Water_Plane_mg";
			public const string TITLESCREEN_SPHERE_SPHERE_FBX = "vxengine/titleScreen/sphere/sphere";
			/// <summary>
			/// The sun folder mixes formats: two entries are named with XNB and two with FBX. Since
			/// the values carry no extension, the name suffix is the only place the format shows.
			/// </summary>
			public const string MODELS_SUN_SUN_0_XNB = "vxengine/models/sun/Sun_0";
			public const string MODELS_SUN_SUN_MASK_XNB = "vxengine/models/sun/sun_mask";
			public const string MODELS_SUN_SUN_FBX = "vxengine/models/sun/sun";
			public const string MODELS_SUN_SUN_MASK_MG_FBX = "vxengine/models/sun/sun_mask_mg";
			public const string MODELS_VIEWER_PLANE_FBX = "vxengine/models/viewer/plane";
			public const string MODELS_WATER_WATER_PLANE_FBX = "vxengine/models/water/water_plane";
			/// <summary>
			/// Each unit shape sits in a folder named after its file, so the name repeats, as in
			/// UNIT_BOX_UNIT_BOX. unit_plane holds three files and unit_sphere holds two.
			/// </summary>
			public const string MODELS_UTILS_UNIT_ARROW_UNIT_ARROW_FBX = "vxengine/models/utils/unit_arrow/unit_arrow";
			public const string MODELS_UTILS_UNIT_BOX_UNIT_BOX_FBX = "vxengine/models/utils/unit_box/unit_box";
			public const string MODELS_UTILS_UNIT_CYLINDER_UNIT_CYLINDER_FBX = "vxengine/models/utils/unit_cylinder/unit_cylinder";
			public const string MODELS_UTILS_UNIT_PAN_PLANE_UNIT_PAN_PLANE_FBX = "vxengine/models/utils/unit_pan_plane/unit_pan_plane";
			public const string MODELS_UTILS_UNIT_PLANE_UNIT_PLANE_FBX = "vxengine/models/utils/unit_plane/unit_plane";
			public const string MODELS_UTILS_UNIT_PLANE_UNIT_PLANE_MG_FBX = "vxengine/models/utils/unit_plane/unit_plane_mg";
			public const string MODELS_UTILS_UNIT_PLANE_UNIT_PLANE_PAN_FBX = "vxengine/models/utils/unit_plane/unit_plane_pan";
			public const string MODELS_UTILS_UNIT_SPHERE_UNIT_SPHERE_FBX = "vxengine/models/utils/unit_sphere/unit_sphere";
			public const string MODELS_UTILS_UNIT_SPHERE_UNIT_SPHERE_MG_FBX = "vxengine/models/utils/unit_sphere/unit_sphere_mg";
			public const string MODELS_UTILS_UNIT_TORUS_UNIT_TORUS_FBX = "vxengine/models/utils/unit_torus/unit_torus";
			/// <summary>
			/// Keeps the mixed-case Vehicle and Wheel folders and the camel-case file name
			/// carWheel_sphere.
			/// </summary>
			public const string MODELS_VEHICLE_WHEEL_CARWHEEL_SPHERE_FBX = "vxengine/models/Vehicle/Wheel/carWheel_sphere";
		}
	}
}
