/*
 * Declares the abstract contracts the table rows build on. A key generator turns one or more ints
 * into a long key, each row reports its key through that generator, and a reader returns typed
 * cells by line and column. GetEnum is the only concrete reader method; it turns a cell's text
 * into an enum value.
 */
using System;
using UnityEngine;

namespace Game
{
    namespace Table
    {
        public abstract class IKeyGenerator
        {
            public abstract long Generate(params int[] keys);
        }

        public abstract class ITableItem
        {
            public abstract long GetKey(IKeyGenerator generator);
        }

        public abstract class ITableReader
        {
            public ITableReader()
            {
            }

            public abstract int GetInt(int line, int column);
            public abstract uint GetHex(int line, int column);
            public abstract string GetString(int line, int column);
            public abstract float GetFloat(int line, int column);
            public abstract bool GetBool(int line, int column);

            /// <summary>
            /// Tries the exact text, then its uppercase form, so "attack" matches a member named
            /// ATTACK. If neither is a defined name, it logs an error and Enum.Parse throws
            /// ArgumentException, unless the text is a number, which Enum.Parse still accepts.
            /// </summary>
            public T GetEnum<T>(int line, int column) where T : struct
            {
                string value = GetString(line, column);
                if (false == Enum.IsDefined(typeof(T), value))
                {
                    value = value.ToUpper();
                    if (false == Enum.IsDefined(typeof(T), value))
                    {
                        Debug.LogError("Undefined " + value + "Value");
                    }
                }

                return (T)Enum.Parse(typeof(T), value);
            }
        }
    }
}
