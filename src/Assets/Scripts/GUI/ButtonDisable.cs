/*
 * On Start, turns off the UIButton on this object, if it has one.
 */
using UnityEngine;

namespace Game.GUI
{
	class ButtonDisable : MonoBehaviour
	{
		void Awake()
		{
		}
		
		void Start()
		{
			UIButton button = gameObject.GetComponent<UIButton>();
			
			if(null == button)
				return;
			button.isEnabled = false;
		}
	}
}
