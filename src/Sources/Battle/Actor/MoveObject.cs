/*
 * Lets an ActorShape be moved by the TORROVEL.MoveObject base, passing on its game object and
 * every motion argument unchanged.
 */
using UnityEngine;

namespace Game.Renderer
{
    // 액터 모양(ActorShape)을 포물선으로 옮기는 TORROVEL.MoveObject.
    public class MoveObject : TORROVEL.MoveObject
    {
        public MoveObject(Game.Battle.ActorShape shape, float moveTime, float height, Vector2 start, Vector2 end, float dir = 1.0f)
            : base(shape.gameObject, moveTime, height, start, end, dir)
        {
        }
    }
}
