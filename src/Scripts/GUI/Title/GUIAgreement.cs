/*
 * Terms-agreement screen with two scrollable provision texts and two check boxes. OnBegin fills
 * the text lists line by line from their labels, tags each check box with its index and clears all
 * checks. Each box click toggles one flag, and the confirm button is enabled only while every flag
 * is set. Confirming saves PROVISION_AGREE as 1, the key LogicTitle.IsProvision reads, and pops
 * the agreement state.
 */
using UnityEngine;
using System;

using Game;
using Game.GUI;
using Share;

public class GUIAgreement : GameGUIIElement
{
	public UITextList EXT_Text1;
	public UITextList EXT_Text2;
	public UILabel EXT_ProvisionText1;
    public UILabel EXT_ProvisionText2;
    public GameObject[] EXT_CheckBox;
	public UISprite[] EXT_Check;
	public UILabel EXT_TouchText;
	public UIButton EXT_ConfirmButton;
    /// <summary>
    /// One flag per check box; EXT_Check needs at least as many entries as this array.
    /// </summary>
    private bool[] m_check = new bool[2];
	
	public override void Show()
	{
		
	}
	
	public override void Hide()
	{
		
	}
	
	public override void OnBegin()
	{
        MyTrans.localPosition = Vector3.zero;
		for (int i = 0; i < EXT_CheckBox.Length; i++)
		{
			// All boxes share one click handler, so this index is how OnClickCheckBox tells which
			// box fired.
			var index = EXT_CheckBox[i].AddComponent<IntIndex>();
			index.Index = i;
		}

		SetActiveConfirmButton(false);

        string[] lines1 = EXT_ProvisionText1.text.Split('\n');
        for (int i = 0; i < lines1.Length; i++)
        {	
        	// Lines are added without a rebuild each; the Add below appends a blank line after
        	// them.
        	EXT_Text1.AddNoRebuild(lines1[i]);
        }
        EXT_Text1.Add(string.Empty);
        // A scroll value of 0 puts each list at its start.
        EXT_Text1.scrollBar.value = 0;

        string[] lines2 = EXT_ProvisionText2.text.Split('\n');
        for (int i = 0; i < lines2.Length; i++)
		{	
            EXT_Text2.AddNoRebuild(lines2[i]);
        }
        EXT_Text2.Add(string.Empty);
        EXT_Text2.scrollBar.value = 0;
        
        for (int i = 0; i < m_check.Length; i++)
		{
			m_check[i] = false;
			SetActiveCheckBox(i, false);
		}
	}

	public override void OnUpdate()
	{

	}

	public override void OnEnd()
	{
	
	}

	public void SetProvisionText1(string text)
	{
		EXT_Text1.Add(text);
	}
    public void SetProvisionText2(string text)
    {
        EXT_Text2.Add(text);
    }

	public void SetActiveCheckBox(int index, bool isActive)
	{
		EXT_Check[index].gameObject.SetActive(isActive);
	}

	public void SetActiveConfirmButton(bool isActive)
	{
		EXT_ConfirmButton.isEnabled = isActive;
	}

	public void OnClickCheckBox()
	{
		// UIButton.current is the button whose click is being handled, so this must be called from
		// a check box's click event.
		IntIndex index = UIButton.current.GetComponent<IntIndex>();
		Check(index.Index);
	}
	
	private void Check(int index)
	{
		bool checkState = !m_check[index];
		m_check[index] = checkState;
		
		SetActiveCheckBox(index, checkState);
		
		m_check[index] = checkState;
		
		// Stops at the first unchecked flag: {true,false} leaves confirm disabled, {true,true}
		// enables it.
		for (int i = 0; i < m_check.Length; i++)
		{
			if(m_check[i] == false)
			{
				SetActiveConfirmButton(false);
				return;
			}
		}

		SetActiveConfirmButton(true);
	}
	
	public void OnClickConfirom()
	{
		SaveData.Instance.SetInt("PROVISION_AGREE", 1);
		IManager<LogicManager>.Instance.PopGameLogic();
	}
}
