/*
 * Holds one data table as a dictionary of rows, each keyed by a long that the row computes from
 * the supplied key generator. Rows come either from a CSV text asset or from a binary CSV stream.
 * For the text asset, the first line is skipped as a header and each later line is parsed by the
 * caller's factory through a TextReader. For the binary stream, every row is read through a
 * BinaryReader. In both loaders the factory builds the row object and GetKey derives its key, and
 * a row whose key already exists is logged and dropped, so the first occurrence wins. Loading adds
 * to any existing rows, while Clear empties the rows, name, generator and cached lookup.
 */
using Share;
using System;
using System.Collections.Generic;
using UnityEngine;
using TORROVEL;

namespace Game.Table
{
    //--------------------------------------------------------------------------
    public class Table
    {
        /// <summary>
        /// Key generator from the most recent load call; each row's GetKey receives it to compute
        /// that row's dictionary key.
        /// </summary>
        private IKeyGenerator m_generator = null;     

        private ITableItem m_cacheItem = null;

        public string m_name = string.Empty;

        private Dictionary<long, ITableItem> m_table = new Dictionary<long, ITableItem>();

        /// <summary>
        /// With m_cacheItem, remembers the last row returned by Get; Int64.MinValue, also restored
        /// by Clear, means nothing is cached.
        /// </summary>
        private long m_cacheIndex = Int64.MinValue;

        public Dictionary<long, ITableItem> Elements
        {
            get { return m_table; }
        }

        public IKeyGenerator KeyGenerator
        {
            get { return m_generator; }
        }

        //--------------------------------------------------------------------------
        public void Clear()
        {
            m_cacheIndex    = Int64.MinValue;
            m_cacheItem     = null;
            m_generator     = null;
            m_table.Clear();

            m_name = string.Empty;
        }

        //--------------------------------------------------------------------------
        public bool LoadText(TextAsset data, Func<int, ITableReader, ITableItem> func, IKeyGenerator generator)
        {
            m_generator = generator;
            m_name      = data.name;

            TextReader reader = new TextReader();

            Action<int, string[]> func_proc = (int line, string[] items) =>
            {
                if (line == 0) return;

                reader.Begin(items);
                // A row whose factory or GetKey throws is logged with the table name and line
                // number and then skipped, so one bad line does not stop the rest of the file.
                try
                {
                    ITableItem item = func(line, reader);
                    long index = item.GetKey(generator);

                    if (m_table.ContainsKey(index))
                    {
                        Debug.LogError(string.Format("Already index. line : [{0}] path : [{1}] index : [{2}]", line, m_name, index));
                        // Returning here leaves only this lambda call, so parsing goes on with the
                        // next line and the first row with this key stays in the table.
                        return;
                    }
                    m_table.Add(index, item);
                }
                catch (Exception e)
                {
                    Log.Write(m_name + "][" + line + "]" + e.Message);
                }
            };

			bool bRet = CSVReader.LoadFromText(data, func_proc);

            reader = null;

            return bRet;
        }

        //--------------------------------------------------------------------------
        public bool LoadText(string path, Func<int, ITableReader, ITableItem> func, IKeyGenerator generator)
        {
            // Resolves the path through the asset manager and then delegates to the TextAsset
            // overload; a missing asset returns false before the name or generator changes.
            TextAsset asset = IManager<AssetManager>.Instance.Load<TextAsset>(path);
            if (null == asset)
            {
                Log.Write("Load text failed. " + path);
                return false;
            }

            return LoadText(asset, func, generator);
        }

        //--------------------------------------------------------------------------
        public bool LoadAsset(string path, Func<int, ITableReader, ITableItem> func, IKeyGenerator generator)
        {
            m_generator = generator;

            TextAsset asset = IManager<AssetManager>.Instance.Load<TextAsset>(path);
            if (null == asset)
            {
                Debug.LogError("Load asset failed. " + path);
                return false;
            }

            if (asset.bytes == null)
                Debug.LogError("Binaries Table LoadAsset data.bytes is NULL");

            CSVBinaryStream stream = new CSVBinaryStream();
			bool ret = stream.Load(asset.bytes);            

            // If the binary stream fails to load, false is returned before the name is set or any
            // row is added.
            if (!ret) return ret;

            m_name = path;

            BinaryReader reader = new BinaryReader(stream);

            // Unlike the text loader, row 0 is read as data, and exceptions from the factory are
            // not caught here, so rows read before a failure stay in the table.
            for (int ii = 0; ii < stream.GetHeight(); ++ii)
            {
                ITableItem item = func(ii, reader);
                long index = item.GetKey(generator);
                if (m_table.ContainsKey(index))
                {
                    Log.Write(string.Format("Already index. path : [{0}] index : [{1}]", m_name, index));
                    continue;
                }
                m_table.Add(index, item);
            }
            return ret;
        }

        //--------------------------------------------------------------------------
        public ITableItem Get(long index)
        {
            // A missing key returns null rather than throwing; for a present key both branches
            // store the key and item as the cache and return the stored item.
            if (!m_table.ContainsKey(index)) return null;

            if (index == m_cacheIndex)
            {
                m_cacheIndex = index;
                m_cacheItem = m_table[index];
                return m_cacheItem;
            }

            m_cacheIndex = index;
            m_cacheItem = m_table[index];
            return m_cacheItem;
        }

        //--------------------------------------------------------------------------
        public bool ContainsKey(long index)
        {
            return m_table.ContainsKey(index);
        }

        //--------------------------------------------------------------------------
        public void Foreach(Action<ITableItem> proc)
        {
            // proc must not add or remove rows, because changing a Dictionary while enumerating
            // its Values throws.
            foreach (ITableItem item in m_table.Values)
            {
                proc.Invoke(item);
            }
        }
    }
}
