/*
 * Visual setup for a projectile: an animation path and name, an effect path, a hit effect name,
 * and min and max values for move time and height, keyed on Index.
 */
using System.Text;

namespace Game.Table
{
    public class Projectile : ITableItem
    {
        public int Index;
        public string AnimationPath = string.Empty;
        public string AnimationName = string.Empty;
        public string EffectPath = string.Empty;
        public string HitEffectName = string.Empty;
        
        public float MoveTimeMin;
        public float MoveTimeMax;
        public float YMin;
        public float YMax;

        /** キーコードを取得する */
        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(
                this.Index
            );
        }

        /** 生成 */
        public static ITableItem Parse(int column, ITableReader reader)
        {
            // Index is column 1. Columns 2 to 5 are the four strings, and columns 6 to 9 are the
            // floats in the order MoveTimeMin, MoveTimeMax, YMin, YMax.
            int index = 1;

            return new Projectile()
            {
                Index = reader.GetInt(column, index++),
                AnimationPath = reader.GetString(column, index++),
                AnimationName = reader.GetString(column, index++),
                EffectPath = reader.GetString(column, index++),
                HitEffectName = reader.GetString(column, index++),
                MoveTimeMin = reader.GetFloat(column, index++),
                MoveTimeMax = reader.GetFloat(column, index++),
                YMin = reader.GetFloat(column, index++),
                YMax = reader.GetFloat(column, index++),
            };
        }
    }
}
