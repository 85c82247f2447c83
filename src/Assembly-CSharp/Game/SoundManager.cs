/*
 * Holds inspector-set sound groups of clips and a channel count, plus a clip lookup by string and
 * a list of audio sources.
 */
using UnityEngine;
using System.Collections.Generic;
using TORROVEL;

namespace Game
{
	[System.Serializable]
	public class SoundGroup
	{
		public AudioClip[] Clips;
	}
	
	public class SoundManager : SingleMonoBehaviour<SoundManager>
	{ 
        public SoundGroup[] Groups;
        public int Channel = 6;
	
		private Dictionary<string, AudioClip> m_clips = new Dictionary<string, AudioClip>();
		private List<AudioSource> m_sources = new List<AudioSource>();
    }
}
