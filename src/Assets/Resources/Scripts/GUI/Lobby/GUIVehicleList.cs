/*
 * Shows the vehicle collection as pooled list items under a grid. OnBegin registers the item pool,
 * whose creation callback adds an IntIndex, then hides the panel, recenters it and caches the
 * events component. AddVehicle takes a pooled slot and fills its name, image, owned or not-owned
 * text and colour, and disabled overlay. ClearVehicle hands the grid's children back to the pool.
 */
using UnityEngine;
using System;
using Game.Table;
using Game.SceneUtility;
using Game.GUI;

namespace Game.Lobby
{
    public class GUIVehicleList : GameGUIIElement
    {
        public const int VEHICLEITEMLIST_POOL = 0;

        public GameObject EXT_VehicleListItemPrefab;
        public GameObject EXT_VehicleList;
        public UIGrid EXT_VehicleListGrid;

        private GUIVehicleListEvents m_events;

        public override void OnBegin()
        {
            // The pool must be registered here before any AddVehicle call, because Request uses
            // this pool id.
            UIPool.Pooling(VEHICLEITEMLIST_POOL,
                            EXT_VehicleListItemPrefab,
                            onSettingVehicleItem,
                            autoActivate: true);

            Hide();

            gameObject.transform.localPosition = Vector3.zero;

            m_events = GetComponent<GUIVehicleListEvents>();
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
        }

        public void AddVehicle(Vehicle vehicle, bool isCarry)
        {
            GameObject slot = UIPool.Request(VEHICLEITEMLIST_POOL);
            slot.transform.parent = EXT_VehicleListGrid.transform;

            var _Index = slot.GetComponent<IntIndex>();
            // The vehicle's table index is stored on the IntIndex that onSettingVehicleItem added
            // when the pool created the slot.
            _Index.Index = vehicle.Index;

            GUIVehicleListItem Item = slot.GetComponent<GUIVehicleListItem>();

            // 이름
            Item.EXT_VehicleName.text = GameText.GetText(vehicle.StringIndex);

            // 이미지
            Item.EXT_VehicleImage.sprite2D = SpriteResource.Generate(vehicle.UIImagePath);

            // Button
            UIButton button = Item.EXT_Button;
            // Clearing drops handlers left from an earlier use of the pooled slot, and nothing is
            // added back here.
            button.onClick.Clear();

            // 보유중인지 알려주는 정보를 표기함 + 비 보유 중일 시에는 Disable 이미지를 장착시킴
            if (isCarry)
            {
                // "획득함" 텍스트
                Item.EXT_VehicleState.text = GameText.GetText(58001);
                Item.EXT_VehicleState.color = Color.black;

                // 비 보유 시 Disable 이미지 셋 Inactive
                Item.EXT_Disable.gameObject.SetActive(false);
            }
            // 이하의 경우면 비 보유 중
            else
            {
                // "미획득" 텍스트
                Item.EXT_VehicleState.text = GameText.GetText(58002);
                Item.EXT_VehicleState.color = Color.red;

                // 비 보유 시 Disable 이미지 셋 Active
                Item.EXT_Disable.gameObject.SetActive(true);
            }

            // Scale is set after reparenting, because changing the parent keeps the world scale.
            slot.transform.localScale = Vector3.one;
        }

        public void ClearVehicle()
        {
            // Walks the grid's children by index and hands each one to UIPool.Return.
            for (int i = 0; i < EXT_VehicleListGrid.transform.childCount; i++)
            {
                Transform itemTransform = EXT_VehicleListGrid.transform.GetChild(i);

                UIPool.Return(VEHICLEITEMLIST_POOL, itemTransform.gameObject);
            }
        }

        private void onSettingVehicleItem(GameObject obj)
        {
            obj.AddComponent<IntIndex>();
        }
    }
}
