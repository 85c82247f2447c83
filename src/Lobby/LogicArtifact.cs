using Game.Lobby;
using Game.Server;
using Game.Table;
using Game.User;


using UnityEngine;

using Share;
using Share.Network;
public class LogicArtifact : GameLogicIElement
{
    GUIArtifact m_artifact;
    GUIMixArtifact m_maxartifact;
    GUIFormation m_formation;
    public LogicArtifact()
    {
        MyLogicState = LogicState.Artifact;
    }

    public override void OnBegin()
    {
        m_artifact = this.GetGUIElement<GUIArtifact>(-1, string.Empty);   //일련의 과정이 있다면 dependence 만들기, nState, nEvent 없는건 ...

        m_maxartifact = this.GetGUIElement<GUIMixArtifact>(-1, string.Empty);   //일련의 과정이 있다면 dependence 만들기, nState, nEvent 없는건 ...

        m_formation = this.GetGUIElement<GUIFormation>(-1, string.Empty);   //일련의 과정이 있다면 dependence 만들기, nState, nEvent 없는건 ...

        m_artifact.OnArtifact();
    }

    public override void OnEnd()
    {
        RemoveGUIElement();
    }
    
    public void Refresh()
    {
        m_artifact.RefreshShow();

        m_formation.SetBatchArtifact();
        m_formation.RefreshArtifactFormation(false);
    }
}
