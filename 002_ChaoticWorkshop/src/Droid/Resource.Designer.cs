#pragma warning disable 1591

namespace ChaoticWorkshop.Droid {
    
    
    /// <summary>
    ///  Resource class which is dynamically updated by the Xamarin build process.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public class Resource {
        static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        
        public static void UpdateIdValues() {
			global::VerticesEngine.Droid.Resource.Attribute.adSize = global::ChaoticWorkshop.Droid.Resource.Attribute.adSize;
			global::VerticesEngine.Droid.Resource.Attribute.adSizes = global::ChaoticWorkshop.Droid.Resource.Attribute.adSizes;
			global::VerticesEngine.Droid.Resource.Attribute.adUnitId = global::ChaoticWorkshop.Droid.Resource.Attribute.adUnitId;
			global::VerticesEngine.Droid.Resource.Attribute.buttonSize = global::ChaoticWorkshop.Droid.Resource.Attribute.buttonSize;
			global::VerticesEngine.Droid.Resource.Attribute.circleCrop = global::ChaoticWorkshop.Droid.Resource.Attribute.circleCrop;
			global::VerticesEngine.Droid.Resource.Attribute.colorScheme = global::ChaoticWorkshop.Droid.Resource.Attribute.colorScheme;
			global::VerticesEngine.Droid.Resource.Attribute.font = global::ChaoticWorkshop.Droid.Resource.Attribute.font;
			global::VerticesEngine.Droid.Resource.Attribute.fontProviderAuthority = global::ChaoticWorkshop.Droid.Resource.Attribute.fontProviderAuthority;
			global::VerticesEngine.Droid.Resource.Attribute.fontProviderCerts = global::ChaoticWorkshop.Droid.Resource.Attribute.fontProviderCerts;
			global::VerticesEngine.Droid.Resource.Attribute.fontProviderFetchStrategy = global::ChaoticWorkshop.Droid.Resource.Attribute.fontProviderFetchStrategy;
			global::VerticesEngine.Droid.Resource.Attribute.fontProviderFetchTimeout = global::ChaoticWorkshop.Droid.Resource.Attribute.fontProviderFetchTimeout;
			global::VerticesEngine.Droid.Resource.Attribute.fontProviderPackage = global::ChaoticWorkshop.Droid.Resource.Attribute.fontProviderPackage;
			global::VerticesEngine.Droid.Resource.Attribute.fontProviderQuery = global::ChaoticWorkshop.Droid.Resource.Attribute.fontProviderQuery;
			global::VerticesEngine.Droid.Resource.Attribute.fontStyle = global::ChaoticWorkshop.Droid.Resource.Attribute.fontStyle;
			global::VerticesEngine.Droid.Resource.Attribute.fontWeight = global::ChaoticWorkshop.Droid.Resource.Attribute.fontWeight;
			global::VerticesEngine.Droid.Resource.Attribute.imageAspectRatio = global::ChaoticWorkshop.Droid.Resource.Attribute.imageAspectRatio;
			global::VerticesEngine.Droid.Resource.Attribute.imageAspectRatioAdjust = global::ChaoticWorkshop.Droid.Resource.Attribute.imageAspectRatioAdjust;
			global::VerticesEngine.Droid.Resource.Attribute.scopeUris = global::ChaoticWorkshop.Droid.Resource.Attribute.scopeUris;
			global::VerticesEngine.Droid.Resource.Boolean.abc_action_bar_embed_tabs = global::ChaoticWorkshop.Droid.Resource.Boolean.abc_action_bar_embed_tabs;
			global::VerticesEngine.Droid.Resource.Color.common_google_signin_btn_text_dark = global::ChaoticWorkshop.Droid.Resource.Color.common_google_signin_btn_text_dark;
			global::VerticesEngine.Droid.Resource.Color.common_google_signin_btn_text_dark_default = global::ChaoticWorkshop.Droid.Resource.Color.common_google_signin_btn_text_dark_default;
			global::VerticesEngine.Droid.Resource.Color.common_google_signin_btn_text_dark_disabled = global::ChaoticWorkshop.Droid.Resource.Color.common_google_signin_btn_text_dark_disabled;
			global::VerticesEngine.Droid.Resource.Color.common_google_signin_btn_text_dark_focused = global::ChaoticWorkshop.Droid.Resource.Color.common_google_signin_btn_text_dark_focused;
			global::VerticesEngine.Droid.Resource.Color.common_google_signin_btn_text_dark_pressed = global::ChaoticWorkshop.Droid.Resource.Color.common_google_signin_btn_text_dark_pressed;
			global::VerticesEngine.Droid.Resource.Color.common_google_signin_btn_text_light = global::ChaoticWorkshop.Droid.Resource.Color.common_google_signin_btn_text_light;
			global::VerticesEngine.Droid.Resource.Color.common_google_signin_btn_text_light_default = global::ChaoticWorkshop.Droid.Resource.Color.common_google_signin_btn_text_light_default;
			global::VerticesEngine.Droid.Resource.Color.common_google_signin_btn_text_light_disabled = global::ChaoticWorkshop.Droid.Resource.Color.common_google_signin_btn_text_light_disabled;
			global::VerticesEngine.Droid.Resource.Color.common_google_signin_btn_text_light_focused = global::ChaoticWorkshop.Droid.Resource.Color.common_google_signin_btn_text_light_focused;
			global::VerticesEngine.Droid.Resource.Color.common_google_signin_btn_text_light_pressed = global::ChaoticWorkshop.Droid.Resource.Color.common_google_signin_btn_text_light_pressed;
			global::VerticesEngine.Droid.Resource.Color.common_google_signin_btn_tint = global::ChaoticWorkshop.Droid.Resource.Color.common_google_signin_btn_tint;
			global::VerticesEngine.Droid.Resource.Color.notification_action_color_filter = global::ChaoticWorkshop.Droid.Resource.Color.notification_action_color_filter;
			global::VerticesEngine.Droid.Resource.Color.notification_icon_bg_color = global::ChaoticWorkshop.Droid.Resource.Color.notification_icon_bg_color;
			global::VerticesEngine.Droid.Resource.Color.notification_material_background_media_default_color = global::ChaoticWorkshop.Droid.Resource.Color.notification_material_background_media_default_color;
			global::VerticesEngine.Droid.Resource.Color.primary_text_default_material_dark = global::ChaoticWorkshop.Droid.Resource.Color.primary_text_default_material_dark;
			global::VerticesEngine.Droid.Resource.Color.ripple_material_light = global::ChaoticWorkshop.Droid.Resource.Color.ripple_material_light;
			global::VerticesEngine.Droid.Resource.Color.secondary_text_default_material_dark = global::ChaoticWorkshop.Droid.Resource.Color.secondary_text_default_material_dark;
			global::VerticesEngine.Droid.Resource.Color.secondary_text_default_material_light = global::ChaoticWorkshop.Droid.Resource.Color.secondary_text_default_material_light;
			global::VerticesEngine.Droid.Resource.Dimension.compat_button_inset_horizontal_material = global::ChaoticWorkshop.Droid.Resource.Dimension.compat_button_inset_horizontal_material;
			global::VerticesEngine.Droid.Resource.Dimension.compat_button_inset_vertical_material = global::ChaoticWorkshop.Droid.Resource.Dimension.compat_button_inset_vertical_material;
			global::VerticesEngine.Droid.Resource.Dimension.compat_button_padding_horizontal_material = global::ChaoticWorkshop.Droid.Resource.Dimension.compat_button_padding_horizontal_material;
			global::VerticesEngine.Droid.Resource.Dimension.compat_button_padding_vertical_material = global::ChaoticWorkshop.Droid.Resource.Dimension.compat_button_padding_vertical_material;
			global::VerticesEngine.Droid.Resource.Dimension.compat_control_corner_material = global::ChaoticWorkshop.Droid.Resource.Dimension.compat_control_corner_material;
			global::VerticesEngine.Droid.Resource.Dimension.notification_action_icon_size = global::ChaoticWorkshop.Droid.Resource.Dimension.notification_action_icon_size;
			global::VerticesEngine.Droid.Resource.Dimension.notification_action_text_size = global::ChaoticWorkshop.Droid.Resource.Dimension.notification_action_text_size;
			global::VerticesEngine.Droid.Resource.Dimension.notification_big_circle_margin = global::ChaoticWorkshop.Droid.Resource.Dimension.notification_big_circle_margin;
			global::VerticesEngine.Droid.Resource.Dimension.notification_content_margin_start = global::ChaoticWorkshop.Droid.Resource.Dimension.notification_content_margin_start;
			global::VerticesEngine.Droid.Resource.Dimension.notification_large_icon_height = global::ChaoticWorkshop.Droid.Resource.Dimension.notification_large_icon_height;
			global::VerticesEngine.Droid.Resource.Dimension.notification_large_icon_width = global::ChaoticWorkshop.Droid.Resource.Dimension.notification_large_icon_width;
			global::VerticesEngine.Droid.Resource.Dimension.notification_main_column_padding_top = global::ChaoticWorkshop.Droid.Resource.Dimension.notification_main_column_padding_top;
			global::VerticesEngine.Droid.Resource.Dimension.notification_media_narrow_margin = global::ChaoticWorkshop.Droid.Resource.Dimension.notification_media_narrow_margin;
			global::VerticesEngine.Droid.Resource.Dimension.notification_right_icon_size = global::ChaoticWorkshop.Droid.Resource.Dimension.notification_right_icon_size;
			global::VerticesEngine.Droid.Resource.Dimension.notification_right_side_padding_top = global::ChaoticWorkshop.Droid.Resource.Dimension.notification_right_side_padding_top;
			global::VerticesEngine.Droid.Resource.Dimension.notification_small_icon_background_padding = global::ChaoticWorkshop.Droid.Resource.Dimension.notification_small_icon_background_padding;
			global::VerticesEngine.Droid.Resource.Dimension.notification_small_icon_size_as_large = global::ChaoticWorkshop.Droid.Resource.Dimension.notification_small_icon_size_as_large;
			global::VerticesEngine.Droid.Resource.Dimension.notification_subtext_size = global::ChaoticWorkshop.Droid.Resource.Dimension.notification_subtext_size;
			global::VerticesEngine.Droid.Resource.Dimension.notification_top_pad = global::ChaoticWorkshop.Droid.Resource.Dimension.notification_top_pad;
			global::VerticesEngine.Droid.Resource.Dimension.notification_top_pad_large_text = global::ChaoticWorkshop.Droid.Resource.Dimension.notification_top_pad_large_text;
			global::VerticesEngine.Droid.Resource.Drawable.common_full_open_on_phone = global::ChaoticWorkshop.Droid.Resource.Drawable.common_full_open_on_phone;
			global::VerticesEngine.Droid.Resource.Drawable.common_google_signin_btn_icon_dark = global::ChaoticWorkshop.Droid.Resource.Drawable.common_google_signin_btn_icon_dark;
			global::VerticesEngine.Droid.Resource.Drawable.common_google_signin_btn_icon_dark_focused = global::ChaoticWorkshop.Droid.Resource.Drawable.common_google_signin_btn_icon_dark_focused;
			global::VerticesEngine.Droid.Resource.Drawable.common_google_signin_btn_icon_dark_normal = global::ChaoticWorkshop.Droid.Resource.Drawable.common_google_signin_btn_icon_dark_normal;
			global::VerticesEngine.Droid.Resource.Drawable.common_google_signin_btn_icon_dark_normal_background = global::ChaoticWorkshop.Droid.Resource.Drawable.common_google_signin_btn_icon_dark_normal_background;
			global::VerticesEngine.Droid.Resource.Drawable.common_google_signin_btn_icon_disabled = global::ChaoticWorkshop.Droid.Resource.Drawable.common_google_signin_btn_icon_disabled;
			global::VerticesEngine.Droid.Resource.Drawable.common_google_signin_btn_icon_light = global::ChaoticWorkshop.Droid.Resource.Drawable.common_google_signin_btn_icon_light;
			global::VerticesEngine.Droid.Resource.Drawable.common_google_signin_btn_icon_light_focused = global::ChaoticWorkshop.Droid.Resource.Drawable.common_google_signin_btn_icon_light_focused;
			global::VerticesEngine.Droid.Resource.Drawable.common_google_signin_btn_icon_light_normal = global::ChaoticWorkshop.Droid.Resource.Drawable.common_google_signin_btn_icon_light_normal;
			global::VerticesEngine.Droid.Resource.Drawable.common_google_signin_btn_icon_light_normal_background = global::ChaoticWorkshop.Droid.Resource.Drawable.common_google_signin_btn_icon_light_normal_background;
			global::VerticesEngine.Droid.Resource.Drawable.common_google_signin_btn_text_dark = global::ChaoticWorkshop.Droid.Resource.Drawable.common_google_signin_btn_text_dark;
			global::VerticesEngine.Droid.Resource.Drawable.common_google_signin_btn_text_dark_focused = global::ChaoticWorkshop.Droid.Resource.Drawable.common_google_signin_btn_text_dark_focused;
			global::VerticesEngine.Droid.Resource.Drawable.common_google_signin_btn_text_dark_normal = global::ChaoticWorkshop.Droid.Resource.Drawable.common_google_signin_btn_text_dark_normal;
			global::VerticesEngine.Droid.Resource.Drawable.common_google_signin_btn_text_dark_normal_background = global::ChaoticWorkshop.Droid.Resource.Drawable.common_google_signin_btn_text_dark_normal_background;
			global::VerticesEngine.Droid.Resource.Drawable.common_google_signin_btn_text_disabled = global::ChaoticWorkshop.Droid.Resource.Drawable.common_google_signin_btn_text_disabled;
			global::VerticesEngine.Droid.Resource.Drawable.common_google_signin_btn_text_light = global::ChaoticWorkshop.Droid.Resource.Drawable.common_google_signin_btn_text_light;
			global::VerticesEngine.Droid.Resource.Drawable.common_google_signin_btn_text_light_focused = global::ChaoticWorkshop.Droid.Resource.Drawable.common_google_signin_btn_text_light_focused;
			global::VerticesEngine.Droid.Resource.Drawable.common_google_signin_btn_text_light_normal = global::ChaoticWorkshop.Droid.Resource.Drawable.common_google_signin_btn_text_light_normal;
			global::VerticesEngine.Droid.Resource.Drawable.common_google_signin_btn_text_light_normal_background = global::ChaoticWorkshop.Droid.Resource.Drawable.common_google_signin_btn_text_light_normal_background;
			global::VerticesEngine.Droid.Resource.Drawable.googleg_disabled_color_18 = global::ChaoticWorkshop.Droid.Resource.Drawable.googleg_disabled_color_18;
			global::VerticesEngine.Droid.Resource.Drawable.googleg_standard_color_18 = global::ChaoticWorkshop.Droid.Resource.Drawable.googleg_standard_color_18;
			global::VerticesEngine.Droid.Resource.Drawable.notification_action_background = global::ChaoticWorkshop.Droid.Resource.Drawable.notification_action_background;
			global::VerticesEngine.Droid.Resource.Drawable.notification_bg = global::ChaoticWorkshop.Droid.Resource.Drawable.notification_bg;
			global::VerticesEngine.Droid.Resource.Drawable.notification_bg_low = global::ChaoticWorkshop.Droid.Resource.Drawable.notification_bg_low;
			global::VerticesEngine.Droid.Resource.Drawable.notification_bg_low_normal = global::ChaoticWorkshop.Droid.Resource.Drawable.notification_bg_low_normal;
			global::VerticesEngine.Droid.Resource.Drawable.notification_bg_low_pressed = global::ChaoticWorkshop.Droid.Resource.Drawable.notification_bg_low_pressed;
			global::VerticesEngine.Droid.Resource.Drawable.notification_bg_normal = global::ChaoticWorkshop.Droid.Resource.Drawable.notification_bg_normal;
			global::VerticesEngine.Droid.Resource.Drawable.notification_bg_normal_pressed = global::ChaoticWorkshop.Droid.Resource.Drawable.notification_bg_normal_pressed;
			global::VerticesEngine.Droid.Resource.Drawable.notification_icon_background = global::ChaoticWorkshop.Droid.Resource.Drawable.notification_icon_background;
			global::VerticesEngine.Droid.Resource.Drawable.notification_template_icon_bg = global::ChaoticWorkshop.Droid.Resource.Drawable.notification_template_icon_bg;
			global::VerticesEngine.Droid.Resource.Drawable.notification_template_icon_low_bg = global::ChaoticWorkshop.Droid.Resource.Drawable.notification_template_icon_low_bg;
			global::VerticesEngine.Droid.Resource.Drawable.notification_tile_bg = global::ChaoticWorkshop.Droid.Resource.Drawable.notification_tile_bg;
			global::VerticesEngine.Droid.Resource.Drawable.notify_panel_notification_icon_bg = global::ChaoticWorkshop.Droid.Resource.Drawable.notify_panel_notification_icon_bg;
			global::VerticesEngine.Droid.Resource.Id.action0 = global::ChaoticWorkshop.Droid.Resource.Id.action0;
			global::VerticesEngine.Droid.Resource.Id.actions = global::ChaoticWorkshop.Droid.Resource.Id.actions;
			global::VerticesEngine.Droid.Resource.Id.action_container = global::ChaoticWorkshop.Droid.Resource.Id.action_container;
			global::VerticesEngine.Droid.Resource.Id.action_divider = global::ChaoticWorkshop.Droid.Resource.Id.action_divider;
			global::VerticesEngine.Droid.Resource.Id.action_image = global::ChaoticWorkshop.Droid.Resource.Id.action_image;
			global::VerticesEngine.Droid.Resource.Id.action_text = global::ChaoticWorkshop.Droid.Resource.Id.action_text;
			global::VerticesEngine.Droid.Resource.Id.adjust_height = global::ChaoticWorkshop.Droid.Resource.Id.adjust_height;
			global::VerticesEngine.Droid.Resource.Id.adjust_width = global::ChaoticWorkshop.Droid.Resource.Id.adjust_width;
			global::VerticesEngine.Droid.Resource.Id.async = global::ChaoticWorkshop.Droid.Resource.Id.async;
			global::VerticesEngine.Droid.Resource.Id.auto = global::ChaoticWorkshop.Droid.Resource.Id.auto;
			global::VerticesEngine.Droid.Resource.Id.blocking = global::ChaoticWorkshop.Droid.Resource.Id.blocking;
			global::VerticesEngine.Droid.Resource.Id.cancel_action = global::ChaoticWorkshop.Droid.Resource.Id.cancel_action;
			global::VerticesEngine.Droid.Resource.Id.chronometer = global::ChaoticWorkshop.Droid.Resource.Id.chronometer;
			global::VerticesEngine.Droid.Resource.Id.dark = global::ChaoticWorkshop.Droid.Resource.Id.dark;
			global::VerticesEngine.Droid.Resource.Id.end_padder = global::ChaoticWorkshop.Droid.Resource.Id.end_padder;
			global::VerticesEngine.Droid.Resource.Id.forever = global::ChaoticWorkshop.Droid.Resource.Id.forever;
			global::VerticesEngine.Droid.Resource.Id.icon = global::ChaoticWorkshop.Droid.Resource.Id.icon;
			global::VerticesEngine.Droid.Resource.Id.icon_group = global::ChaoticWorkshop.Droid.Resource.Id.icon_group;
			global::VerticesEngine.Droid.Resource.Id.icon_only = global::ChaoticWorkshop.Droid.Resource.Id.icon_only;
			global::VerticesEngine.Droid.Resource.Id.info = global::ChaoticWorkshop.Droid.Resource.Id.info;
			global::VerticesEngine.Droid.Resource.Id.italic = global::ChaoticWorkshop.Droid.Resource.Id.italic;
			global::VerticesEngine.Droid.Resource.Id.light = global::ChaoticWorkshop.Droid.Resource.Id.light;
			global::VerticesEngine.Droid.Resource.Id.line1 = global::ChaoticWorkshop.Droid.Resource.Id.line1;
			global::VerticesEngine.Droid.Resource.Id.line3 = global::ChaoticWorkshop.Droid.Resource.Id.line3;
			global::VerticesEngine.Droid.Resource.Id.media_actions = global::ChaoticWorkshop.Droid.Resource.Id.media_actions;
			global::VerticesEngine.Droid.Resource.Id.none = global::ChaoticWorkshop.Droid.Resource.Id.none;
			global::VerticesEngine.Droid.Resource.Id.normal = global::ChaoticWorkshop.Droid.Resource.Id.normal;
			global::VerticesEngine.Droid.Resource.Id.notification_background = global::ChaoticWorkshop.Droid.Resource.Id.notification_background;
			global::VerticesEngine.Droid.Resource.Id.notification_main_column = global::ChaoticWorkshop.Droid.Resource.Id.notification_main_column;
			global::VerticesEngine.Droid.Resource.Id.notification_main_column_container = global::ChaoticWorkshop.Droid.Resource.Id.notification_main_column_container;
			global::VerticesEngine.Droid.Resource.Id.right_icon = global::ChaoticWorkshop.Droid.Resource.Id.right_icon;
			global::VerticesEngine.Droid.Resource.Id.right_side = global::ChaoticWorkshop.Droid.Resource.Id.right_side;
			global::VerticesEngine.Droid.Resource.Id.standard = global::ChaoticWorkshop.Droid.Resource.Id.standard;
			global::VerticesEngine.Droid.Resource.Id.status_bar_latest_event_content = global::ChaoticWorkshop.Droid.Resource.Id.status_bar_latest_event_content;
			global::VerticesEngine.Droid.Resource.Id.tag_transition_group = global::ChaoticWorkshop.Droid.Resource.Id.tag_transition_group;
			global::VerticesEngine.Droid.Resource.Id.text = global::ChaoticWorkshop.Droid.Resource.Id.text;
			global::VerticesEngine.Droid.Resource.Id.text2 = global::ChaoticWorkshop.Droid.Resource.Id.text2;
			global::VerticesEngine.Droid.Resource.Id.time = global::ChaoticWorkshop.Droid.Resource.Id.time;
			global::VerticesEngine.Droid.Resource.Id.title = global::ChaoticWorkshop.Droid.Resource.Id.title;
			global::VerticesEngine.Droid.Resource.Id.wide = global::ChaoticWorkshop.Droid.Resource.Id.wide;
			global::VerticesEngine.Droid.Resource.Integer.cancel_button_image_alpha = global::ChaoticWorkshop.Droid.Resource.Integer.cancel_button_image_alpha;
			global::VerticesEngine.Droid.Resource.Integer.google_play_services_version = global::ChaoticWorkshop.Droid.Resource.Integer.google_play_services_version;
			global::VerticesEngine.Droid.Resource.Integer.status_bar_notification_info_maxnum = global::ChaoticWorkshop.Droid.Resource.Integer.status_bar_notification_info_maxnum;
			global::VerticesEngine.Droid.Resource.Layout.notification_action = global::ChaoticWorkshop.Droid.Resource.Layout.notification_action;
			global::VerticesEngine.Droid.Resource.Layout.notification_action_tombstone = global::ChaoticWorkshop.Droid.Resource.Layout.notification_action_tombstone;
			global::VerticesEngine.Droid.Resource.Layout.notification_media_action = global::ChaoticWorkshop.Droid.Resource.Layout.notification_media_action;
			global::VerticesEngine.Droid.Resource.Layout.notification_media_cancel_action = global::ChaoticWorkshop.Droid.Resource.Layout.notification_media_cancel_action;
			global::VerticesEngine.Droid.Resource.Layout.notification_template_big_media = global::ChaoticWorkshop.Droid.Resource.Layout.notification_template_big_media;
			global::VerticesEngine.Droid.Resource.Layout.notification_template_big_media_custom = global::ChaoticWorkshop.Droid.Resource.Layout.notification_template_big_media_custom;
			global::VerticesEngine.Droid.Resource.Layout.notification_template_big_media_narrow = global::ChaoticWorkshop.Droid.Resource.Layout.notification_template_big_media_narrow;
			global::VerticesEngine.Droid.Resource.Layout.notification_template_big_media_narrow_custom = global::ChaoticWorkshop.Droid.Resource.Layout.notification_template_big_media_narrow_custom;
			global::VerticesEngine.Droid.Resource.Layout.notification_template_custom_big = global::ChaoticWorkshop.Droid.Resource.Layout.notification_template_custom_big;
			global::VerticesEngine.Droid.Resource.Layout.notification_template_icon_group = global::ChaoticWorkshop.Droid.Resource.Layout.notification_template_icon_group;
			global::VerticesEngine.Droid.Resource.Layout.notification_template_lines_media = global::ChaoticWorkshop.Droid.Resource.Layout.notification_template_lines_media;
			global::VerticesEngine.Droid.Resource.Layout.notification_template_media = global::ChaoticWorkshop.Droid.Resource.Layout.notification_template_media;
			global::VerticesEngine.Droid.Resource.Layout.notification_template_media_custom = global::ChaoticWorkshop.Droid.Resource.Layout.notification_template_media_custom;
			global::VerticesEngine.Droid.Resource.Layout.notification_template_part_chronometer = global::ChaoticWorkshop.Droid.Resource.Layout.notification_template_part_chronometer;
			global::VerticesEngine.Droid.Resource.Layout.notification_template_part_time = global::ChaoticWorkshop.Droid.Resource.Layout.notification_template_part_time;
			global::VerticesEngine.Droid.Resource.String.app_name = global::ChaoticWorkshop.Droid.Resource.String.app_name;
			global::VerticesEngine.Droid.Resource.String.common_google_play_services_enable_button = global::ChaoticWorkshop.Droid.Resource.String.common_google_play_services_enable_button;
			global::VerticesEngine.Droid.Resource.String.common_google_play_services_enable_text = global::ChaoticWorkshop.Droid.Resource.String.common_google_play_services_enable_text;
			global::VerticesEngine.Droid.Resource.String.common_google_play_services_enable_title = global::ChaoticWorkshop.Droid.Resource.String.common_google_play_services_enable_title;
			global::VerticesEngine.Droid.Resource.String.common_google_play_services_install_button = global::ChaoticWorkshop.Droid.Resource.String.common_google_play_services_install_button;
			global::VerticesEngine.Droid.Resource.String.common_google_play_services_install_text = global::ChaoticWorkshop.Droid.Resource.String.common_google_play_services_install_text;
			global::VerticesEngine.Droid.Resource.String.common_google_play_services_install_title = global::ChaoticWorkshop.Droid.Resource.String.common_google_play_services_install_title;
			global::VerticesEngine.Droid.Resource.String.common_google_play_services_notification_ticker = global::ChaoticWorkshop.Droid.Resource.String.common_google_play_services_notification_ticker;
			global::VerticesEngine.Droid.Resource.String.common_google_play_services_unknown_issue = global::ChaoticWorkshop.Droid.Resource.String.common_google_play_services_unknown_issue;
			global::VerticesEngine.Droid.Resource.String.common_google_play_services_unsupported_text = global::ChaoticWorkshop.Droid.Resource.String.common_google_play_services_unsupported_text;
			global::VerticesEngine.Droid.Resource.String.common_google_play_services_update_button = global::ChaoticWorkshop.Droid.Resource.String.common_google_play_services_update_button;
			global::VerticesEngine.Droid.Resource.String.common_google_play_services_update_text = global::ChaoticWorkshop.Droid.Resource.String.common_google_play_services_update_text;
			global::VerticesEngine.Droid.Resource.String.common_google_play_services_update_title = global::ChaoticWorkshop.Droid.Resource.String.common_google_play_services_update_title;
			global::VerticesEngine.Droid.Resource.String.common_google_play_services_updating_text = global::ChaoticWorkshop.Droid.Resource.String.common_google_play_services_updating_text;
			global::VerticesEngine.Droid.Resource.String.common_google_play_services_wear_update_text = global::ChaoticWorkshop.Droid.Resource.String.common_google_play_services_wear_update_text;
			global::VerticesEngine.Droid.Resource.String.common_open_on_phone = global::ChaoticWorkshop.Droid.Resource.String.common_open_on_phone;
			global::VerticesEngine.Droid.Resource.String.common_signin_button_text = global::ChaoticWorkshop.Droid.Resource.String.common_signin_button_text;
			global::VerticesEngine.Droid.Resource.String.common_signin_button_text_long = global::ChaoticWorkshop.Droid.Resource.String.common_signin_button_text_long;
			global::VerticesEngine.Droid.Resource.String.hello = global::ChaoticWorkshop.Droid.Resource.String.hello;
			global::VerticesEngine.Droid.Resource.String.status_bar_notification_info_overflow = global::ChaoticWorkshop.Droid.Resource.String.status_bar_notification_info_overflow;
			global::VerticesEngine.Droid.Resource.Style.TextAppearance_Compat_Notification = global::ChaoticWorkshop.Droid.Resource.Style.TextAppearance_Compat_Notification;
			global::VerticesEngine.Droid.Resource.Style.TextAppearance_Compat_Notification_Info = global::ChaoticWorkshop.Droid.Resource.Style.TextAppearance_Compat_Notification_Info;
			global::VerticesEngine.Droid.Resource.Style.TextAppearance_Compat_Notification_Info_Media = global::ChaoticWorkshop.Droid.Resource.Style.TextAppearance_Compat_Notification_Info_Media;
			global::VerticesEngine.Droid.Resource.Style.TextAppearance_Compat_Notification_Line2 = global::ChaoticWorkshop.Droid.Resource.Style.TextAppearance_Compat_Notification_Line2;
			global::VerticesEngine.Droid.Resource.Style.TextAppearance_Compat_Notification_Line2_Media = global::ChaoticWorkshop.Droid.Resource.Style.TextAppearance_Compat_Notification_Line2_Media;
			global::VerticesEngine.Droid.Resource.Style.TextAppearance_Compat_Notification_Media = global::ChaoticWorkshop.Droid.Resource.Style.TextAppearance_Compat_Notification_Media;
			global::VerticesEngine.Droid.Resource.Style.TextAppearance_Compat_Notification_Time = global::ChaoticWorkshop.Droid.Resource.Style.TextAppearance_Compat_Notification_Time;
			global::VerticesEngine.Droid.Resource.Style.TextAppearance_Compat_Notification_Time_Media = global::ChaoticWorkshop.Droid.Resource.Style.TextAppearance_Compat_Notification_Time_Media;
			global::VerticesEngine.Droid.Resource.Style.TextAppearance_Compat_Notification_Title = global::ChaoticWorkshop.Droid.Resource.Style.TextAppearance_Compat_Notification_Title;
			global::VerticesEngine.Droid.Resource.Style.TextAppearance_Compat_Notification_Title_Media = global::ChaoticWorkshop.Droid.Resource.Style.TextAppearance_Compat_Notification_Title_Media;
			global::VerticesEngine.Droid.Resource.Style.Theme_IAPTheme = global::ChaoticWorkshop.Droid.Resource.Style.Theme_IAPTheme;
			global::VerticesEngine.Droid.Resource.Style.Widget_Compat_NotificationActionContainer = global::ChaoticWorkshop.Droid.Resource.Style.Widget_Compat_NotificationActionContainer;
			global::VerticesEngine.Droid.Resource.Style.Widget_Compat_NotificationActionText = global::ChaoticWorkshop.Droid.Resource.Style.Widget_Compat_NotificationActionText;
			global::VerticesEngine.Droid.Resource.Styleable.AdsAttrs = global::ChaoticWorkshop.Droid.Resource.Styleable.AdsAttrs;
			global::VerticesEngine.Droid.Resource.Styleable.AdsAttrs_adSize = global::ChaoticWorkshop.Droid.Resource.Styleable.AdsAttrs_adSize;
			global::VerticesEngine.Droid.Resource.Styleable.AdsAttrs_adSizes = global::ChaoticWorkshop.Droid.Resource.Styleable.AdsAttrs_adSizes;
			global::VerticesEngine.Droid.Resource.Styleable.AdsAttrs_adUnitId = global::ChaoticWorkshop.Droid.Resource.Styleable.AdsAttrs_adUnitId;
			global::VerticesEngine.Droid.Resource.Styleable.FontFamily = global::ChaoticWorkshop.Droid.Resource.Styleable.FontFamily;
			global::VerticesEngine.Droid.Resource.Styleable.FontFamilyFont = global::ChaoticWorkshop.Droid.Resource.Styleable.FontFamilyFont;
			global::VerticesEngine.Droid.Resource.Styleable.FontFamilyFont_android_font = global::ChaoticWorkshop.Droid.Resource.Styleable.FontFamilyFont_android_font;
			global::VerticesEngine.Droid.Resource.Styleable.FontFamilyFont_android_fontStyle = global::ChaoticWorkshop.Droid.Resource.Styleable.FontFamilyFont_android_fontStyle;
			global::VerticesEngine.Droid.Resource.Styleable.FontFamilyFont_android_fontWeight = global::ChaoticWorkshop.Droid.Resource.Styleable.FontFamilyFont_android_fontWeight;
			global::VerticesEngine.Droid.Resource.Styleable.FontFamilyFont_font = global::ChaoticWorkshop.Droid.Resource.Styleable.FontFamilyFont_font;
			global::VerticesEngine.Droid.Resource.Styleable.FontFamilyFont_fontStyle = global::ChaoticWorkshop.Droid.Resource.Styleable.FontFamilyFont_fontStyle;
			global::VerticesEngine.Droid.Resource.Styleable.FontFamilyFont_fontWeight = global::ChaoticWorkshop.Droid.Resource.Styleable.FontFamilyFont_fontWeight;
			global::VerticesEngine.Droid.Resource.Styleable.FontFamily_fontProviderAuthority = global::ChaoticWorkshop.Droid.Resource.Styleable.FontFamily_fontProviderAuthority;
			global::VerticesEngine.Droid.Resource.Styleable.FontFamily_fontProviderCerts = global::ChaoticWorkshop.Droid.Resource.Styleable.FontFamily_fontProviderCerts;
			global::VerticesEngine.Droid.Resource.Styleable.FontFamily_fontProviderFetchStrategy = global::ChaoticWorkshop.Droid.Resource.Styleable.FontFamily_fontProviderFetchStrategy;
			global::VerticesEngine.Droid.Resource.Styleable.FontFamily_fontProviderFetchTimeout = global::ChaoticWorkshop.Droid.Resource.Styleable.FontFamily_fontProviderFetchTimeout;
			global::VerticesEngine.Droid.Resource.Styleable.FontFamily_fontProviderPackage = global::ChaoticWorkshop.Droid.Resource.Styleable.FontFamily_fontProviderPackage;
			global::VerticesEngine.Droid.Resource.Styleable.FontFamily_fontProviderQuery = global::ChaoticWorkshop.Droid.Resource.Styleable.FontFamily_fontProviderQuery;
			global::VerticesEngine.Droid.Resource.Styleable.LoadingImageView = global::ChaoticWorkshop.Droid.Resource.Styleable.LoadingImageView;
			global::VerticesEngine.Droid.Resource.Styleable.LoadingImageView_circleCrop = global::ChaoticWorkshop.Droid.Resource.Styleable.LoadingImageView_circleCrop;
			global::VerticesEngine.Droid.Resource.Styleable.LoadingImageView_imageAspectRatio = global::ChaoticWorkshop.Droid.Resource.Styleable.LoadingImageView_imageAspectRatio;
			global::VerticesEngine.Droid.Resource.Styleable.LoadingImageView_imageAspectRatioAdjust = global::ChaoticWorkshop.Droid.Resource.Styleable.LoadingImageView_imageAspectRatioAdjust;
			global::VerticesEngine.Droid.Resource.Styleable.SignInButton = global::ChaoticWorkshop.Droid.Resource.Styleable.SignInButton;
			global::VerticesEngine.Droid.Resource.Styleable.SignInButton_buttonSize = global::ChaoticWorkshop.Droid.Resource.Styleable.SignInButton_buttonSize;
			global::VerticesEngine.Droid.Resource.Styleable.SignInButton_colorScheme = global::ChaoticWorkshop.Droid.Resource.Styleable.SignInButton_colorScheme;
			global::VerticesEngine.Droid.Resource.Styleable.SignInButton_scopeUris = global::ChaoticWorkshop.Droid.Resource.Styleable.SignInButton_scopeUris;
        }

        public class Attribute
        {
            
            // aapt resource value: 0x7f010000
            public const int adSize = 2130771968;
            
            // aapt resource value: 0x7f010001
            public const int adSizes = 2130771969;
            
            // aapt resource value: 0x7f010002
            public const int adUnitId = 2130771970;
            
            // aapt resource value: 0x7f010003
            public const int buttonSize = 2130771971;
            
            // aapt resource value: 0x7f010004
            public const int circleCrop = 2130771972;
            
            // aapt resource value: 0x7f010005
            public const int colorScheme = 2130771973;
            
            // aapt resource value: 0x7f010006
            public const int font = 2130771974;
            
            // aapt resource value: 0x7f010007
            public const int fontProviderAuthority = 2130771975;
            
            // aapt resource value: 0x7f010008
            public const int fontProviderCerts = 2130771976;
            
            // aapt resource value: 0x7f010009
            public const int fontProviderFetchStrategy = 2130771977;
            
            // aapt resource value: 0x7f01000a
            public const int fontProviderFetchTimeout = 2130771978;
            
            // aapt resource value: 0x7f01000b
            public const int fontProviderPackage = 2130771979;
            
            // aapt resource value: 0x7f01000c
            public const int fontProviderQuery = 2130771980;
            
            // aapt resource value: 0x7f01000d
            public const int fontStyle = 2130771981;
            
            // aapt resource value: 0x7f01000e
            public const int fontWeight = 2130771982;
            
            // aapt resource value: 0x7f01000f
            public const int imageAspectRatio = 2130771983;
            
            // aapt resource value: 0x7f010010
            public const int imageAspectRatioAdjust = 2130771984;
            
            // aapt resource value: 0x7f010011
            public const int scopeUris = 2130771985;
            
            static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Attribute() {
            }
        }
        
        public class Boolean
        {
            
            // aapt resource value: 0x7f020000
            public const int abc_action_bar_embed_tabs = 2130837504;
            
            static Boolean() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Boolean() {
            }
        }
        
        public class Color
        {
            
            // aapt resource value: 0x7f030000
            public const int common_google_signin_btn_text_dark = 2130903040;
            
            // aapt resource value: 0x7f030001
            public const int common_google_signin_btn_text_dark_default = 2130903041;
            
            // aapt resource value: 0x7f030002
            public const int common_google_signin_btn_text_dark_disabled = 2130903042;
            
            // aapt resource value: 0x7f030003
            public const int common_google_signin_btn_text_dark_focused = 2130903043;
            
            // aapt resource value: 0x7f030004
            public const int common_google_signin_btn_text_dark_pressed = 2130903044;
            
            // aapt resource value: 0x7f030005
            public const int common_google_signin_btn_text_light = 2130903045;
            
            // aapt resource value: 0x7f030006
            public const int common_google_signin_btn_text_light_default = 2130903046;
            
            // aapt resource value: 0x7f030007
            public const int common_google_signin_btn_text_light_disabled = 2130903047;
            
            // aapt resource value: 0x7f030008
            public const int common_google_signin_btn_text_light_focused = 2130903048;
            
            // aapt resource value: 0x7f030009
            public const int common_google_signin_btn_text_light_pressed = 2130903049;
            
            // aapt resource value: 0x7f03000a
            public const int common_google_signin_btn_tint = 2130903050;
            
            // aapt resource value: 0x7f03000b
            public const int notification_action_color_filter = 2130903051;
            
            // aapt resource value: 0x7f03000c
            public const int notification_icon_bg_color = 2130903052;
            
            // aapt resource value: 0x7f03000d
            public const int notification_material_background_media_default_color = 2130903053;
            
            // aapt resource value: 0x7f03000e
            public const int primary_text_default_material_dark = 2130903054;
            
            // aapt resource value: 0x7f03000f
            public const int ripple_material_light = 2130903055;
            
            // aapt resource value: 0x7f030010
            public const int secondary_text_default_material_dark = 2130903056;
            
            // aapt resource value: 0x7f030011
            public const int secondary_text_default_material_light = 2130903057;
            
            static Color() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Color() {
            }
        }
        
        public class Dimension
        {
            
            // aapt resource value: 0x7f040000
            public const int compat_button_inset_horizontal_material = 2130968576;
            
            // aapt resource value: 0x7f040001
            public const int compat_button_inset_vertical_material = 2130968577;
            
            // aapt resource value: 0x7f040002
            public const int compat_button_padding_horizontal_material = 2130968578;
            
            // aapt resource value: 0x7f040003
            public const int compat_button_padding_vertical_material = 2130968579;
            
            // aapt resource value: 0x7f040004
            public const int compat_control_corner_material = 2130968580;
            
            // aapt resource value: 0x7f040005
            public const int notification_action_icon_size = 2130968581;
            
            // aapt resource value: 0x7f040006
            public const int notification_action_text_size = 2130968582;
            
            // aapt resource value: 0x7f040007
            public const int notification_big_circle_margin = 2130968583;
            
            // aapt resource value: 0x7f040008
            public const int notification_content_margin_start = 2130968584;
            
            // aapt resource value: 0x7f040009
            public const int notification_large_icon_height = 2130968585;
            
            // aapt resource value: 0x7f04000a
            public const int notification_large_icon_width = 2130968586;
            
            // aapt resource value: 0x7f04000b
            public const int notification_main_column_padding_top = 2130968587;
            
            // aapt resource value: 0x7f04000c
            public const int notification_media_narrow_margin = 2130968588;
            
            // aapt resource value: 0x7f04000d
            public const int notification_right_icon_size = 2130968589;
            
            // aapt resource value: 0x7f04000e
            public const int notification_right_side_padding_top = 2130968590;
            
            // aapt resource value: 0x7f04000f
            public const int notification_small_icon_background_padding = 2130968591;
            
            // aapt resource value: 0x7f040010
            public const int notification_small_icon_size_as_large = 2130968592;
            
            // aapt resource value: 0x7f040011
            public const int notification_subtext_size = 2130968593;
            
            // aapt resource value: 0x7f040012
            public const int notification_top_pad = 2130968594;
            
            // aapt resource value: 0x7f040013
            public const int notification_top_pad_large_text = 2130968595;
            
            static Dimension() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Dimension() {
            }
        }
        
        public class Drawable
        {
            
            // aapt resource value: 0x7f050000
            public const int common_full_open_on_phone = 2131034112;
            
            // aapt resource value: 0x7f050001
            public const int common_google_signin_btn_icon_dark = 2131034113;
            
            // aapt resource value: 0x7f050002
            public const int common_google_signin_btn_icon_dark_focused = 2131034114;
            
            // aapt resource value: 0x7f050003
            public const int common_google_signin_btn_icon_dark_normal = 2131034115;
            
            // aapt resource value: 0x7f050004
            public const int common_google_signin_btn_icon_dark_normal_background = 2131034116;
            
            // aapt resource value: 0x7f050005
            public const int common_google_signin_btn_icon_disabled = 2131034117;
            
            // aapt resource value: 0x7f050006
            public const int common_google_signin_btn_icon_light = 2131034118;
            
            // aapt resource value: 0x7f050007
            public const int common_google_signin_btn_icon_light_focused = 2131034119;
            
            // aapt resource value: 0x7f050008
            public const int common_google_signin_btn_icon_light_normal = 2131034120;
            
            // aapt resource value: 0x7f050009
            public const int common_google_signin_btn_icon_light_normal_background = 2131034121;
            
            // aapt resource value: 0x7f05000a
            public const int common_google_signin_btn_text_dark = 2131034122;
            
            // aapt resource value: 0x7f05000b
            public const int common_google_signin_btn_text_dark_focused = 2131034123;
            
            // aapt resource value: 0x7f05000c
            public const int common_google_signin_btn_text_dark_normal = 2131034124;
            
            // aapt resource value: 0x7f05000d
            public const int common_google_signin_btn_text_dark_normal_background = 2131034125;
            
            // aapt resource value: 0x7f05000e
            public const int common_google_signin_btn_text_disabled = 2131034126;
            
            // aapt resource value: 0x7f05000f
            public const int common_google_signin_btn_text_light = 2131034127;
            
            // aapt resource value: 0x7f050010
            public const int common_google_signin_btn_text_light_focused = 2131034128;
            
            // aapt resource value: 0x7f050011
            public const int common_google_signin_btn_text_light_normal = 2131034129;
            
            // aapt resource value: 0x7f050012
            public const int common_google_signin_btn_text_light_normal_background = 2131034130;
            
            // aapt resource value: 0x7f050013
            public const int googleg_disabled_color_18 = 2131034131;
            
            // aapt resource value: 0x7f050014
            public const int googleg_standard_color_18 = 2131034132;
            
            // aapt resource value: 0x7f050015
            public const int Icon = 2131034133;
            
            // aapt resource value: 0x7f050016
            public const int notification_action_background = 2131034134;
            
            // aapt resource value: 0x7f050017
            public const int notification_bg = 2131034135;
            
            // aapt resource value: 0x7f050018
            public const int notification_bg_low = 2131034136;
            
            // aapt resource value: 0x7f050019
            public const int notification_bg_low_normal = 2131034137;
            
            // aapt resource value: 0x7f05001a
            public const int notification_bg_low_pressed = 2131034138;
            
            // aapt resource value: 0x7f05001b
            public const int notification_bg_normal = 2131034139;
            
            // aapt resource value: 0x7f05001c
            public const int notification_bg_normal_pressed = 2131034140;
            
            // aapt resource value: 0x7f05001d
            public const int notification_icon_background = 2131034141;
            
            // aapt resource value: 0x7f05001e
            public const int notification_template_icon_bg = 2131034142;
            
            // aapt resource value: 0x7f05001f
            public const int notification_template_icon_low_bg = 2131034143;
            
            // aapt resource value: 0x7f050020
            public const int notification_tile_bg = 2131034144;
            
            // aapt resource value: 0x7f050021
            public const int notify_panel_notification_icon_bg = 2131034145;
            
            // aapt resource value: 0x7f050022
            public const int Splash = 2131034146;
            
            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable() {
            }
        }
        
        public class Id
        {
            
            // aapt resource value: 0x7f060000
            public const int action0 = 2131099648;
            
            // aapt resource value: 0x7f060005
            public const int actions = 2131099653;
            
            // aapt resource value: 0x7f060001
            public const int action_container = 2131099649;
            
            // aapt resource value: 0x7f060002
            public const int action_divider = 2131099650;
            
            // aapt resource value: 0x7f060003
            public const int action_image = 2131099651;
            
            // aapt resource value: 0x7f060004
            public const int action_text = 2131099652;
            
            // aapt resource value: 0x7f060006
            public const int adjust_height = 2131099654;
            
            // aapt resource value: 0x7f060007
            public const int adjust_width = 2131099655;

            // aapt resource value: 0x7f060008
            public const int @async = 2131099656;
            
            // aapt resource value: 0x7f060009
            public const int auto = 2131099657;
            
            // aapt resource value: 0x7f06000a
            public const int blocking = 2131099658;
            
            // aapt resource value: 0x7f06000b
            public const int cancel_action = 2131099659;
            
            // aapt resource value: 0x7f06000c
            public const int chronometer = 2131099660;
            
            // aapt resource value: 0x7f06000d
            public const int dark = 2131099661;
            
            // aapt resource value: 0x7f06000e
            public const int end_padder = 2131099662;
            
            // aapt resource value: 0x7f06000f
            public const int forever = 2131099663;
            
            // aapt resource value: 0x7f060010
            public const int icon = 2131099664;
            
            // aapt resource value: 0x7f060011
            public const int icon_group = 2131099665;
            
            // aapt resource value: 0x7f060012
            public const int icon_only = 2131099666;
            
            // aapt resource value: 0x7f060013
            public const int info = 2131099667;
            
            // aapt resource value: 0x7f060014
            public const int italic = 2131099668;
            
            // aapt resource value: 0x7f060015
            public const int light = 2131099669;
            
            // aapt resource value: 0x7f060016
            public const int line1 = 2131099670;
            
            // aapt resource value: 0x7f060017
            public const int line3 = 2131099671;
            
            // aapt resource value: 0x7f060018
            public const int media_actions = 2131099672;
            
            // aapt resource value: 0x7f060019
            public const int none = 2131099673;
            
            // aapt resource value: 0x7f06001a
            public const int normal = 2131099674;
            
            // aapt resource value: 0x7f06001b
            public const int notification_background = 2131099675;
            
            // aapt resource value: 0x7f06001c
            public const int notification_main_column = 2131099676;
            
            // aapt resource value: 0x7f06001d
            public const int notification_main_column_container = 2131099677;
            
            // aapt resource value: 0x7f06001e
            public const int right_icon = 2131099678;
            
            // aapt resource value: 0x7f06001f
            public const int right_side = 2131099679;
            
            // aapt resource value: 0x7f060020
            public const int standard = 2131099680;
            
            // aapt resource value: 0x7f060021
            public const int status_bar_latest_event_content = 2131099681;
            
            // aapt resource value: 0x7f060022
            public const int tag_transition_group = 2131099682;
            
            // aapt resource value: 0x7f060023
            public const int text = 2131099683;
            
            // aapt resource value: 0x7f060024
            public const int text2 = 2131099684;
            
            // aapt resource value: 0x7f060025
            public const int time = 2131099685;
            
            // aapt resource value: 0x7f060026
            public const int title = 2131099686;
            
            // aapt resource value: 0x7f060027
            public const int wide = 2131099687;
            
            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Id() {
            }
        }
        
        public class Integer
        {
            
            // aapt resource value: 0x7f070000
            public const int cancel_button_image_alpha = 2131165184;
            
            // aapt resource value: 0x7f070001
            public const int google_play_services_version = 2131165185;
            
            // aapt resource value: 0x7f070002
            public const int status_bar_notification_info_maxnum = 2131165186;
            
            static Integer() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Integer() {
            }
        }
        
        public class Layout
        {
            
            // aapt resource value: 0x7f080000
            public const int notification_action = 2131230720;
            
            // aapt resource value: 0x7f080001
            public const int notification_action_tombstone = 2131230721;
            
            // aapt resource value: 0x7f080002
            public const int notification_media_action = 2131230722;
            
            // aapt resource value: 0x7f080003
            public const int notification_media_cancel_action = 2131230723;
            
            // aapt resource value: 0x7f080004
            public const int notification_template_big_media = 2131230724;
            
            // aapt resource value: 0x7f080005
            public const int notification_template_big_media_custom = 2131230725;
            
            // aapt resource value: 0x7f080006
            public const int notification_template_big_media_narrow = 2131230726;
            
            // aapt resource value: 0x7f080007
            public const int notification_template_big_media_narrow_custom = 2131230727;
            
            // aapt resource value: 0x7f080008
            public const int notification_template_custom_big = 2131230728;
            
            // aapt resource value: 0x7f080009
            public const int notification_template_icon_group = 2131230729;
            
            // aapt resource value: 0x7f08000a
            public const int notification_template_lines_media = 2131230730;
            
            // aapt resource value: 0x7f08000b
            public const int notification_template_media = 2131230731;
            
            // aapt resource value: 0x7f08000c
            public const int notification_template_media_custom = 2131230732;
            
            // aapt resource value: 0x7f08000d
            public const int notification_template_part_chronometer = 2131230733;
            
            // aapt resource value: 0x7f08000e
            public const int notification_template_part_time = 2131230734;
            
            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Layout() {
            }
        }
        
        public class String
        {

            // aapt resource value: 0x7f090000
            public const int achievement_arrogant = 2131296256;

            // aapt resource value: 0x7f090001
            public const int achievement_bored = 2131296257;

            // aapt resource value: 0x7f090002
            public const int achievement_humble = 2131296258;

            // aapt resource value: 0x7f090003
            public const int achievement_leet = 2131296259;

            // aapt resource value: 0x7f090004
            public const int achievement_prime = 2131296260;

            // aapt resource value: 0x7f090005
            public const int achievement_really_bored = 2131296261;

            // aapt resource value: 0x7f090006
            public const int app_id = 2131296262;

            // aapt resource value: 0x7f090007
            public const int app_name = 2131296263;
            
            // aapt resource value: 0x7f090008
            public const int common_google_play_services_enable_button = 2131296264;
            
            // aapt resource value: 0x7f090009
            public const int common_google_play_services_enable_text = 2131296265;
            
            // aapt resource value: 0x7f09000a
            public const int common_google_play_services_enable_title = 2131296266;
            
            // aapt resource value: 0x7f09000b
            public const int common_google_play_services_install_button = 2131296267;
            
            // aapt resource value: 0x7f09000c
            public const int common_google_play_services_install_text = 2131296268;
            
            // aapt resource value: 0x7f09000d
            public const int common_google_play_services_install_title = 2131296269;
            
            // aapt resource value: 0x7f09000e
            public const int common_google_play_services_notification_ticker = 2131296270;
            
            // aapt resource value: 0x7f09000f
            public const int common_google_play_services_unknown_issue = 2131296271;
            
            // aapt resource value: 0x7f090010
            public const int common_google_play_services_unsupported_text = 2131296272;
            
            // aapt resource value: 0x7f090011
            public const int common_google_play_services_update_button = 2131296273;
            
            // aapt resource value: 0x7f090012
            public const int common_google_play_services_update_text = 2131296274;
            
            // aapt resource value: 0x7f090013
            public const int common_google_play_services_update_title = 2131296275;
            
            // aapt resource value: 0x7f090014
            public const int common_google_play_services_updating_text = 2131296276;
            
            // aapt resource value: 0x7f090015
            public const int common_google_play_services_wear_update_text = 2131296277;
            
            // aapt resource value: 0x7f090016
            public const int common_open_on_phone = 2131296278;
            
            // aapt resource value: 0x7f090017
            public const int common_signin_button_text = 2131296279;
            
            // aapt resource value: 0x7f090018
            public const int common_signin_button_text_long = 2131296280;

            // aapt resource value: 0x7f090019
            public const int event_number_chosen = 2131296281;

            // aapt resource value: 0x7f09001a
            public const int event_start = 2131296282;

            // aapt resource value: 0x7f09001b
            public const int hello = 2131296283;
            
            // aapt resource value: 0x7f09001c
            public const int leaderboard_easy = 2131296284;
            
            // aapt resource value: 0x7f09001d
            public const int leaderboard_hard = 2131296285;

            // aapt resource value: 0x7f09001e
            public const int status_bar_notification_info_overflow = 2131296286;
            
            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private String() {
            }
        }
        
        public class Style
        {
            
            // aapt resource value: 0x7f0a0000
            public const int TextAppearance_Compat_Notification = 2131361792;
            
            // aapt resource value: 0x7f0a0001
            public const int TextAppearance_Compat_Notification_Info = 2131361793;
            
            // aapt resource value: 0x7f0a0002
            public const int TextAppearance_Compat_Notification_Info_Media = 2131361794;
            
            // aapt resource value: 0x7f0a0003
            public const int TextAppearance_Compat_Notification_Line2 = 2131361795;
            
            // aapt resource value: 0x7f0a0004
            public const int TextAppearance_Compat_Notification_Line2_Media = 2131361796;
            
            // aapt resource value: 0x7f0a0005
            public const int TextAppearance_Compat_Notification_Media = 2131361797;
            
            // aapt resource value: 0x7f0a0006
            public const int TextAppearance_Compat_Notification_Time = 2131361798;
            
            // aapt resource value: 0x7f0a0007
            public const int TextAppearance_Compat_Notification_Time_Media = 2131361799;
            
            // aapt resource value: 0x7f0a0008
            public const int TextAppearance_Compat_Notification_Title = 2131361800;
            
            // aapt resource value: 0x7f0a0009
            public const int TextAppearance_Compat_Notification_Title_Media = 2131361801;
            
            // aapt resource value: 0x7f0a000a
            public const int Theme_IAPTheme = 2131361802;

            // aapt resource value: 0x7f0a000b
            public const int Theme_Splash = 2131361803;

            // aapt resource value: 0x7f0a000c
            public const int Widget_Compat_NotificationActionContainer = 2131361804;
            
            // aapt resource value: 0x7f0a000d
            public const int Widget_Compat_NotificationActionText = 2131361805;
            
            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
        
        public class Styleable
        {
            
            // aapt resource value: { 2130771968,2130771969,2130771970 }
            public static int[] AdsAttrs = new int[] {
                    2130771968,
                    2130771969,
                    2130771970};
            
            // aapt resource value: 0
            public const int AdsAttrs_adSize = 0;
            
            // aapt resource value: 1
            public const int AdsAttrs_adSizes = 1;
            
            // aapt resource value: 2
            public const int AdsAttrs_adUnitId = 2;
            
            // aapt resource value: { 2130771975,2130771976,2130771977,2130771978,2130771979,2130771980 }
            public static int[] FontFamily = new int[] {
                    2130771975,
                    2130771976,
                    2130771977,
                    2130771978,
                    2130771979,
                    2130771980};
            
            // aapt resource value: { 16844082,16844083,16844095,2130771974,2130771981,2130771982 }
            public static int[] FontFamilyFont = new int[] {
                    16844082,
                    16844083,
                    16844095,
                    2130771974,
                    2130771981,
                    2130771982};
            
            // aapt resource value: 0
            public const int FontFamilyFont_android_font = 0;
            
            // aapt resource value: 2
            public const int FontFamilyFont_android_fontStyle = 2;
            
            // aapt resource value: 1
            public const int FontFamilyFont_android_fontWeight = 1;
            
            // aapt resource value: 3
            public const int FontFamilyFont_font = 3;
            
            // aapt resource value: 4
            public const int FontFamilyFont_fontStyle = 4;
            
            // aapt resource value: 5
            public const int FontFamilyFont_fontWeight = 5;
            
            // aapt resource value: 0
            public const int FontFamily_fontProviderAuthority = 0;
            
            // aapt resource value: 1
            public const int FontFamily_fontProviderCerts = 1;
            
            // aapt resource value: 2
            public const int FontFamily_fontProviderFetchStrategy = 2;
            
            // aapt resource value: 3
            public const int FontFamily_fontProviderFetchTimeout = 3;
            
            // aapt resource value: 4
            public const int FontFamily_fontProviderPackage = 4;
            
            // aapt resource value: 5
            public const int FontFamily_fontProviderQuery = 5;
            
            // aapt resource value: { 2130771972,2130771983,2130771984 }
            public static int[] LoadingImageView = new int[] {
                    2130771972,
                    2130771983,
                    2130771984};
            
            // aapt resource value: 0
            public const int LoadingImageView_circleCrop = 0;
            
            // aapt resource value: 1
            public const int LoadingImageView_imageAspectRatio = 1;
            
            // aapt resource value: 2
            public const int LoadingImageView_imageAspectRatioAdjust = 2;
            
            // aapt resource value: { 2130771971,2130771973,2130771985 }
            public static int[] SignInButton = new int[] {
                    2130771971,
                    2130771973,
                    2130771985};
            
            // aapt resource value: 0
            public const int SignInButton_buttonSize = 0;
            
            // aapt resource value: 1
            public const int SignInButton_colorScheme = 1;
            
            // aapt resource value: 2
            public const int SignInButton_scopeUris = 2;
            
            static Styleable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Styleable() {
            }
        }
    }
}
