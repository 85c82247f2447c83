/*
 * Shows floating damage numbers over actors using pooled text objects. Show requests one pooled
 * object per value and queues it with a start time staggered by EXT_TimeTurm. FixedUpdate starts
 * each entry's HUDText once its start time arrives and returns the object to the pool after
 * EXT_TimeLength. The curve and gradient of each number come from the DamageProperty registered
 * for its damage type in OnBegin. OnBegin also creates the pool, so it must run before Show.
 */
using UnityEngine;
using Game.Battle;
using Game.User;
using System.Collections.Generic;
using Game.GUI;

namespace Game.Battle
{
    /// <summary>
    /// 데미지 숫자 GUI 클래스
    /// </summary>
    public class GUIDamageNumbers : GameGUIIElement
    {
        /// <summary>
        /// One queued number: when it starts, which pooled object shows it, its text and style, and
        /// whether its HUDText has been started yet.
        /// </summary>
        public class Damage
        {
            public float StartTime;
            public GameObject ComboObject;
            public string Text;
            public Color Color;
            public bool IsStart;
            public DamageProperty Property;
            public GameObject EffectObject;
        }

        public DamageProperty EXT_NormalProperty;
        public DamageProperty EXT_PlusProperty;
        public DamageProperty EXT_MinusProperty;
        public DamageProperty EXT_DotDamage;
        public DamageProperty EXT_CriticalProperty;
        public DamageProperty EXT_HealProperty;
        public DamageProperty EXT_SPProperty;
        public DamageProperty EXT_GuardProperty;

        public GameObject EXT_DamageTextPrefab;
        public GameObject EXT_Critical;

        public float EXT_TimeLength = 1.3f;
        public float EXT_TimeTurm = 0.2f;
        public float EXT_Scale = 0.8f;

        /// <summary>
        /// Entries waiting to start or still showing; each holds its pooled ComboObject until
        /// FixedUpdate returns it.
        /// </summary>
        private List<Damage> m_damageList = new List<Damage>();
        private TORROVEL.PrefabPool m_pool;
        /// <summary>
        /// Style per damage type, indexed by the enum's integer value, so every E_DamageType used
        /// must cast into the range 0 to 7.
        /// </summary>
        private DamageProperty[] m_properties = new DamageProperty[8];

        public override void OnBegin()
        {
            // The pool's callbacks parent new objects under this element and clear their follow
            // target when they are returned.
            m_pool = new TORROVEL.PrefabPool(EXT_DamageTextPrefab, CreateProcedure, RequestProcedure, ReturnProcedure, false);

            setDamageProperty(E_DamageType.NORMAL, EXT_NormalProperty);
            setDamageProperty(E_DamageType.PLUS, EXT_PlusProperty);
            setDamageProperty(E_DamageType.MINUS, EXT_MinusProperty);
            setDamageProperty(E_DamageType.DOT, EXT_DotDamage);
            setDamageProperty(E_DamageType.CRITICAL, EXT_CriticalProperty);
            setDamageProperty(E_DamageType.HEAL, EXT_HealProperty);
            setDamageProperty(E_DamageType.SP, EXT_SPProperty);
            setDamageProperty(E_DamageType.GUARD, EXT_GuardProperty);
        }

        public override void OnUpdate()
        {

        }

        void FixedUpdate()
        {
            if (m_damageList.Count <= 0) return;
            List<Damage> removeList = new List<Damage>();

            for (int i=0;i<m_damageList.Count;i++)
            {
                Damage data = m_damageList[i];
                float deltaTime = Time.time - data.StartTime;

                // Entries whose staggered start lies in the future are skipped this step.
                if (deltaTime < 0.0f)
                    continue;

                // Starting happens once per entry: the HUDText gets the type's curve and gradient,
                // then the text with the critical effect object, which stays null for non-critical
                // hits.
                if (data.IsStart == false)
                {
                    HUDText hudText = data.ComboObject.GetComponent<HUDText>();
                    hudText.scaleCurve = data.Property.ScaleCurve;
                    hudText.gradientTop = data.Property.TopColor;
                    hudText.gradienBottom = data.Property.BottomColor;
                    hudText.Add(data.Text, Color.white, 0.2f, data.EffectObject);
                    data.IsStart = true;
                }

                // Lifetime counts from the entry's own start: with EXT_TimeLength 1.3, an entry
                // started at 2.0 s is removed at the first step at or after 3.3 s.
                float ratio = deltaTime / EXT_TimeLength;

                if (ratio >= 1.0f)
                {
                    removeList.Add(data);
                }
            }

            // Removal runs in a second pass so m_damageList is not changed while the first loop
            // walks it; each object goes back to the pool before its entry is dropped.
            for (int i=0;i<removeList.Count;i++)
            {
                m_pool.Return(removeList[i].ComboObject);
                m_damageList.Remove(removeList[i]);
            }

            removeList.Clear();
        }

        public override void OnEnd()
        {
            
        }

        /// <summary>
        /// 공격 데미지 표시
        /// </summary>
        public void Show(Actor follow, int[] damage, Vector2 position, E_DamageType damageType, bool IsCritical = false)
        {
            // One pooled object per value: with EXT_TimeTurm 0.2 and three values shown at time
            // 5.0, the start times are 5.0, 5.2 and 5.4.
            for (int i=0;i<damage.Length;i++)
            {
                GameObject obj = m_pool.Request();
                Damage data = new Damage();
                data.StartTime = Time.time + i * EXT_TimeTurm;
                data.ComboObject = obj;
                data.IsStart = false;
                data.Text = damage[i].ToString();
                data.Property = getDamageProperty(damageType);

                if (IsCritical == true)
                    data.EffectObject = EXT_Critical;

                obj.transform.localScale = Vector3.one * EXT_Scale;

                FollowTarget follower = obj.GetComponent<FollowTarget>();
                // A null actor gives no target and a zero vertical offset; otherwise the follower
                // tracks the actor's current view, offset by the height of its bound.
                follower.Target = (follow == null) ? null : follow.View.Current.transform;
                follower.RevisionY = (follow == null) ? 0.0f : follow.View.GetBound().y;

                follower.Update();

                m_damageList.Add(data);
            }
        }
        
        /// <summary>
        /// Runs for each newly created pooled object, giving it this element's layer and parent and
        /// the game and UI cameras its follower uses.
        /// </summary>
        private void CreateProcedure(GameObject obj)
        {
            obj.layer = this.gameObject.layer;
            obj.transform.parent = transform;
            FollowTarget follower = obj.GetComponent<FollowTarget>();
            follower.GameCamera = SceneBase.Instance.GameViewCamera;
            follower.UICamera = SceneBase.Instance.UIViewCamera;
        }

        private void RequestProcedure(GameObject obj) {}

        /// <summary>
        /// Clears the follow target so an object sitting in the pool no longer tracks an actor.
        /// </summary>
        private void ReturnProcedure(GameObject obj)
        {
            FollowTarget follower = obj.GetComponent<FollowTarget>();
            follower.Target = null;
        }

        private void setDamageProperty(E_DamageType damageType, DamageProperty property)
        {
            m_properties[(int)damageType] = property;
        }

        private DamageProperty getDamageProperty(E_DamageType damageType)
        {
            return m_properties[(int)damageType];
        }
    }
}
