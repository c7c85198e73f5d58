#pragma warning disable 1591

namespace Project.App.Mobile.Droid {
    
    
    /// <summary>
    ///  Ressource-Klasse, die automatisch von den Android-Ressourcendesignertools erstellt wurde.
    ///   Bei jedem Kompilieren wird der Inhalt dieser Klasse aktualisiert. Änderungen, die Sie also
    ///   hier vornehmen, gehen möglicherweise verloren.
    /// </summary>
    public partial class Resource {
        public partial class Styleable {
            static Styleable()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Styleable()
            {
            }

            
            public static int[] ActionBar = new int[] {
                    2130968625,
                    2130968626,
                    2130968627,
                    2130968736,
                    2130968737,
                    2130968738,
                    2130968739,
                    2130968740,
                    2130968741,
                    2130968755,
                    2130968760,
                    2130968761,
                    2130968772,
                    2130968815,
                    2130968820,
                    2130968825,
                    2130968826,
                    2130968828,
                    2130968840,
                    2130968850,
                    2130968885,
                    2130968910,
                    2130968927,
                    2130968931,
                    2130968932,
                    2130968979,
                    2130968982,
                    2130969051,
                    2130969061};

            
            public static int[] ActionBarLayout = new int[] {
                    16842931};

            
            public static int[] ActionMenuItemView = new int[] {
                    16843071};

            
            public static int[] ActionMenuView = new int[] {
                    -1};

            
            public static int[] ActionMode = new int[] {
                    2130968625,
                    2130968626,
                    2130968704,
                    2130968815,
                    2130968982,
                    2130969061};

            
            public static int[] ActivityChooserView = new int[] {
                    2130968777,
                    2130968841};

            
            public static int[] AlertDialog = new int[] {
                    16842994,
                    2130968658,
                    2130968659,
                    2130968876,
                    2130968877,
                    2130968907,
                    2130968955,
                    2130968956};

            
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

            
            public static int[] AppBarLayout = new int[] {
                    16842964,
                    16843919,
                    16844096,
                    2130968772,
                    2130968778,
                    2130968871};

            
            public static int[] AppBarLayoutStates = new int[] {
                    2130968969,
                    2130968970,
                    2130968971,
                    2130968972};

            
            public static int[] AppBarLayout_Layout = new int[] {
                    2130968869,
                    2130968870};

            
            public static int[] AppCompatImageView = new int[] {
                    16843033,
                    2130968966,
                    2130969049,
                    2130969050};

            
            public static int[] AppCompatSeekBar = new int[] {
                    16843074,
                    2130969046,
                    2130969047,
                    2130969048};

            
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
                    2130968620,
                    2130968621,
                    2130968622,
                    2130968623,
                    2130968624,
                    2130968798,
                    2130968801,
                    2130968858,
                    2130968872,
                    2130969014};

            
            public static int[] AppCompatTheme = new int[] {
                    16842839,
                    16842926,
                    2130968576,
                    2130968577,
                    2130968578,
                    2130968579,
                    2130968580,
                    2130968581,
                    2130968582,
                    2130968583,
                    2130968584,
                    2130968585,
                    2130968586,
                    2130968587,
                    2130968588,
                    2130968590,
                    2130968591,
                    2130968592,
                    2130968593,
                    2130968594,
                    2130968595,
                    2130968596,
                    2130968597,
                    2130968598,
                    2130968599,
                    2130968600,
                    2130968601,
                    2130968602,
                    2130968603,
                    2130968604,
                    2130968605,
                    2130968606,
                    2130968609,
                    2130968610,
                    2130968611,
                    2130968612,
                    2130968613,
                    2130968619,
                    2130968638,
                    2130968652,
                    2130968653,
                    2130968654,
                    2130968655,
                    2130968656,
                    2130968661,
                    2130968662,
                    2130968672,
                    2130968677,
                    2130968710,
                    2130968711,
                    2130968712,
                    2130968713,
                    2130968714,
                    2130968715,
                    2130968716,
                    2130968717,
                    2130968718,
                    2130968721,
                    2130968748,
                    2130968757,
                    2130968758,
                    2130968759,
                    2130968762,
                    2130968764,
                    2130968767,
                    2130968768,
                    2130968769,
                    2130968770,
                    2130968771,
                    2130968825,
                    2130968839,
                    2130968874,
                    2130968875,
                    2130968878,
                    2130968879,
                    2130968880,
                    2130968881,
                    2130968882,
                    2130968883,
                    2130968884,
                    2130968918,
                    2130968919,
                    2130968920,
                    2130968926,
                    2130968928,
                    2130968935,
                    2130968936,
                    2130968937,
                    2130968938,
                    2130968947,
                    2130968948,
                    2130968949,
                    2130968950,
                    2130968963,
                    2130968964,
                    2130968986,
                    2130969025,
                    2130969026,
                    2130969027,
                    2130969028,
                    2130969030,
                    2130969031,
                    2130969032,
                    2130969033,
                    2130969036,
                    2130969037,
                    2130969063,
                    2130969064,
                    2130969065,
                    2130969066,
                    2130969073,
                    2130969075,
                    2130969076,
                    2130969077,
                    2130969078,
                    2130969079,
                    2130969080,
                    2130969081,
                    2130969082,
                    2130969083,
                    2130969084};

            
            public static int[] BottomAppBar = new int[] {
                    2130968628,
                    2130968787,
                    2130968788,
                    2130968789,
                    2130968790,
                    2130968821};

            
            public static int[] BottomNavigationView = new int[] {
                    2130968772,
                    2130968844,
                    2130968846,
                    2130968848,
                    2130968849,
                    2130968853,
                    2130968854,
                    2130968855,
                    2130968857,
                    2130968906};

            
            public static int[] BottomSheetBehavior_Layout = new int[] {
                    2130968632,
                    2130968633,
                    2130968635,
                    2130968636};

            
            public static int[] ButtonBarLayout = new int[] {
                    2130968614};

            
            public static int[] CardView = new int[] {
                    16843071,
                    16843072,
                    2130968665,
                    2130968666,
                    2130968667,
                    2130968668,
                    2130968669,
                    2130968670,
                    2130968742,
                    2130968743,
                    2130968744,
                    2130968745,
                    2130968746};

            
            public static int[] Chip = new int[] {
                    16842804,
                    16842923,
                    16843039,
                    16843087,
                    16843237,
                    2130968674,
                    2130968675,
                    2130968676,
                    2130968678,
                    2130968679,
                    2130968680,
                    2130968682,
                    2130968683,
                    2130968684,
                    2130968685,
                    2130968686,
                    2130968687,
                    2130968692,
                    2130968693,
                    2130968694,
                    2130968697,
                    2130968698,
                    2130968699,
                    2130968700,
                    2130968701,
                    2130968702,
                    2130968703,
                    2130968819,
                    2130968829,
                    2130968833,
                    2130968940,
                    2130968953,
                    2130969038,
                    2130969040};

            
            public static int[] ChipGroup = new int[] {
                    2130968673,
                    2130968688,
                    2130968689,
                    2130968690,
                    2130968957,
                    2130968958};

            
            public static int[] CollapsingToolbarLayout = new int[] {
                    2130968707,
                    2130968708,
                    2130968747,
                    2130968779,
                    2130968780,
                    2130968781,
                    2130968782,
                    2130968783,
                    2130968784,
                    2130968785,
                    2130968942,
                    2130968944,
                    2130968974,
                    2130969051,
                    2130969052,
                    2130969062};

            
            public static int[] CollapsingToolbarLayout_Layout = new int[] {
                    2130968864,
                    2130968865};

            
            public static int[] ColorStateListItem = new int[] {
                    16843173,
                    16843551,
                    2130968615};

            
            public static int[] CompoundButton = new int[] {
                    16843015,
                    2130968663,
                    2130968664};

            
            public static int[] com_facebook_like_view = new int[] {
                    2130968722,
                    2130968724,
                    2130968725,
                    2130968729,
                    2130968730,
                    2130968732};

            
            public static int[] com_facebook_login_view = new int[] {
                    2130968723,
                    2130968727,
                    2130968728,
                    2130968733};

            
            public static int[] com_facebook_profile_picture_view = new int[] {
                    2130968726,
                    2130968731};

            
            public static int[] CoordinatorLayout = new int[] {
                    2130968856,
                    2130968973};

            
            public static int[] CoordinatorLayout_Layout = new int[] {
                    16842931,
                    2130968861,
                    2130968862,
                    2130968863,
                    2130968866,
                    2130968867,
                    2130968868};

            
            public static int[] DesignTheme = new int[] {
                    2130968641,
                    2130968642};

            
            public static int[] DrawerArrowToggle = new int[] {
                    2130968617,
                    2130968618,
                    2130968630,
                    2130968709,
                    2130968765,
                    2130968812,
                    2130968962,
                    2130969042};

            
            public static int[] FloatingActionButton = new int[] {
                    2130968628,
                    2130968629,
                    2130968637,
                    2130968772,
                    2130968791,
                    2130968792,
                    2130968819,
                    2130968827,
                    2130968891,
                    2130968930,
                    2130968940,
                    2130968953,
                    2130969072};

            
            public static int[] FloatingActionButton_Behavior_Layout = new int[] {
                    2130968631};

            
            public static int[] FlowLayout = new int[] {
                    2130968851,
                    2130968873};

            
            public static int[] FontFamily = new int[] {
                    2130968802,
                    2130968803,
                    2130968804,
                    2130968805,
                    2130968806,
                    2130968807};

            
            public static int[] FontFamilyFont = new int[] {
                    16844082,
                    16844083,
                    16844095,
                    16844143,
                    16844144,
                    2130968800,
                    2130968808,
                    2130968809,
                    2130968810,
                    2130969071};

            
            public static int[] ForegroundLinearLayout = new int[] {
                    16843017,
                    16843264,
                    2130968811};

            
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
                    2130968761,
                    2130968763,
                    2130968892,
                    2130968952};

            
            public static int[] LinearLayoutCompat_Layout = new int[] {
                    16842931,
                    16842996,
                    16842997,
                    16843137};

            
            public static int[] ListPopupWindow = new int[] {
                    16843436,
                    16843437};

            
            public static int[] LoadingImageView = new int[] {
                    2130968696,
                    2130968837,
                    2130968838};

            
            public static int[] MaterialButton = new int[] {
                    16843191,
                    16843192,
                    16843193,
                    16843194,
                    2130968628,
                    2130968629,
                    2130968750,
                    2130968828,
                    2130968830,
                    2130968831,
                    2130968832,
                    2130968834,
                    2130968835,
                    2130968940,
                    2130968975,
                    2130968976};

            
            public static int[] MaterialCardView = new int[] {
                    2130968975,
                    2130968976};

            
            public static int[] MaterialComponentsTheme = new int[] {
                    2130968641,
                    2130968642,
                    2130968681,
                    2130968691,
                    2130968695,
                    2130968710,
                    2130968711,
                    2130968717,
                    2130968718,
                    2130968720,
                    2130968771,
                    2130968799,
                    2130968887,
                    2130968888,
                    2130968911,
                    2130968943,
                    2130968959,
                    2130969010,
                    2130969015,
                    2130969016,
                    2130969017,
                    2130969018,
                    2130969019,
                    2130969020,
                    2130969021,
                    2130969022,
                    2130969023,
                    2130969024,
                    2130969029,
                    2130969034,
                    2130969035,
                    2130969039};

            
            public static int[] MediaRouteButton = new int[] {
                    16843071,
                    16843072,
                    2130968786,
                    2130968895};

            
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
                    2130968589,
                    2130968607,
                    2130968608,
                    2130968616,
                    2130968735,
                    2130968834,
                    2130968835,
                    2130968912,
                    2130968951,
                    2130969067};

            
            public static int[] MenuView = new int[] {
                    16842926,
                    16843052,
                    16843053,
                    16843054,
                    16843055,
                    16843056,
                    16843057,
                    2130968929,
                    2130968977};

            
            public static int[] NavigationView = new int[] {
                    16842964,
                    16842973,
                    16843039,
                    2130968772,
                    2130968814,
                    2130968844,
                    2130968845,
                    2130968847,
                    2130968849,
                    2130968852,
                    2130968855,
                    2130968906};

            
            public static int[] PopupWindow = new int[] {
                    16843126,
                    16843465,
                    2130968913};

            
            public static int[] PopupWindowBackgroundState = new int[] {
                    2130968968};

            
            public static int[] RecycleListView = new int[] {
                    2130968914,
                    2130968917};

            
            public static int[] RecyclerView = new int[] {
                    16842948,
                    16842993,
                    2130968793,
                    2130968794,
                    2130968795,
                    2130968796,
                    2130968797,
                    2130968860,
                    2130968939,
                    2130968961,
                    2130968967};

            
            public static int[] ScrimInsetsFrameLayout = new int[] {
                    2130968842};

            
            public static int[] ScrollingViewBehavior_Layout = new int[] {
                    2130968634};

            
            public static int[] SearchView = new int[] {
                    16842970,
                    16843039,
                    16843296,
                    16843364,
                    2130968697,
                    2130968734,
                    2130968756,
                    2130968813,
                    2130968836,
                    2130968859,
                    2130968933,
                    2130968934,
                    2130968945,
                    2130968946,
                    2130968978,
                    2130968983,
                    2130969074};

            
            public static int[] SignInButton = new int[] {
                    2130968660,
                    2130968719,
                    2130968941};

            
            public static int[] Snackbar = new int[] {
                    2130968959,
                    2130968960};

            
            public static int[] SnackbarLayout = new int[] {
                    16843039,
                    2130968772,
                    2130968889};

            
            public static int[] Spinner = new int[] {
                    16842930,
                    16843126,
                    16843131,
                    16843362,
                    2130968927};

            
            public static int[] StateListDrawable = new int[] {
                    16843036,
                    16843156,
                    16843157,
                    16843158,
                    16843532,
                    16843533};

            
            public static int[] StateListDrawableItem = new int[] {
                    16843161};

            
            public static int[] SwitchCompat = new int[] {
                    16843044,
                    16843045,
                    16843074,
                    2130968954,
                    2130968965,
                    2130968984,
                    2130968985,
                    2130968987,
                    2130969043,
                    2130969044,
                    2130969045,
                    2130969068,
                    2130969069,
                    2130969070};

            
            public static int[] TabItem = new int[] {
                    16842754,
                    16842994,
                    16843087};

            
            public static int[] TabLayout = new int[] {
                    2130968988,
                    2130968989,
                    2130968990,
                    2130968991,
                    2130968992,
                    2130968993,
                    2130968994,
                    2130968995,
                    2130968996,
                    2130968997,
                    2130968998,
                    2130968999,
                    2130969000,
                    2130969001,
                    2130969002,
                    2130969003,
                    2130969004,
                    2130969005,
                    2130969006,
                    2130969007,
                    2130969008,
                    2130969009,
                    2130969011,
                    2130969012,
                    2130969013};

            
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
                    2130968801,
                    2130969014};

            
            public static int[] TextInputLayout = new int[] {
                    16842906,
                    16843088,
                    2130968643,
                    2130968644,
                    2130968645,
                    2130968646,
                    2130968647,
                    2130968648,
                    2130968649,
                    2130968650,
                    2130968651,
                    2130968751,
                    2130968752,
                    2130968753,
                    2130968754,
                    2130968775,
                    2130968776,
                    2130968816,
                    2130968817,
                    2130968818,
                    2130968822,
                    2130968823,
                    2130968824,
                    2130968921,
                    2130968922,
                    2130968923,
                    2130968924,
                    2130968925};

            
            public static int[] ThemeEnforcement = new int[] {
                    16842804,
                    2130968773,
                    2130968774};

            
            public static int[] Toolbar = new int[] {
                    16842927,
                    16843072,
                    2130968657,
                    2130968705,
                    2130968706,
                    2130968736,
                    2130968737,
                    2130968738,
                    2130968739,
                    2130968740,
                    2130968741,
                    2130968885,
                    2130968886,
                    2130968890,
                    2130968908,
                    2130968909,
                    2130968927,
                    2130968979,
                    2130968980,
                    2130968981,
                    2130969051,
                    2130969053,
                    2130969054,
                    2130969055,
                    2130969056,
                    2130969057,
                    2130969058,
                    2130969059,
                    2130969060};

            
            public static int[] View = new int[] {
                    16842752,
                    16842970,
                    2130968915,
                    2130968916,
                    2130969041};

            
            public static int[] ViewBackgroundHelper = new int[] {
                    16842964,
                    2130968628,
                    2130968629};

            
            public static int[] ViewStubCompat = new int[] {
                    16842960,
                    16842994,
                    16842995};
        }
        
        public partial class String {
            
            // aapt resource value: 0x7f0e0027
            public const int notification_channel_id = 2131623975;
            
            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private String() {
            }
        }
        
        public class Xml {
            
            // aapt resource value: 0x7f110000
            public const int file_paths = 2131820544;
            
            // aapt resource value: 0x7f110001
            public const int xamarin_essentials_fileprovider_file_paths = 2131820545;
            
            static Xml() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Xml() {
            }
        }
    }
}
#pragma warning restore 1591
