using System;

using MagicArrows.YT.YTClasses.Core;
using MagicArrows.Classes.GarsaDex.Defines;
using MagicArrows.PSMobile;

namespace MagicArrows.Classes.Game
{
	/// <summary>
	/// 演出管理クラス.
	/// シングルトンクラス. Effects live in fixed slots and are drawn as text at their place.
	/// </summary>
	public class EffectManager : YTTask
	{
		public const int					EFFECT_MAX = 32;

		static private EffectManager		SharedInstance = new EffectManager();
		private EffectData[]				m_Effects = new EffectData[EFFECT_MAX];
		private bool						m_Drawed;

		static public EffectManager CreateTask ( YTTask pParentTask )
		{
			if ( pParentTask != null ) {
				SharedInstance.SetParent( pParentTask );
			}

			SharedInstance.ProcAfterCreateTask();

			return SharedInstance;
		}

		static public EffectManager GetSharedInstance ()
		{
			return SharedInstance;
		}

		/// <summary>
		/// Fills a free slot; with none free the effect is dropped. A link counter lasts as long as
		/// its link waits (param[1]), the level-up telop as long as play is held, the others a
		/// second.
		/// </summary>
		public void StartEffect ( EffectKind nKind, iXY Pos, int[] param )
		{
			int nIdx = Array.FindIndex( m_Effects, effect => !effect.bActive );
			if ( nIdx < 0 ) {
				return;
			}

			m_Effects[nIdx].bActive = true;
			m_Effects[nIdx].Kind = nKind;
			m_Effects[nIdx].Pos.x = Pos.x;
			m_Effects[nIdx].Pos.y = Pos.y;
			m_Effects[nIdx].Work = param;

			switch ( nKind ) {
			case EffectKind.EK_LinkCounter:
				m_Effects[nIdx].nAnimeTimer = param[1];
				break;
			case EffectKind.EK_LevelUpTelop:
				m_Effects[nIdx].nAnimeTimer = (int)GameDefine.LEVEL_UP_BLANK_TIME;
				break;
			default:
				m_Effects[nIdx].nAnimeTimer = GameDefine.FPS;
				break;
			}
		}

		public override bool Update ()
		{
			for ( int i = 0; i < EFFECT_MAX; ++i ) {
				if ( m_Effects[i].bActive && --m_Effects[i].nAnimeTimer <= 0 ) {
					m_Effects[i].bActive = false;
				}
			}

			return true;
		}

		/// <summary>
		/// The task tree is rendered twice a frame, so this draws on every other call.
		/// </summary>
		public override bool Render ()
		{
			m_Drawed = !m_Drawed;

			if ( !m_Drawed ) {
				return true;
			}

			foreach ( EffectData effect in m_Effects ) {
				if ( !effect.bActive ) {
					continue;
				}

				string text = null;
				switch ( effect.Kind ) {
				case EffectKind.EK_LinkCounter:
					text = effect.Work[0].ToString();
					break;
				case EffectKind.EK_ComboCounter:
					text = string.Format( "{0} COMBO", effect.Work[0] );
					break;
				case EffectKind.EK_OverLink:
					text = "OVER";
					break;
				case EffectKind.EK_LevelUpTelop:
					text = "LEVEL UP";
					break;
				}

				if ( text != null ) {
					GraphicFont.DrawString( (int)effect.Pos.x, (int)effect.Pos.y, text );
				}
			}

			return true;
		}
	}
}
