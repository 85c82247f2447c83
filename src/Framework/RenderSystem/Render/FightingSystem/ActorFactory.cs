/*
 * Builds a battle Actor from a unit: it clones the prefab, loads the unit's skeleton into
 * ActorShape and places it using the formation batch data. It then attaches formation influence,
 * the fixed set of combat elements and a buff-effect observer.
 */
using UnityEngine;
using Share;
using Game.Table;

namespace Game.Battle
{
    // 배틀 액터 만들기: 프리팹을 복제해 스켈레톤을 읽고, 진형 위치에 놓고, 구성 요소(Status, Skill...)를 붙인다.
    public static class ActorFactory
    {
        public static Actor Create(Const_GameMode.E_GameMode mode, GameObject layer, E_ActorType actorType, Game.User.DraderexItem unitBase,
            GameObject prefab, E_Direction direction, TeamBatch batchData, int index, float offset, int formationType, int formationLevel)
        {
            GameObject obj = Object.Instantiate<GameObject>(prefab);
            // The name joins actor type, slot index and unit index, such as type_2_105 for slot 2
            // of unit 105.
            obj.name = string.Format("{0}_{1}_{2}", actorType, index, unitBase.Data.Index);
            if (layer != null)
                obj.transform.parent = layer.transform;

            ActorShape shape = obj.GetComponent<ActorShape>();
            // An ActorShape or ActorBuffEffect already on the prefab is reused; one is added only
            // when missing.
            if (shape == null)
                shape = obj.AddComponent<ActorShape>();
            shape.Load(IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(unitBase.Data.UnitPath));

            // 아군은 왼쪽, 적은 오른쪽: 진형의 x 를 바라보는 쪽 반대로 놓는다.
            float side = direction == E_Direction.RIGHT ? -1.0f : 1.0f;
            // For example, facing RIGHT with Xpos 1.5 and offset 2 gives x = -3; y comes straight
            // from Ypos and z stays 0.
            shape.Position = new Vector3(side * batchData.Xpos[index] * offset, batchData.Ypos[index], 0.0f);

            Actor actor = new Actor(GameText.GetText(unitBase.Data.NameStringIndex), actorType, unitBase, obj, shape, direction);

            Formation formation = Table.Manager.Get<Formation>(formationType, formationLevel);
            // Formation influence is added only when the table has an entry for this type and
            // level, and the influence is told whether this slot is in the front row.
            if (formation != null)
            {
                FormationInfluence influence = actor.AddElement<FormationInfluence>();
                influence.SetFormation(formation, batchData.Position[index] == TeamBatch.UnitPosition.FRONT);
            }

            actor.AddElement<PassiveSkill>();
            actor.AddElement<SkillOption>();
            actor.AddElement<Buff>();
            actor.AddElement<Status>();
            actor.AddElement<Skill>();
            actor.AddElement<HitState>();
            actor.AddElement<AnimationControl>();
            actor.AddElement<ActionControl>();
            actor.AddElement<TargetControl>();
            actor.AddElement<MotionControl>();

            ActorBuffEffect buffEffect = obj.GetComponent<ActorBuffEffect>();
            if (buffEffect == null)
                buffEffect = obj.AddComponent<ActorBuffEffect>();
            actor.Observer.AddObserver(buffEffect);

            return actor;
        }
    }
}
