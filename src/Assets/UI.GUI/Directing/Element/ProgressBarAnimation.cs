/*
 * Directing element that activates a progress bar and fills it linearly from a start value to a
 * target value over endTime seconds of scaled frame time. It also plays a sound whose pitch is
 * adjusted so the clip spans the fill.
 */
using UnityEngine;

namespace Game.Directing
{
    using Sound;

	public class ProgressBarAnimation : IElement
	{
		UIProgressBar m_progressObject;

		float m_moveTime;

		bool m_IsStart = false;

		float m_start;
		float m_target;

		float m_endtime;
		float m_timer;

        string mSoundPath = string.Empty;

		public ProgressBarAnimation(UIProgressBar prgressObject, float start, float target, float endTime, string soundPath )
		{
			m_progressObject = prgressObject;
			m_start = start;
			m_target = target;
			m_endtime = endTime;
            mSoundPath = soundPath;
		}

		public override void OnCreate()
		{
	
		}

		public override void OnBegin()
		{
			m_progressObject.gameObject.SetActive(true);
			m_progressObject.value = m_start;
			m_timer = 0.0f;

			AudioClip clip = Player.GetAudioClip(mSoundPath);

			if(clip != null)
			{
				float pitch = 1.0f;
				if(clip.length != m_endtime )
				{
					// e.g. a 2 s clip with endTime 1 and timeScale 1 gives pitch 2; if the clip
					// length already equals endTime, pitch stays 1.
					pitch = (clip.length) / ( m_endtime * Time.timeScale);
				}

                IManager<Game.Sound.Manager>.Instance.PlaySound_L(clip, pitch);
			}

		}

		public override void OnEnd()
		{
            
		}

		public override IElement.E_Result OnUpdate()
		{
    
			if(m_timer > m_endtime)
			{
				m_progressObject.value = m_target;
				return IElement.E_Result.End;
			}

			// The value is written before the timer advances, so the first frame shows the start;
			// e.g. start 0.2, target 0.8, endTime 1 and timer 0.5 give 0.5. The step ends on the
			// first frame the timer exceeds endTime, snapping to the target.
			m_progressObject.value = m_start + (m_target-m_start) * m_timer / m_endtime;

			m_timer += Time.deltaTime;

			return IElement.E_Result.Progress;
		}
	}
}
