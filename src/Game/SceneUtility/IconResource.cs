/*
 * Builds icon materials, textures and sprites from asset paths or from table rows. GetItemIconPath
 * turns a reward type and index into an asset path, GetTexture loads it, and CreateIconSprite
 * wraps it with SpriteResource.Generate. Skill and formation icons take their paths from the
 * UnitSkill and TeamBatch tables instead. Each loader except CreateIconSprite(type, index) catches
 * any exception, logs it with the path or index and returns null, so callers check for null.
 */
using Debug = UnityEngine.Debug;
namespace Game.SceneUtility
{
    /// <summary>
    /// 아이콘.
    /// </summary>
    public class IconResource
    {
        /// <summary>
        /// 아이콘 재질을 생성합니다.
        /// </summary>
        /// <param name="path"> path </param>
        public static UnityEngine.Material CreateIconMaterial(string iconPath)
        {
            try
            {
                var icon = IManager<AssetManager>.Instance.Load<UnityEngine.Material>(iconPath);
                // Returns the loaded material as is, or null when the load yields null or throws.
                if (null == icon) { return null; }
                return icon;
            }
            catch (System.Exception e)
            {
                Debug.LogError("IconResource CreateIconMaterial Error : " + e.Message + iconPath);
            }

            return null;
        }

        /// <summary>
        /// 아이콘 스프라이트를 생성합니다.
        /// </summary>
        /// <param name="path"> path </param>
        public static UnityEngine.Sprite CreateIconSprite(string iconPath)
        {
            try
            {
                // The asset is loaded as a Texture2D and wrapped into a sprite covering the whole
                // texture.
                var icon = IManager<AssetManager>.Instance.Load<UnityEngine.Texture2D>(iconPath);
                if (null == icon) { return null; }
                return SpriteResource.Generate(icon);
            }
            catch (System.Exception e)
            {
                Debug.LogError("IconResource CreateIconSprite Error : " + e.Message + iconPath);
            }

            return null;
        }

        public static UnityEngine.Texture2D GetTexture(Share.E_Type type, int index)
        {
            try
            {
                // Index 0 returns null without any table lookup or load.
                if (index == 0) { return null; }

                string iconPath = GetItemIconPath(type, index);

                // Exceptions from the table lookups inside GetItemIconPath, as well as from the
                // load, are caught below and logged with the index.
                return IManager<AssetManager>.Instance.Load<UnityEngine.Texture2D>(iconPath);
            }
            catch (System.Exception e)
            {
                Debug.LogError("IconResource GetTexture Error: " + e.Message + index);
            }
            return null;
        }

        /// <summary>
        /// 아이템 아이콘을 생성합니다.
        /// </summary>
        /// <param name="type"> 타입 </param>
        /// <param name="index"> index </param>
        public static UnityEngine.Sprite CreateIconSprite(Share.E_Type type, int index)
        {
            // Index 0 is checked here as well as in GetTexture. A null texture, including one
            // after a caught error, yields null.
            if (index == 0) { return null; }

            var texture = GetTexture(type, index);
            if (null == texture) { return null; }
            return SpriteResource.Generate(texture);
        }

        /// <summary>
        /// 스킬 아이콘을 생성합니다.
        /// </summary>
        /// <param name="index"> 인덱스 </param>
        public static UnityEngine.Sprite CreateSkillIconSprite(int index)
        {
            try
            {
                if (index == 0) { return null; }

                // The icon path comes from the UnitSkill row fetched with index and 0. If the row
                // can't be read, the exception is caught below and null is returned.
                string iconPath = Game.Table.Manager.Get<Game.Table.UnitSkill>(index, 0).SkillIcon;

                var icon = IManager<AssetManager>.Instance.Load<UnityEngine.Texture2D>(iconPath);
                if (null == icon)
                {
                    return null;
                }

                return SpriteResource.Generate(icon);
            }
            catch (System.Exception e)
            {
                Debug.LogError("IconResource CreateSkillIconSprite Error : " + e.Message + index);
            }

            return null;
        }

        public static UnityEngine.Sprite CreateFormationIconSprite(int index)
        {
            try
            {
                // Unlike the skill icon, index 0 is not filtered out and goes straight to the
                // TeamBatch lookup.
                string iconPath = Game.Table.Manager.Get<Game.Table.TeamBatch>(index).IconPath;
                var icon = IManager<AssetManager>.Instance.Load<UnityEngine.Texture2D>(iconPath);
                if (null == icon)
                {
                    return null;
                }

                return SpriteResource.Generate(icon);
            }
            catch (System.Exception e)
            {
                Debug.LogError("IconResource CreateFormationIconSprite  Error : " + e.Message + index);
            }

            return null;
        }

        /// <summary>
        /// 해당 아이템타입에 적합한 아이템 아이콘 경로를 반환합니다.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static string GetItemIconPath(Share.E_Type type, int index)
        {
            // DRADEREX reads the unit's FaceName and returns empty for a missing row. MATERIAL and
            // both EGGROOM types read the Item row's IconName without a null check. PLUGIN returns
            // a fixed name, and MONEY, CARAT and STAGESTAMINA return fixed asset paths. EGG and
            // any other type return an empty string.
            switch (type)
            {
                case Share.E_Type.DRADEREX:
                    {
                        var unitTable = Game.Table.Manager.Get<Table.Unit>(index);
                        if (unitTable == null) { return string.Empty; }
                        return unitTable.FaceName;
                    }

                case Share.E_Type.EGG:
                    {
                        return string.Empty;
                    }

                case Share.E_Type.MATERIAL:
                    {
                        var itemTable = Game.Table.Manager.Get<Table.Item>(index);
                        return itemTable.IconName;
                    }

                case Share.E_Type.PLUGIN:
                    {
                        return "Plugin";
                    }

                case Share.E_Type.EGGROOM_TIME:
                    {
                        return Table.Manager.Get<Table.Item>(index).IconName;
                    }
                case Share.E_Type.EGGROOM_OVERPERCENT:
                    {
                        return Table.Manager.Get<Table.Item>(index).IconName;
                    }

                case Share.E_Type.MONEY:
                    {
                        return "Data/GUI/Icon/Common/popup_digigold_icon_s.png";
                    }

                case Share.E_Type.CARAT:
                    {
                        return "Data/GUI/Icon/Common/popup_digicapsule_icon_s.png";
                    }
                case Share.E_Type.STAGESTAMINA:
                    {
                        return "Data/GUI/Icon/Common/popup_digisoul_icon_s.png";
                    }
            }

            return string.Empty;
        }



        public static string GetItemIconCount(Share.E_Type type, int index)
        {
            // For MONEY and CARAT the index argument is the amount itself, so (MONEY, 500) gives
            // "500"; every other type gives an empty string.
            switch (type)
            {
                case Share.E_Type.MONEY:
                case Share.E_Type.CARAT:
                    {
                        return index.ToString();
                    }
            }

            return string.Empty;
        }
    }
}
