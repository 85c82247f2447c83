/*
 * Loads materials and textures through AssetManager and wraps textures into sprites. Every sprite
 * path ends in Generate(texture, width, height), which uses the given size as the source rectangle
 * from the texture's origin. It places the pivot a quarter of the way in from the bottom-left
 * corner. GetGradeSprite separately maps a grade to a star sprite name.
 */
using Debug = UnityEngine.Debug;
namespace Game.SceneUtility
{
    public class SpriteResource
    {
        public static UnityEngine.Material CreateMaterial(string Path)
        {
            UnityEngine.Material _View = null;

            try
            {
                // A failed load is logged with the path and leaves _View null.
                _View = IManager<AssetManager>.Instance.Load<UnityEngine.Material>(Path);
            }
            catch (System.Exception e)
            {
                Debug.LogError("SpriteResource CreateMaterial Error : " + e.Message + Path);
            }

            return _View;
        }

        public static UnityEngine.Sprite CreateMaterialSprite(string Path)
        {
            UnityEngine.Material _View = null;

            try
            {
                _View = IManager<AssetManager>.Instance.Load<UnityEngine.Material>(Path);
            }
            catch (System.Exception e)
            {
                Debug.LogError("SpriteResource CreateMaterialSprite Error : " + e.Message + Path);
            }

            if (_View == null) { return null; }

            // Only the material's _MainTex is used, and it must be a Texture2D; any other texture
            // type gives null.
            UnityEngine.Texture2D _Texture = _View.GetTexture("_MainTex") as UnityEngine.Texture2D;
            if (_Texture == null) { return null; }

            return Generate(_Texture, _Texture.width, _Texture.height);
        }

        public static UnityEngine.Texture2D GenerateT(string path)
        {
            // This load has no exception handling, unlike CreateMaterial.
            UnityEngine.Texture2D _View = IManager<AssetManager>.Instance.Load<UnityEngine.Texture2D>(path);

            return _View;
        }

        public static UnityEngine.Sprite Generate(string path)
        {
            UnityEngine.Texture2D _Texture = IManager<AssetManager>.Instance.Load<UnityEngine.Texture2D>(path);

            if (null == _Texture)
            {
                return null;
            }

            return Generate(_Texture, _Texture.width, _Texture.height);
        }

        public static UnityEngine.Sprite Generate(UnityEngine.Texture2D texture)
        {
            return Generate(texture, texture.width, texture.height);
        }

        public static UnityEngine.Sprite Generate(UnityEngine.Texture2D texture, float width, float height)
        {
            if (null == texture) { return null; }

            // Passing the texture's own size, as the overloads above do, makes the sprite cover
            // the whole texture; a 256 by 128 texture gives a rect from (0,0) to (256,128).
            UnityEngine.Rect rect = new UnityEngine.Rect(0f, 0f, (float)width, (float)height);
            return UnityEngine.Sprite.Create(texture, rect, new UnityEngine.Vector2(0.25f, 0.25f));
        }

        public static string GetGradeSprite(E_DraderexGrade grade)
        {
            string str = string.Empty;
            // PERFECT, FINALITY and SPECIAL all map to "star_05", and a grade without a case gives
            // an empty string.
            switch (grade)
            {
                case E_DraderexGrade.CHILD:
                    str = "star_01";
                    break;
                case E_DraderexGrade.CHILDHOOD:
                    str = "star_02";
                    break;
                case E_DraderexGrade.GROWTH:
                    str = "star_03";
                    break;
                case E_DraderexGrade.MATURE:
                    str = "star_04";
                    break;
                case E_DraderexGrade.PERFECT:
                    str = "star_05";
                    break;
                case E_DraderexGrade.FINALITY:
                    str = "star_05";
                    break;
                case E_DraderexGrade.SPECIAL:
                    str = "star_05";
                    break;
            }
            return str;
        }
    }
}
