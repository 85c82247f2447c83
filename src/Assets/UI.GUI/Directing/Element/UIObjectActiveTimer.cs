/*
 * Directing element that keeps a UI object hidden, then after endTime seconds of scaled frame time
 * shows it and plays a sound.
 */
using UnityEngine;

namespace Game.Directing 
{
    using Sound;

    public class UIObjectActiveTimer : IElement
	{
		GameObject m_Object;

		float m_moveTime;

		bool m_IsStart = false;

		float m_endtime;
		float m_timer;

        string mSoundPath = string.Empty;

		public UIObjectActiveTimer(GameObject _object,float endTime, string soundPath )
		{
			m_Object = _object;
			m_endtime = endTime;
			// Hidden from construction, before the element starts.
			m_Object.SetActive(false);

            mSoundPath = soundPath;
		}

		public override void OnCreate()
		{

		}

		public override void OnBegin()
		{
			m_Object.SetActive(false);

		}

		public override void OnEnd()
		{

		}

		public override IElement.E_Result OnUpdate()
		{

			if(m_timer > m_endtime)
			{
				// The sound plays only if the object is still inactive, so nothing plays if
				// something else has already shown it.
				if (!m_Object.activeSelf)
				{
                    AudioClip clip = Player.GetAudioClip(mSoundPath);
                    if (clip != null)
                        IManager<Game.Sound.Manager>.Instance.PlaySound(clip);
                }
                m_Object.SetActive(true);

				return IElement.E_Result.End;
			}
			
			// The timer advances after the check and the comparison is strict, so an endTime of 0
			// still waits one frame and ends on the second update.
			m_timer += Time.deltaTime;

			return IElement.E_Result.Progress;
		}
	}
}
