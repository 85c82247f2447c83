/*
 * Write-only setters push stage data into the assigned labels, sprites and widgets of one stage
 * entry; nothing can be read back.
 */
using UnityEngine;

namespace Game.Lobby
{
    internal class GUIStage : MonoBehaviour
{
	public UILabel EXT_StageLabel;
	
	public UILabel EXT_ReqLevel;
	
	public UILabel EXT_ReqSoul;
	
	public UISprite EXT_StageClear;
	
	public UIWidget EXT_Block;

    public UI2DSprite EXT_Icon;
    
    public UILabel EXT_WaveCount;

    public string Name
    {
        set
        {
            EXT_StageLabel.text = value;
        }
    }
    
    public bool IsClear
    {
        set
        {
            EXT_StageClear.gameObject.SetActive(value);
        }
    }
    
    public bool isEnabled
    {
        set
        {
            // The value is inverted: enabling the stage hides the blocking widget, and disabling
            // it shows the widget.
            EXT_Block.gameObject.SetActive(!value);
        }
    }

    public  Sprite Icon
    {
        set
        {
            EXT_Icon.sprite2D = value;
        }
    }
    
    public string WaveCount
    {
        set
        {
            EXT_WaveCount.text = value;
        }
    }
    
    public int ReqLevel
    {
        set
        {
            // Numbers are written with plain ToString, without formatting or separators.
            EXT_ReqLevel.text = value.ToString();
        }
    }
    
    public int ReqSoul
    {
        set
        {
            EXT_ReqSoul.text = value.ToString();
        }
    }
    public Color TintColor
    {
        set
        {
            // The tint goes to a UISprite on this same GameObject, which is looked up on every
            // set.
            var sp = GetComponent<UISprite>();
            sp.color = value;
        }
    }
};
}
