/*
 * Gives one shared instance of T, built with its parameterless constructor on the first read of
 * Instance and reused after that.
 */
namespace TORROVEL
{
    /// <summary>
    /// 처음 쓸 때 만들어지는 하나뿐인 객체.
    /// </summary>
    public class SingleStatic<T> where T : class, new()
    {
        private static T m_instance = null;

        public static T Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new T();
                }
                return m_instance;
            }
        }
    }
}
