/*
 * Shows or hides a blocking overlay object; OnBegin moves the element to the world origin and
 * starts with the block hidden.
 */
using Game;
using UnityEngine;

public class GUICashProcessBlock : GameGUIIElement
{
    public GameObject EXT_Block;

    public override void OnBegin()
    {
        transform.position = Vector3.zero;
    
        EXT_Block.SetActive(false);
    }

    public override void Show()
    {
        EXT_Block.SetActive(true);
    }
    
    public override void Hide()
    {
        EXT_Block.SetActive(false);
    }

    public override void OnUpdate()
    {
		
	}

    public override void OnEnd()
    {
       
    }
}
