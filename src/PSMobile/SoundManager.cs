/*
 * Keeps sound effects and one background music track behind static methods. Each effect is loaded
 * once per key with its own cached player and is played by key. CreateBGM replaces the music track
 * as a whole, and the track is then played or stopped. The master volume reaches the music player
 * at once and reaches an effect player each time that effect plays.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core.Audio;

namespace MagicArrows.PSMobile
{
	public class SoundManager
	{
		// Sound-Cache
		private static Dictionary<string,Sound> m_SoundCache = new Dictionary<string, Sound>();

		// SoundPlayer-Cache
		private static Dictionary<string,SoundPlayer> m_SoundPlayerCache = new Dictionary<string, SoundPlayer>();

		// B-GM
		private static Bgm 			m_BGM;
		private static BgmPlayer	m_BGMPlayer;

		// MasterVolume
		private static float		m_MasterVolume = 1.0f;
		private static string		m_BgmFilePath;
		private static bool			m_BGMPlaying;

		// Add sound-effect to Sound-Cache
		public static void AddSoundEffect( string hash_key, string filename )
		{
			// A repeated key keeps the first file and ignores the new filename.
			if( !m_SoundCache.ContainsKey(hash_key) )
			{
				m_SoundCache[hash_key]       = new Sound( filename );
				m_SoundPlayerCache[hash_key] = m_SoundCache[hash_key].CreatePlayer();
			}
		}

		// Play-Sound
		public static void PlaySoundEffet( string hash_key )
		{
			// An unknown key throws KeyNotFoundException from the dictionary.
			m_SoundPlayerCache[hash_key].Volume = m_MasterVolume;
			m_SoundPlayerCache[hash_key].Play();
		}

		// Create BGM
		public static void CreateBGM( string filename )
		{
			// Stop now-played-BGM and clear
			if( m_BGM != null )
			{
				// The old player and track are stopped and disposed before being replaced, so only
				// one track is held at a time.
				m_BGMPlayer.Stop();
				m_BGMPlayer.Dispose();
				m_BGM.Dispose();
			}

			m_BgmFilePath	= filename;
			m_BGM 			= new Bgm( filename );
			m_BGMPlayer		= m_BGM.CreatePlayer();
			m_BGMPlayer.Volume  = m_MasterVolume;
			// A new track counts as not playing until PlayBGM runs.
			m_BGMPlaying	= false;
		}

		// Play BGM
		public static void PlayBGM( bool loop )
		{
			m_BGMPlayer.Loop = loop;
			m_BGMPlayer.Play();
			m_BGMPlaying = true;
		}

		// Stop BGM
		public static void StopBGM()
		{
			if( m_BGMPlayer != null )
			{
				m_BGMPlayer.Stop();
			}
			m_BGMPlaying = false;
		}

		// Play ?
		public static bool IsBGMPlay( string filename )
		{
			// Before any CreateBGM there is no path, and no BGM plays.
			if( m_BgmFilePath != null && m_BgmFilePath.CompareTo(filename) == 0 )
			{
				// Reports the playing flag only for the file last given to CreateBGM; any other
				// name gives false.
				return m_BGMPlaying;
			}
			return false;
		}

		// Set MasterVolume
		public static void SetMasterVolume( float vol )
		{
			m_MasterVolume = vol;

			if( m_BGMPlayer != null )
			{
				m_BGMPlayer.Volume = m_MasterVolume;
			}
		}

		// pause all
		public static void PauseAllSound()
		{
		}

		// unpause all
		public static void UnpauseAllSound()
		{
		}

		// stop all
		public static void StopAllSound()
		{
			// Only the music is stopped; effect players are left as they are.
			if( m_BGMPlayer != null )
			{
				m_BGMPlayer.Stop();
			}
		}
	}
}
