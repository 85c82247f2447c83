/*
 * Holds short string keys for sound, attack and hit entries. It also defines a generic enum
 * iterator whose position lives in static fields shared by every caller of the same type.
 */
namespace Game
{
    public class TextKey
    {
        public const string SOUND = "snd";
        public const string ATTACK = "a";
        public const string HIT = "h";
    }

    public class EnumIterator<Type> where Type : struct
    {
        static System.Array m_array = null;
        static int m_offset;
        public static Type First(int start = 0)
        {
            m_offset = start;
            m_array = System.Enum.GetValues(typeof(Type));

            return (Type)m_array.GetValue(m_offset);
        }

        /// <summary>
        /// First must run before Next. Each call advances one value, and stepping past the last
        /// value makes GetValue throw.
        /// </summary>
        public static Type Next()
        {
            return (Type)m_array.GetValue(++m_offset);
        }
    }
}
