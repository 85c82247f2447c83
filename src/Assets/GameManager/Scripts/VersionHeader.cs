/*
 * Holds a patch's version names and its list of bundle entries, and compares dotted version
 * strings. Both comparisons parse each string into integers and treat missing parts as 0. They
 * return -1 when either string is empty or has a non-numeric part. CheckDownApkVersion compares
 * only the first two parts, while CheckHigherVersion compares all of them.
 */
using System;
using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// 패치 버전 헤더 ("1.0.3" 같은 점 버전).
    /// </summary>
    public class VersionHeader
    {
        /// <summary>
        /// 패치 파일(번들) 하나
        /// </summary>
        public class Entity
        {
            public string name;
            public int version;
            public uint CRCCode;
            public long fileSize;
        }

        List<Entity> m_list = new List<Entity>();

        public string VersionName { get; set; }
        public string OldVersionName { get; set; }

        public List<Entity> GetList()
        {
            return m_list;
        }

        /// <summary>
        /// 작은 파일부터 받도록 정렬
        /// </summary>
        public void SortLowFileSize()
        {
            // Sorts ascending by fileSize; entries of equal size get no guaranteed order.
            m_list.Sort((a, b) => a.fileSize.CompareTo(b.fileSize));
        }

        public string GetOldVersionName()
        {
            return string.IsNullOrEmpty(OldVersionName) ? VersionName : OldVersionName;
        }

        /// <summary>
        /// APK(앞 두 자리) 비교 : 0 같음, 1 서버가 높아 APK 를 새로 받아야 함, 2 클라이언트가 높음, -1 잘못된 버전
        /// </summary>
        public int CheckDownApkVersion(string clientVersion, string serverVersion)
        {
            int[] client = parse(clientVersion);
            int[] server = parse(serverVersion);
            if (client == null || server == null)
            {
                return -1;
            }
            for (int i = 0; i < 2; ++i)
            {
                int c = i < client.Length ? client[i] : 0;
                int s = i < server.Length ? server[i] : 0;
                // For example, client "1.2.9" against server "1.3.0" returns 1, because the second
                // part 3 > 2. Client "1.2" against server "1.2.5" returns 0, because the third
                // part is never compared.
                if (s > c) return 1;
                if (c > s) return 2;
            }
            return 0;
        }

        /// <summary>
        /// 전체 비교 : 0 같거나 서버가 높음, 1 클라이언트가 높음, -1 잘못된 버전
        /// </summary>
        public int CheckHigherVersion(string clientVersion, string serverVersion)
        {
            int[] client = parse(clientVersion);
            int[] server = parse(serverVersion);
            if (client == null || server == null)
            {
                return -1;
            }
            for (int i = 0; i < Math.Max(client.Length, server.Length); ++i)
            {
                int c = i < client.Length ? client[i] : 0;
                int s = i < server.Length ? server[i] : 0;
                if (c > s) return 1;
                // The first differing part decides. "1.0.3" against "1.0" pads the server with 0,
                // so 3 > 0 returns 1; "1.0" against "1.0.3" returns 0.
                if (s > c) return 0;
            }
            return 0;
        }

        static int[] parse(string version)
        {
            if (string.IsNullOrEmpty(version))
            {
                return null;
            }
            string[] parts = version.Split('.');
            int[] numbers = new int[parts.Length];
            for (int i = 0; i < parts.Length; ++i)
            {
                // Any part that isn't an int, such as the empty part in "1..2" or a "3b", makes
                // the whole version invalid.
                if (!int.TryParse(parts[i], out numbers[i]))
                {
                    return null;
                }
            }
            return numbers;
        }
    }
}
