/*
 * Bootstraps the game on first call: Begin builds one GameObject holding the Initializer,
 * GameManager and SceneManager, adds the sub-managers to GameManager in a fixed sequence, and
 * configures several of them through the static Init helpers. Table setup runs from RegistTable,
 * which fills mRegistTables, to InitTable, which turns each entry into a path, parser and key
 * registration on the table manager, choosing text or binary loading from InitDefine.IsDev.
 * StartNetwork then brings up the Http layer, and Begin finishes with frame-rate, sleep and
 * resolution settings. The static fields are shared process-wide, and m_initialized makes any
 * later Begin return false. On quit the component sends a logout when an account id is set, and on
 * destroy it finalizes Http and destroys the GameManager.
 */
using UnityEngine;
using Game;
using Game.Table;
using Game.GUI;
using Game.Network;
using Game.User;
using System;
using System.Collections.Generic;
using Share.Packet;

namespace Game {
    public class Initializer : MonoBehaviour {
        /// <summary>
        /// Bundles what the table manager needs for one table: the function that builds a row from
        /// a reader, the key generator instance and the row type. InitTable passes all three, with
        /// the path key, to SetPath_T.
        /// </summary>
        public class TableItem{
            /// <summary>
            /// Called with an int and an ITableReader and returns one ITableItem. Every
            /// registration binds this to a static Parse method of the matching row type.
            /// </summary>
            public Func<int,ITableReader,ITableItem> mParse;
            /// <summary>
            /// Each registration gets its own new OneKey or TwoKey instance. RegistTable uses
            /// TwoKey for attendant, RankUp, Unit_Level_Table, evolution, UnitSkill,
            /// StrengthenRate, formation, gacha_group, unitleaderskill and draderex_drop, and
            /// OneKey for every other table.
            /// </summary>
            public IKeyGenerator mGenerator;
            public Type          mTableItemType;

            public TableItem(Func<int,ITableReader,ITableItem> Parse
                ,IKeyGenerator generator
                ,Type TableItemType){

                mParse = Parse;
                mGenerator = generator;
                mTableItemType = TableItemType;
            }
        }
        /// <summary>
        /// The single persistent object created in Begin. It stays null until then, and OnDestroy
        /// checks it before looking up GameManager on it.
        /// </summary>
        private static GameObject m_object = null;
        /// <summary>
        /// Only Begin sets this, and only after every manager has been added and the network has
        /// started. No code in this class sets it back to false.
        /// </summary>
        private static bool m_initialized = false;
        /// <summary>
        /// Starts true, and Begin forces it back to true. The public setter lets other code change
        /// it afterwards.
        /// </summary>
        private static bool m_isOrderedScene = true;
        /// <summary>
        /// Assigned only after InitTable has finished, so it points at a fully registered table
        /// manager.
        /// </summary>
        private static Table.Manager m_TableManager = null;

        /// <summary>
        /// Holds the screen size from the start of Begin, before the 1280x720 cap may be applied.
        /// For example, on a 2560x1440 device this stays 2560 even though the resolution is then
        /// lowered.
        /// </summary>
        public static int mOriginScreenW = 0;
        public static int mOriginScreenH = 0;

        #region Build Setting Define

        /// <summary>
        /// Returns the constant 2 on every call.
        /// </summary>
        public static int GetBuildType() {
            return 2;
        }

        #endregion

        /// <summary>
        /// Keyed by resource path without extension. Dictionary.Add throws on a duplicate key, so
        /// RegistTable clears this first, and each call rebuilds the same entries.
        /// </summary>
        public static Dictionary<string,TableItem> mRegistTables = new Dictionary<string,TableItem>(); 

        public static bool IsInitialized {
            get {
                return m_initialized;
            }
        }

        public static bool IsOrderedScene {
            get {
                return m_isOrderedScene;
            }
            set {
                m_isOrderedScene = value;
            }
        }

        /// <summary>
        /// Returns false without doing anything when setup has already run, and true after a full
        /// setup. Each Init helper runs right after its manager is added, so every manager is
        /// configured before the next one is created.
        /// </summary>
        public static bool Begin() {
            // The flag is set only near the end, so an exception in any earlier step leaves it
            // false, and a later call repeats the whole setup on a new GameObject.
            if( Initializer.IsInitialized == true ) {
                return false;
            }

            IsOrderedScene = true;
            Url_ErrID.Init();

            // All core components live on this one object, so DontDestroyOnLoad on it keeps them
            // all alive together.
            m_object = new GameObject( "GameManager" );
            m_object.AddComponent<NetSendDebug>();
            var initializer = m_object.AddComponent<Initializer>();

            mOriginScreenW = UnityEngine.Screen.width;
            mOriginScreenH = UnityEngine.Screen.height;

            // Width and height are each raised to the web-view helper's value on their own. For
            // example, 1080x1920 from Unity with 1080x2040 from the helper gives 1080x2040.
            if( mOriginScreenW < UniWebViewHelper.screenWidth ){
                mOriginScreenW = UniWebViewHelper.screenWidth;            
            }
            if( mOriginScreenH < UniWebViewHelper.screenHeight ){
                mOriginScreenH = UniWebViewHelper.screenHeight;
            }

            var gameManager = m_object.AddComponent<GameManager>();
            var sceneManager = m_object.AddComponent<SceneManager>();
            // SceneManager gets the GameManager before any sub-manager has been added to it.
            sceneManager.Initialize( gameManager );

            // GameManager.Add returns the new instance, which the matching Init helper then
            // configures.
            var userManager = gameManager.Add<UserManager>();
            InitUser( userManager );
        
            var assetManager = gameManager.Add<AssetManager>();
            InitAsset( assetManager );

            var directingManager = gameManager.Add<Directing.Manager>();

            var guiManager = gameManager.Add<GUI.Manager>();
            InitUI( guiManager );

            var renderManager = gameManager.Add<GameRenderManager>();

            var logicMananger = gameManager.Add<LogicManager>();

            var relationManager = gameManager.Add<Relation.Manager>();

            var soundManager = gameManager.Add<Sound.Manager>();

            var effectManager = gameManager.Add<Effect.Manager>();
            InitEffect( effectManager );

            var particleManager = gameManager.Add<Particle.Manager>();
            InitParticle( particleManager );

            // InitTable sets LoadType on this instance but registers paths through
            // IManager<Table.Manager>.Instance, so this Add comes before InitTable.
            var tableManager = gameManager.Add<Table.Manager>();
            InitTable( tableManager );
            m_TableManager = tableManager;

            var threadManager = gameManager.Add<Thread.Manager>(); 
            var cacheManager = gameManager.Add<Cache.Manager>();

            // Unity keeps the object and all its components across scene loads, so they outlive
            // the scene that called Begin.
            UnityEngine.Object.DontDestroyOnLoad(m_object);

            // Runs after every manager exists, so packet handlers registered here are set up with
            // the rest of the managers in place.
            StartNetwork();

            m_initialized = true;
            
            // Unity ignores targetFrameRate while vSync is on, so vSync is turned off first to let
            // the cap of 40 take effect.
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 40;
            // -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen from dimming while the
            // game runs.
            Screen.sleepTimeout = -1;

            // Reads the current Screen size, not the stored originals, and both sides must exceed
            // the limit. For example, 1920x1080 becomes 1280x720 non-fullscreen, while 1280x800
            // stays unchanged because its width is not above 1280.
            if( Screen.width > 1280 && Screen.height > 720 ){
                Screen.SetResolution(1280,720,false);
            }

            return true;
        } 

        /// <summary>
        /// Unity calls this before OnDestroy on quit, so the logout is sent while Http is still
        /// alive. It is skipped when Http has no instance or the account id is 0.
        /// </summary>
        void OnApplicationQuit() {
            if( Http.Instance == null ) {
                return;
            }

            if( Http.Instance.AccountID == 0 ) {
                return;
            }

            // Sends a LogOut packet carrying the device's unique identifier, with true as the
            // second argument and no callback.
            Http.Instance.Send( new Share.Packet.CtoS.LogOut( SystemInfo.deviceUniqueIdentifier ), true, null );
        }

        /// <summary>
        /// Http.Final runs first and runs even when m_object is null. Only after that is the
        /// GameManager, and through it its managers, destroyed.
        /// </summary>
        void OnDestroy() {
            Http.Final();

            if( m_object == null ) {
                return;
            }

            var gameManager = m_object.GetComponent<GameManager>();
            gameManager.Destroy();
        }
       
        /// <summary>
        /// Rebuilds the registry of every data table, mapping resource paths to parser, key
        /// generator and row type. Paths are case-sensitive and their casing differs from table to
        /// table. A few paths do not match the row type's name, such as attendant to
        /// DayBonusTableItem, Combat to Table.Action and selectrewardgroup to MailSelectReward.
        /// </summary>
        public static void RegistTable(){
            mRegistTables.Clear();

            mRegistTables.Add("Data/Table/attendant"
                ,new TableItem(DayBonusTableItem.Parse
                    ,new TwoKey()
                    ,typeof(DayBonusTableItem)));
            
            mRegistTables.Add("Data/Table/sp_stage"
                ,new TableItem(SpecialDungeon.Parse
                    ,new OneKey()
                    ,typeof(SpecialDungeon)));

            mRegistTables.Add("Data/Table/Stage"
                ,new TableItem(Stage.Parse
                    ,new OneKey()
                    ,typeof(Stage)));

            mRegistTables.Add("Data/Table/WorldZone"
                ,new TableItem(WorldZone.Parse
                    ,new OneKey()
                    ,typeof(WorldZone)));

            mRegistTables.Add("Data/Table/Wave"
                ,new TableItem(Wave.Parse
                    ,new OneKey()
                    ,typeof(Wave)));

            mRegistTables.Add("Data/Table/Unit"
                ,new TableItem(Unit.Parse
                    ,new OneKey()
                    ,typeof(Unit)));


            mRegistTables.Add("Data/Table/RankUp"
                ,new TableItem(RankUp.Parse
                    ,new TwoKey()
                    ,typeof(RankUp)));

            mRegistTables.Add("Data/Table/Unit_Level_Table"
                ,new TableItem(UnitLevel.Parse
                    ,new TwoKey()
                    ,typeof(UnitLevel)));

            mRegistTables.Add("Data/Table/World"
                ,new TableItem(World.Parse
                    ,new OneKey()
                    ,typeof(World)));

            mRegistTables.Add("Data/Table/Area"
                ,new TableItem(Area.Parse
                    ,new OneKey()
                    ,typeof(Area)));

            // Qualified with Table so this row type's name is not confused with another type of
            // the same name in the imported namespaces.
            mRegistTables.Add( "Data/Table/item"
                    ,new TableItem( Table.Item.Parse
                        ,new OneKey()
                        ,typeof(Table.Item) ) );

            mRegistTables.Add("Data/Table/Love"
                ,new TableItem(Love.Parse
                    ,new OneKey()
                    ,typeof(Love)));

            mRegistTables.Add("Data/Table/evolution"
                ,new TableItem(Table.Evolution.Parse
                    ,new TwoKey()
                    ,typeof(Table.Evolution)));

            mRegistTables.Add("Data/Table/UnitSkill"
                ,new TableItem(UnitSkill.Parse
                    ,new TwoKey()
                    ,typeof(UnitSkill)));

            mRegistTables.Add("Data/Table/User_Growth"
                ,new TableItem(UserGrowth.Parse
                    ,new OneKey()
                    ,typeof(UserGrowth)));


            mRegistTables.Add("Data/Table/Projectile"
                , new TableItem(Projectile.Parse
                    , new OneKey()
                    , typeof(Projectile)) );

            mRegistTables.Add( "Data/Table/guide"
                , new TableItem(Guide.Parse
                    , new OneKey()
                    , typeof(Guide)) );
            
            // The path name and the row type differ here: rows of the Combat table parse into
            // Table.Action.
            mRegistTables.Add("Data/Table/Combat"
                ,new TableItem(Table.Action.Parse
                    ,new OneKey()
                    ,typeof(Table.Action)));

            mRegistTables.Add("Data/Table/Buff"
                , new TableItem(Buff.Parse
                    , new OneKey()
                    , typeof(Buff)));

            mRegistTables.Add("Data/Table/TeamBatch"
                , new TableItem(TeamBatch.Parse
                    , new OneKey()
                    , typeof(TeamBatch)));

            mRegistTables.Add("Data/Table/StrongSkill"
                , new TableItem(StrongSkill.Parse
                    , new OneKey()
                    , typeof(StrongSkill)));

            mRegistTables.Add( "Data/Table/PVPPattern"
                , new TableItem(PVPPattern.Parse
                    , new OneKey()
                    , typeof(PVPPattern)));

            mRegistTables.Add("Data/Table/Spell"
                , new TableItem(Spell.Parse
                    , new OneKey()
                    , typeof(Spell)));
     
            mRegistTables.Add("Data/Table/StageReward"
                , new TableItem(StageReward.Parse
                    , new OneKey()
                    , typeof(StageReward)));

            mRegistTables.Add("Data/Table/Trial"
                , new TableItem(Trial.Parse
                , new OneKey()
                , typeof(Trial)));
            
            mRegistTables.Add("Data/Table/Administrator"
                , new TableItem(Administrator.Parse
                , new OneKey()
                , typeof(Administrator)));

            mRegistTables.Add("Data/Table/Collection"
                , new TableItem(Table.Collection.Parse
                , new OneKey()
                , typeof(Table.Collection)));
            
            mRegistTables.Add("Data/Table/WorldSection"
                , new TableItem(WorldSection.Parse
                , new OneKey()
                , typeof(WorldSection)));

            mRegistTables.Add("Data/Table/Mercenary"
                , new TableItem(Mercenary.Parse
                , new OneKey()
                , typeof(Mercenary)));

            mRegistTables.Add("Data/Table/Raid"
                , new TableItem(Raid.Parse
                    , new OneKey()
                    , typeof(Raid)));

            mRegistTables.Add("Data/Table/Strengthen"
                , new TableItem(Strengthen.Parse
                    , new OneKey()
                    , typeof(Strengthen)));

            mRegistTables.Add("Data/Table/PVP"
                , new TableItem(PVP.Parse
                    , new OneKey()
                    , typeof(PVP)));

            mRegistTables.Add("Data/Table/Achievement"
                , new TableItem(Table.Achievement.Parse
                    , new OneKey()
                    , typeof(Table.Achievement)));

            mRegistTables.Add("Data/Table/SceneDialogue"
                , new TableItem(SceneDialogue.Parse
                    , new OneKey()
                    , typeof(SceneDialogue)));

            mRegistTables.Add("Data/Table/UnitLevelLimit"
                , new TableItem(UnitLevelLimit.Parse
                    , new OneKey()
                    , typeof(UnitLevelLimit)));
            
            mRegistTables.Add("Data/Table/Sound"
                , new TableItem(Table.Sound.Parse
                    , new OneKey()
                    , typeof(Table.Sound)));

            mRegistTables.Add("Data/Table/Shop"
                , new TableItem(Table.Shop.Parse
                    , new OneKey()
                    , typeof(Table.Shop)));

            mRegistTables.Add("Data/Table/ShopProductList"
                , new TableItem(ShopProductList.Parse
                    , new OneKey()
                    , typeof(ShopProductList)));

            mRegistTables.Add("Data/Table/CashPurchaseList"
                , new TableItem(CashPurchaseList.Parse
                    , new OneKey()
                    , typeof(CashPurchaseList)));


            mRegistTables.Add("Data/Table/Package"
                , new TableItem(Package.Parse
                    , new OneKey()
                    , typeof(Package)));

            mRegistTables.Add("Data/Table/ShopInstance"
                , new TableItem(ShopInstance.Parse
                    , new OneKey()
                    , typeof(ShopInstance)));

            mRegistTables.Add("Data/Table/BattleCard"
                , new TableItem(BattleCard.Parse
                    , new OneKey()
                    , typeof(BattleCard)));

            mRegistTables.Add("Data/Table/MapPoint"
                    , new TableItem(MapPoint.Parse
                        , new OneKey()
                        , typeof(MapPoint) ) );
            
            mRegistTables.Add("Data/Table/MapPointPosition"
                , new TableItem(MapPointPosition.Parse
                    , new OneKey()
                    , typeof(MapPointPosition) ) );

            mRegistTables.Add("Data/Table/MapSection"
                , new TableItem(MapSection.Parse
                    , new OneKey()
                    , typeof(MapSection) ) );

            mRegistTables.Add("Data/Table/MapWorld"
                , new TableItem( MapWorld.Parse
                    , new OneKey()
                    , typeof( MapWorld ) ) );

            mRegistTables.Add("Data/Table/MapPortal"
                , new TableItem(MapPortal.Parse
                    , new OneKey()
                    , typeof(MapPortal)));

            mRegistTables.Add("Data/Table/Vehicle"
                , new TableItem(Vehicle.Parse
                    , new OneKey()
                    , typeof(Vehicle)));
            
            mRegistTables.Add("Data/Table/BattleTutorialStep"
                , new TableItem(BattleTutorialStep.Parse
                    , new OneKey()
                    , typeof(BattleTutorialStep)));

            mRegistTables.Add("Data/Table/SelectCharacter"
                , new TableItem(SelectCharacter.Parse
                    , new OneKey()
                    , typeof(SelectCharacter)));
            
            mRegistTables.Add( "Data/Table/ContentsTutorialResource"
                , new TableItem(ContentsTutorialResource.Parse
                    , new OneKey()
                    , typeof(ContentsTutorialResource) ) );

            mRegistTables.Add("Data/Table/Team"
                , new TableItem(Table.Team.Parse
                    , new OneKey()
                    , typeof(Table.Team)));

            mRegistTables.Add("Data/Table/StrengthenRate"
                , new TableItem(StrengthenRate.Parse
                    , new TwoKey()
                    , typeof(StrengthenRate)));

            mRegistTables.Add("Data/Table/Mix"
                , new TableItem(Mix.Parse
                    , new OneKey()
                    , typeof(Mix)));

            mRegistTables.Add("Data/Table/NickNameFilter"
                , new TableItem(NickNameFilter.Parse
                    , new OneKey()
                    , typeof(NickNameFilter)));

            mRegistTables.Add("Data/Table/integer_value"
                , new TableItem(IntegerValue.Parse
                    , new OneKey()
                    , typeof(IntegerValue)));

            mRegistTables.Add("Data/Table/formation"
                , new TableItem(Formation.Parse
                    , new TwoKey()
                    , typeof(Formation)));

            mRegistTables.Add("Data/Table/artifact"
                , new TableItem(Artifact.Parse
                    , new OneKey()
                    , typeof(Artifact)));

            mRegistTables.Add("Data/Table/errorcode_string"
                , new TableItem(ErrorString.Parse
                    , new OneKey()
                    , typeof(ErrorString)));

            mRegistTables.Add("Data/Table/view_stageinfo"
                , new TableItem(ViewStageinfo.Parse
                    , new OneKey()
                    , typeof(ViewStageinfo)));

            mRegistTables.Add("Data/Table/gacha_group"
                , new TableItem(GachaGroup.Parse
                    , new TwoKey()
                    , typeof(GachaGroup)));
            
            mRegistTables.Add("Data/Table/tutorialgacha"
                , new TableItem(TutorialGacha.Parse
                    , new OneKey()
                    , typeof(TutorialGacha)));

            mRegistTables.Add("Data/Table/randomtip" 
                , new TableItem(RandomTip.Parse
                , new OneKey()
                , typeof(RandomTip)));

            mRegistTables.Add("Data/Table/unitleaderskill"
                , new TableItem(LeaderSkill.Parse
                , new TwoKey()
                , typeof(LeaderSkill)));
            
            
            mRegistTables.Add("Data/Table/draderex_drop" 
                , new TableItem(DraderexDrop.Parse
                , new TwoKey()
                , typeof(DraderexDrop)));

            mRegistTables.Add("Data/Table/worldeventreward" 
                , new TableItem(WorldEventReward.Parse
                , new OneKey()
                , typeof(WorldEventReward)));
            
            mRegistTables.Add("Data/Table/worldevent" 
                , new TableItem(WorldEvent.Parse
                , new OneKey()
                , typeof(WorldEvent)));

            mRegistTables.Add("Data/Table/disassembleresult" 
                , new TableItem(DisassembleResult.Parse
                , new OneKey()
                , typeof(DisassembleResult)));
            
            mRegistTables.Add("Data/Table/emblem" 
                , new TableItem(Emblem.Parse
                , new OneKey()
                , typeof(Emblem)));
            
            mRegistTables.Add("Data/Table/skill_option" 
                , new TableItem(SkillOption.Parse
                , new OneKey()
                , typeof(SkillOption)));

            mRegistTables.Add("Data/Table/buffshop" 
                , new TableItem(BuffShop.Parse
                , new OneKey()
                , typeof(BuffShop)));


            mRegistTables.Add("Data/Table/pvpreward" 
                , new TableItem(PVPReward.Parse
                , new OneKey()
                , typeof(PVPReward)));
            
            // Rows of the selectrewardgroup table parse into MailSelectReward.
            mRegistTables.Add("Data/Table/selectrewardgroup" 
                , new TableItem(MailSelectReward.Parse
                , new OneKey()
                , typeof(MailSelectReward)));


            mRegistTables.Add("Data/Table/UIImageString"
                , new TableItem(UIImageString.Parse
                    , new OneKey()
                    , typeof(UIImageString)));

            // Fully qualified because NationString sits in the nested Strings namespace, which is
            // not imported.
            mRegistTables.Add("Data/Table/String"
                , new TableItem(Game.Table.Strings.NationString.Parse
                    , new OneKey()
                    , typeof(Game.Table.Strings.NationString)));
        }

        /// <summary>
        /// Registers every entry of mRegistTables with the table manager. In dev builds the path is
        /// used as is and loading is StaticText; otherwise ".asset" is appended and loading is
        /// Binary. For example, "Data/Table/Stage" becomes "Data/Table/Stage.asset" in a non-dev
        /// build.
        /// </summary>
        static void InitTable( Table.Manager manager ) {
            RegistTable();
            
            // LoadType is set on the manager before any path is registered, so every table is
            // registered under the chosen mode.
            if( InitDefine.IsDev ) {
                manager.LoadType = E_LoadType.StaticText;

                foreach( var pair in mRegistTables ){
                    IManager<Table.Manager>.Instance.
                        SetPath_T( pair.Value.mTableItemType,pair.Key,pair.Value.mParse,pair.Value.mGenerator);
                }

            }else{
                manager.LoadType = E_LoadType.Binary;

                foreach( var pair in mRegistTables ){
                    IManager<Table.Manager>.Instance.
                        SetPath_T( pair.Value.mTableItemType,pair.Key + ".asset",pair.Value.mParse,pair.Value.mGenerator);
                }                
            }
        }

        /// <summary>
        /// Registers the user-data types with UserManager by generic type, one Regist call per
        /// type, before any other manager is added.
        /// </summary>
        static void InitUser( UserManager manager ) {
            manager.Regist<Information>();
            manager.Regist<Inventory>();
            manager.Regist<BatchList>();
            manager.Regist<ArtifactList>();
            manager.Regist<User.Team>();
            manager.Regist<User.Evolution>();
            manager.Regist<User.Mail>();
            manager.Regist<Friend>();
            manager.Regist<CollectInfo>();
            manager.Regist<User.Achievement>();
            manager.Regist<User.Collection>();
            manager.Regist<Cyberworld>();
            manager.Regist<InfinityTownInfo>();
            manager.Regist<User.SpellTree>();
        }

        /// <summary>
        /// Creates the global UI root from the GUITop name pair, then attaches the prefab paths for
        /// shared widgets. The scene-loading and tooltip calls each take two prefab paths.
        /// </summary>
        static void InitUI( GUI.Manager manager ) {
            var globalUI = manager.GenerateGlobalUI( "GUITop", "GUITop" );

            manager.AttachMessageBoxPrefab( "GUI/Top/Prefab/MessageBox" );
            manager.AttachPopupUIPrefab( "GUI/Top/Prefab/Popup" );
            manager.AttachSceneLoadingPrefab( "GUI/Top/Prefab/SceneLoading", "GUI/Top/Prefab/SceneLoading_r" );
            manager.AttachTouchPointPrefab( "GUI/Top/Prefab/TouchPoint" );
            manager.AttachTooltipPrefab( "GUI/Top/Prefab/Tooltip", "GUI/Top/Prefab/TooltipText" );
        }

        /// <summary>
        /// NameToLayer returns -1 when no layer named Effect exists, and that value would be stored
        /// as the layer.
        /// </summary>
        static void InitEffect( Effect.Manager manager ) {
            manager.Layer = LayerMask.NameToLayer( "Effect" );
        }

        /// <summary>
        /// Same lookup as InitEffect but for the Particle layer, with -1 stored if the layer is
        /// missing.
        /// </summary>
        static void InitParticle( Particle.Manager manager ) {
            manager.Layer = LayerMask.NameToLayer( "Particle" );
        }

        /// <summary>
        /// Creates the Http singleton with NetworkProgress, sets the base URL, then registers each
        /// receive packet type by generic argument. This runs once per successful Begin, and
        /// OnApplicationQuit and OnDestroy both depend on the Http instance it creates.
        /// </summary>
        static void StartNetwork() {
            var network = Http.Init<NetworkProgress>();

            // Every request goes out relative to this base address, which is fixed in code rather
            // than read from configuration.
            network.URLBase = "http://gameserver.example:10000";

            // Each AddReceive call registers one packet type. Packets added after this point
            // follow the same one-call-per-type pattern.
            network.AddReceive<XignCodePacket>();
            network.AddReceive<UserPacket>();
            network.AddReceive<DraderexPacket>();
            network.AddReceive<InvenPacket>();
            network.AddReceive<LoginPacket>();
            network.AddReceive<OptionPacket>();
            network.AddReceive<TeamPacket>();
            network.AddReceive<StagePacket>();
            network.AddReceive<ServerEvenetPacket>();
            network.AddReceive<ResearchPacket>();
            network.AddReceive<EvolutionPacket>();
            network.AddReceive<MailPacket>();
            network.AddReceive<FriendPacket>();
            network.AddReceive<UpgradePacket>();
            network.AddReceive<ShopPacket>();
            network.AddReceive<MarketPacket>();
            network.AddReceive<CollectionPacket>();
            network.AddReceive<TutorialPacket>();
            network.AddReceive<MixPacket>();
            network.AddReceive<BatchPacket>();
            network.AddReceive<FavorPacket>();
            network.AddReceive<ComposePacket>();
            network.AddReceive<AchievementPacket>();
            network.AddReceive<CouponPacket>();
            network.AddReceive<PushPacket>();
            network.AddReceive<EmblemPacket>();
            network.AddReceive<ArtifactPacket>();
            network.AddReceive<PVPPacket>();
            network.AddReceive<InfinityPacket>();
            network.AddReceive<ServerNotice>();
        }

        /// <summary>
        /// The inspect-check host and the patch location are set together, and the patch URL is
        /// that host with a PatchData path added, so changing one usually means changing the other.
        /// </summary>
        static void InitAsset( AssetManager manager ) {
            ServerInspectCheck.SetURL( "patch.cdn.example" );
            manager.SetPatchURL( "patch.cdn.example/PatchData" );
        }
    }
}
