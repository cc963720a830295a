#pragma warning disable 1591

namespace SpaceMissileRun.Droid {
    
    
    public partial class Resource {
        
        public partial class Styleable {
            
            public static int[] ActionBar = new int[] {
                    2130903092,
                    2130903093,
                    2130903094,
                    2130903134,
                    2130903135,
                    2130903136,
                    2130903137,
                    2130903138,
                    2130903139,
                    2130903142,
                    2130903147,
                    2130903148,
                    2130903168,
                    2130903184,
                    2130903185,
                    2130903186,
                    2130903187,
                    2130903188,
                    2130903195,
                    2130903198,
                    2130903224,
                    2130903232,
                    2130903243,
                    2130903246,
                    2130903247,
                    2130903275,
                    2130903278,
                    2130903307,
                    2130903316};
            
            public static int[] ActionBarLayout = new int[] {
                    16842931};
            
            public static int[] ActionMenuItemView = new int[] {
                    16843071};
            
            public static int[] ActionMenuView = new int[] {
                    -1};
            
            public static int[] ActionMode = new int[] {
                    2130903092,
                    2130903093,
                    2130903117,
                    2130903184,
                    2130903278,
                    2130903316};
            
            public static int[] ActivityChooserView = new int[] {
                    2130903169,
                    2130903196};
            
            public static int[] AdsAttrs = new int[] {
                    2130903074,
                    2130903075,
                    2130903076};
            
            public static int[] AlertDialog = new int[] {
                    16842994,
                    2130903106,
                    2130903107,
                    2130903213,
                    2130903214,
                    2130903229,
                    2130903264,
                    2130903265};
            
            public static int[] AnimatedStateListDrawableCompat = new int[] {
                    16843036,
                    16843156,
                    16843157,
                    16843158,
                    16843532,
                    16843533};
            
            public static int[] AnimatedStateListDrawableItem = new int[] {
                    16842960,
                    16843161};
            
            public static int[] AnimatedStateListDrawableTransition = new int[] {
                    16843161,
                    16843849,
                    16843850,
                    16843851};
            
            public static int[] AppCompatImageView = new int[] {
                    16843033,
                    2130903270,
                    2130903305,
                    2130903306};
            
            public static int[] AppCompatSeekBar = new int[] {
                    16843074,
                    2130903302,
                    2130903303,
                    2130903304};
            
            public static int[] AppCompatTextHelper = new int[] {
                    16842804,
                    16843117,
                    16843118,
                    16843119,
                    16843120,
                    16843666,
                    16843667};
            
            public static int[] AppCompatTextView = new int[] {
                    16842804,
                    2130903087,
                    2130903088,
                    2130903089,
                    2130903090,
                    2130903091,
                    2130903152,
                    2130903153,
                    2130903154,
                    2130903155,
                    2130903157,
                    2130903158,
                    2130903159,
                    2130903160,
                    2130903170,
                    2130903172,
                    2130903180,
                    2130903200,
                    2130903208,
                    2130903285,
                    2130903296};
            
            public static int[] AppCompatTheme = new int[] {
                    16842839,
                    16842926,
                    2130903040,
                    2130903041,
                    2130903042,
                    2130903043,
                    2130903044,
                    2130903045,
                    2130903046,
                    2130903047,
                    2130903048,
                    2130903049,
                    2130903050,
                    2130903051,
                    2130903052,
                    2130903054,
                    2130903055,
                    2130903056,
                    2130903057,
                    2130903058,
                    2130903059,
                    2130903060,
                    2130903061,
                    2130903062,
                    2130903063,
                    2130903064,
                    2130903065,
                    2130903066,
                    2130903067,
                    2130903068,
                    2130903069,
                    2130903070,
                    2130903073,
                    2130903077,
                    2130903078,
                    2130903079,
                    2130903080,
                    2130903086,
                    2130903098,
                    2130903099,
                    2130903100,
                    2130903101,
                    2130903102,
                    2130903103,
                    2130903109,
                    2130903110,
                    2130903113,
                    2130903114,
                    2130903121,
                    2130903122,
                    2130903123,
                    2130903124,
                    2130903125,
                    2130903126,
                    2130903127,
                    2130903128,
                    2130903129,
                    2130903131,
                    2130903140,
                    2130903144,
                    2130903145,
                    2130903146,
                    2130903149,
                    2130903151,
                    2130903163,
                    2130903164,
                    2130903165,
                    2130903166,
                    2130903167,
                    2130903186,
                    2130903194,
                    2130903209,
                    2130903210,
                    2130903211,
                    2130903212,
                    2130903215,
                    2130903216,
                    2130903217,
                    2130903218,
                    2130903219,
                    2130903220,
                    2130903221,
                    2130903222,
                    2130903223,
                    2130903239,
                    2130903240,
                    2130903241,
                    2130903242,
                    2130903244,
                    2130903250,
                    2130903251,
                    2130903252,
                    2130903253,
                    2130903257,
                    2130903258,
                    2130903259,
                    2130903260,
                    2130903267,
                    2130903268,
                    2130903283,
                    2130903286,
                    2130903287,
                    2130903288,
                    2130903289,
                    2130903290,
                    2130903291,
                    2130903292,
                    2130903293,
                    2130903294,
                    2130903295,
                    2130903317,
                    2130903318,
                    2130903319,
                    2130903320,
                    2130903326,
                    2130903328,
                    2130903329,
                    2130903330,
                    2130903331,
                    2130903332,
                    2130903333,
                    2130903334,
                    2130903335,
                    2130903336,
                    2130903337};
            
            public static int[] ButtonBarLayout = new int[] {
                    2130903081};
            
            public static int[] ColorStateListItem = new int[] {
                    16843173,
                    16843551,
                    2130903082};
            
            public static int[] CompoundButton = new int[] {
                    16843015,
                    2130903104,
                    2130903111,
                    2130903112};
            
            public static int[] CoordinatorLayout = new int[] {
                    2130903199,
                    2130903272};
            
            public static int[] CoordinatorLayout_Layout = new int[] {
                    16842931,
                    2130903202,
                    2130903203,
                    2130903204,
                    2130903205,
                    2130903206,
                    2130903207};
            
            public static int[] DrawerArrowToggle = new int[] {
                    2130903084,
                    2130903085,
                    2130903097,
                    2130903120,
                    2130903156,
                    2130903182,
                    2130903266,
                    2130903298};
            
            public static int[] DrawerLayout = new int[] {
                    2130903168};
            
            public static int[] FontFamily = new int[] {
                    2130903173,
                    2130903174,
                    2130903175,
                    2130903176,
                    2130903177,
                    2130903178};
            
            public static int[] FontFamilyFont = new int[] {
                    16844082,
                    16844083,
                    16844095,
                    16844143,
                    16844144,
                    2130903171,
                    2130903179,
                    2130903180,
                    2130903181,
                    2130903325};
            
            public static int[] Fragment = new int[] {
                    16842755,
                    16842960,
                    16842961};
            
            public static int[] FragmentContainerView = new int[] {
                    16842755,
                    16842961};
            
            public static int[] GradientColor = new int[] {
                    16843165,
                    16843166,
                    16843169,
                    16843170,
                    16843171,
                    16843172,
                    16843265,
                    16843275,
                    16844048,
                    16844049,
                    16844050,
                    16844051};
            
            public static int[] GradientColorItem = new int[] {
                    16843173,
                    16844052};
            
            public static int[] LinearLayoutCompat = new int[] {
                    16842927,
                    16842948,
                    16843046,
                    16843047,
                    16843048,
                    2130903148,
                    2130903150,
                    2130903227,
                    2130903262};
            
            public static int[] LinearLayoutCompat_Layout = new int[] {
                    16842931,
                    16842996,
                    16842997,
                    16843137};
            
            public static int[] ListPopupWindow = new int[] {
                    16843436,
                    16843437};
            
            public static int[] LoadingImageView = new int[] {
                    2130903115,
                    2130903192,
                    2130903193};
            
            public static int[] MenuGroup = new int[] {
                    16842766,
                    16842960,
                    16843156,
                    16843230,
                    16843231,
                    16843232};
            
            public static int[] MenuItem = new int[] {
                    16842754,
                    16842766,
                    16842960,
                    16843014,
                    16843156,
                    16843230,
                    16843231,
                    16843233,
                    16843234,
                    16843235,
                    16843236,
                    16843237,
                    16843375,
                    2130903053,
                    2130903071,
                    2130903072,
                    2130903083,
                    2130903133,
                    2130903189,
                    2130903190,
                    2130903233,
                    2130903261,
                    2130903321};
            
            public static int[] MenuView = new int[] {
                    16842926,
                    16843052,
                    16843053,
                    16843054,
                    16843055,
                    16843056,
                    16843057,
                    2130903245,
                    2130903273};
            
            public static int[] PopupWindow = new int[] {
                    16843126,
                    16843465,
                    2130903234};
            
            public static int[] PopupWindowBackgroundState = new int[] {
                    2130903271};
            
            public static int[] RecycleListView = new int[] {
                    2130903235,
                    2130903238};
            
            public static int[] SearchView = new int[] {
                    16842970,
                    16843039,
                    16843296,
                    16843364,
                    2130903116,
                    2130903132,
                    2130903143,
                    2130903183,
                    2130903191,
                    2130903201,
                    2130903248,
                    2130903249,
                    2130903255,
                    2130903256,
                    2130903274,
                    2130903279,
                    2130903327};
            
            public static int[] SignInButton = new int[] {
                    2130903108,
                    2130903130,
                    2130903254};
            
            public static int[] Spinner = new int[] {
                    16842930,
                    16843126,
                    16843131,
                    16843362,
                    2130903243};
            
            public static int[] StateListDrawable = new int[] {
                    16843036,
                    16843156,
                    16843157,
                    16843158,
                    16843532,
                    16843533};
            
            public static int[] StateListDrawableItem = new int[] {
                    16843161};
            
            public static int[] SwipeRefreshLayout = new int[] {
                    2130903280};
            
            public static int[] SwitchCompat = new int[] {
                    16843044,
                    16843045,
                    16843074,
                    2130903263,
                    2130903269,
                    2130903281,
                    2130903282,
                    2130903284,
                    2130903299,
                    2130903300,
                    2130903301,
                    2130903322,
                    2130903323,
                    2130903324};
            
            public static int[] TextAppearance = new int[] {
                    16842901,
                    16842902,
                    16842903,
                    16842904,
                    16842906,
                    16842907,
                    16843105,
                    16843106,
                    16843107,
                    16843108,
                    16843692,
                    16844165,
                    2130903172,
                    2130903180,
                    2130903285,
                    2130903296};
            
            public static int[] Toolbar = new int[] {
                    16842927,
                    16843072,
                    2130903105,
                    2130903118,
                    2130903119,
                    2130903134,
                    2130903135,
                    2130903136,
                    2130903137,
                    2130903138,
                    2130903139,
                    2130903224,
                    2130903225,
                    2130903226,
                    2130903228,
                    2130903230,
                    2130903231,
                    2130903243,
                    2130903275,
                    2130903276,
                    2130903277,
                    2130903307,
                    2130903308,
                    2130903309,
                    2130903310,
                    2130903311,
                    2130903312,
                    2130903313,
                    2130903314,
                    2130903315};
            
            public static int[] View = new int[] {
                    16842752,
                    16842970,
                    2130903236,
                    2130903237,
                    2130903297};
            
            public static int[] ViewBackgroundHelper = new int[] {
                    16842964,
                    2130903095,
                    2130903096};
            
            public static int[] ViewStubCompat = new int[] {
                    16842960,
                    16842994,
                    16842995};
            
            static Styleable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Styleable() {
            }
        }
        
        public class Xml {
            
            // aapt resource value: 0x7f100000
            public const int image_share_filepaths = 2131755008;
            
            // aapt resource value: 0x7f100001
            public const int xamarin_essentials_fileprovider_file_paths = 2131755009;
            
            static Xml() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Xml() {
            }
        }
    }
}
#pragma warning restore 1591
