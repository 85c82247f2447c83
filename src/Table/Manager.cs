/*
 * Keeps one loaded Table per row type and loads each one lazily. SetPath or SetPath_T first
 * registers a CachePath (source path, item factory, key generator) under a hash of the row type.
 * The static facade methods forward to the singleton instance, whose lookups call checking, which
 * loads a table through loadCacheItem only when it is not yet in m_tables. LoadType decides
 * whether a load reads a CSV file, a .bytes asset in a Binaries folder, or the registered path as
 * an asset. A type that was never registered, or whose load failed, has no table, so each later
 * lookup retries the load.
 */
using System;
using System.Collections.Generic;
using Game;
using Share;
using Share.Const;
using TORROVEL;
using System.IO;

namespace Game.Table
{
    //--------------------------------------------------------------------------
    public class Manager : IManager<Manager>
    {
        /// <summary>
        /// Appended to the registered path in StaticText mode, so a registered "Data/Unit" loads
        /// "Data/Unit.csv".
        /// </summary>
        public string CSV_EXTENSION     = ".csv";
        public string BINARY_EXTENSION  = ".bytes";

        /// <summary>
        /// Both dictionaries are keyed by the row type's hash, so a registration and its loaded
        /// table pair up by type.
        /// </summary>
        private Dictionary<int, Table> m_tables         = new Dictionary<int, Table>();
        private Dictionary<int, CachePath> m_caches     = new Dictionary<int, CachePath>();

        public E_LoadType LoadType
        {
            set { m_loadType = value; }
            get { return m_loadType; }
        }
        /// <summary>
        /// Changing this affects only tables not yet loaded, because loaded tables stay in
        /// m_tables.
        /// </summary>
        private E_LoadType m_loadType = E_LoadType.StaticText;

        //--------------------------------------------------------------------------
        public static void LoadTable<ItemType>(string path) 
            where ItemType : ITableItem
        {
            // Loads from the exact path given, ignoring LoadType and the extension rules. It still
            // needs a SetPath registration for the factory and key generator.
            IManager<Manager>.Instance.Load<ItemType>(path);
        }

        //--------------------------------------------------------------------------
        public static ItemType Get<ItemType>(params int[] keys) 
            where ItemType : ITableItem
        {
            return IManager<Manager>.Instance.getItem<ItemType>(keys);
        }

        //--------------------------------------------------------------------------
        public static bool ContainsKey<ItemType>(params int[] keys)
            where ItemType : ITableItem
        {
            return IManager<Manager>.Instance.containsKey<ItemType>(keys);
        }

        //--------------------------------------------------------------------------
        public static void Foreach<ItemType>(Action<ItemType> proc)
            where ItemType : ITableItem
        {
            IManager<Manager>.Instance.loop(proc);
        }

        //--------------------------------------------------------------------------
        public static int Count<ItemType>()
            where ItemType : ITableItem
        {
            return IManager<Manager>.Instance.GetCount<ItemType>();
        }

        //--------------------------------------------------------------------------
        public static Table GetTable<ItemType>()
            where ItemType : ITableItem
        {
            return IManager<Manager>.Instance.getTable<ItemType>();
        }

        //--------------------------------------------------------------------------
        public override void OnBegin()
        {
        }

        //--------------------------------------------------------------------------
        public override void OnFixedUpdate()
        {
        }

        //--------------------------------------------------------------------------
        public override void OnEnd()
        {
        }

        //--------------------------------------------------------------------------
        public override void OnPrevScene()
        {
        }

        //--------------------------------------------------------------------------
        public override void OnNextScene()
        {
        }

        /// <summary>
        /// Same as SetPath, but takes the row type at run time. The first registration for a type
        /// wins, and later calls for that type are ignored even when their path differs.
        /// </summary>
        public void SetPath_T(Type Type, string path, Func<int, ITableReader, ITableItem> func, IKeyGenerator generator)
        {
            CachePath temp = new CachePath(path, func, generator);
            int nHashCode = Typeof.GetHashCode_T<ITableItem>(Type);
            if (m_caches.ContainsKey(nHashCode))
                return;

            m_caches.Add(nHashCode, temp);
        }

        public void SetPath<ItemType>(string path, Func<int, ITableReader, ITableItem> func, IKeyGenerator generator)
            where ItemType : ITableItem
        {
            CachePath temp = new CachePath(path, func, generator);
            int nHashCode = Typeof.GetHashCode<ITableItem, ItemType>();
            if (m_caches.ContainsKey(nHashCode))
                return;

            m_caches.Add(nHashCode, temp);
        }

        //--------------------------------------------------------------------------
        private void loop<ItemType>(Action<ItemType> proc)
            where ItemType : ITableItem
        {
            int hash = typeof(ItemType).GetHashCode();

            // checking may already have loaded the table. The second test retries through
            // loadCacheItem and returns without calling proc when nothing is registered or loading
            // fails.
            checking(hash);
            if (!m_tables.ContainsKey(hash) &&
                !loadCacheItem(hash))
                    return;

            // Each stored row is cast with as, so a row that is not an ItemType reaches proc as
            // null.
            Action<ITableItem> func_foreach = (ITableItem item) =>
            {
                proc(item as ItemType);
            };
            m_tables[hash].Foreach(func_foreach);
        }

        private Table getTable<ItemType>() 
            where ItemType : ITableItem
        {
            int hash = Typeof.GetHashCode<ITableItem, ItemType>();

            checking(hash); 

            // Throws KeyNotFoundException when the type is unregistered or its load failed,
            // because checking does not guarantee an entry.
            return m_tables[hash];
        }

        //--------------------------------------------------------------------------
        private void Load<ItemType>(string path) 
            where ItemType : ITableItem
        {
            int hash = Typeof.GetHashCode<ITableItem, ItemType>();

            Table table = new Table();

            // Throws KeyNotFoundException if no SetPath call registered this type, and the Add
            // below throws if the table is already loaded.
            CachePath cache = m_caches[hash];

            table.LoadText(path, cache.func, cache.generator);
            m_tables.Add(hash, table);
        }

        //--------------------------------------------------------------------------
        private ItemType getItem<ItemType>(params int[] keys) 
            where ItemType : ITableItem
        {
            int hash = Typeof.GetHashCode<ITableItem, ItemType>();
            checking(hash);
            // Unlike the other lookups, this returns null instead of throwing when there is no
            // table, no keys, no row at the generated index, or a row of another type.
            if (!m_tables.ContainsKey(hash)) return null;

            if (keys == null) return null;

            // The table's key generator turns the key list into the single long index the rows are
            // looked up by.
            long index = m_tables[hash].KeyGenerator.Generate(keys);
            ITableItem item = m_tables[hash].Get(index);
            if (null == item) return null;
            if (false == (item is ItemType)) 
                return null;
            return item as ItemType;
        }

        //--------------------------------------------------------------------------
        private Table GetOrCreate(int hash)
        {
            // A table created here is not stored; loadCacheItem adds it to m_tables only after a
            // successful load.
            if (m_tables.ContainsKey(hash))
                return m_tables[hash];
            return new Table();
        }

        //--------------------------------------------------------------------------
        private int GetCount<ItemType>() 
            where ItemType : ITableItem
        {
            int hash = Typeof.GetHashCode<ITableItem, ItemType>();

            checking(hash);

            // Like getTable, this throws when the table could not be loaded.
            return m_tables[hash].Elements.Count;
        }

        //--------------------------------------------------------------------------
        private bool containsKey<ItemType>(params int[] keys)
            where ItemType : ITableItem
        {
            int hash = Typeof.GetHashCode<ITableItem, ItemType>();

            checking(hash);

            Table table = m_tables[hash];

            // On an unloaded table this throws KeyNotFoundException instead of returning false.
            long index = table.KeyGenerator.Generate(keys);

            return table.ContainsKey(index);
        }

        private bool loadCacheItem(int hash)
        {
            if (!m_caches.ContainsKey(hash)) return false;
            CachePath cache = m_caches[hash];

            Table table = GetOrCreate(hash);

            // Stays true for any LoadType other than the three handled below, in which case the
            // table is stored without any load call.
            bool result = true;

            if (LoadType == E_LoadType.StaticText)
            {
                result = table.LoadText(
                    cache.path + CSV_EXTENSION,
                    cache.func, cache.generator);
            }
            else if (LoadType == E_LoadType.StaticBinary)
            {

                // For cache.path "Data/Unit", directory is "Data" and filename is "Unit", giving
                // "Data/Binaries/Unit.bytes"; any extension on the registered path is dropped.
                string directory = Path.GetDirectoryName(cache.path);
                string filename = Path.GetFileNameWithoutExtension(cache.path);

                string path = directory + "/Binaries/" + filename + BINARY_EXTENSION;
                result = table.LoadAsset(path, cache.func, cache.generator);
            }
            else if (LoadType == E_LoadType.Binary)
            {
                // Uses the registered path unchanged, with no folder or extension added.
                result = table.LoadAsset(cache.path, cache.func, cache.generator);
            }

            // A failed table is not cached, so the next lookup for this type tries to load it
            // again.
            if (result)
            {
                m_tables.Add(hash, table);
            }

            return result;
        }

        //--------------------------------------------------------------------------
        private void checking(int hash)
        {
            // The result of loadCacheItem is ignored here, so each caller handles a missing table
            // on its own terms.
            if (m_tables.ContainsKey(hash)) return;
            loadCacheItem(hash);
        }

        //--------------------------------------------------------------------------
        public class CachePath
        {
            public string path  = string.Empty;
            public Func<int, ITableReader, ITableItem> func = null;
            public IKeyGenerator generator = null;

            /// <summary>
            /// Groups what a load needs: the source path, plus the item factory and key generator
            /// handed to Table.LoadText or LoadAsset.
            /// </summary>
            public CachePath(
                string path, 
                Func<int, ITableReader, ITableItem> func, 
                IKeyGenerator generator)
            {
                this.path       = path;
                this.func       = func;
                this.generator  = generator;
            }
        }
    }
}
