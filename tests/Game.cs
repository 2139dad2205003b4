using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.GameEngine2D;
using MagicArrows.Classes.Game;
using MagicArrows.Classes.GarsaDex.GameMain;
using MagicArrows.PSMobile;
using MagicArrows.YT.YTClasses.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MagicArrows.Tests
{
	/// <summary>
	/// The game is static singletons, so one boot serves every test. Frames step as AppMain.Main
	/// steps them, and touches reach the game through the stand-in's standard input, one line a
	/// frame, as on a run.
	/// </summary>
	public static class Game
	{
		private class Script : TextReader
		{
			public override string ReadLine()
			{
				return s_Lines.Count > 0 ? s_Lines.Dequeue() : "";
			}
		}

		private static readonly Queue<string> s_Lines = new Queue<string>();
		private static readonly MethodInfo s_Update = typeof(AppMain).GetMethod("Update", BindingFlags.NonPublic | BindingFlags.Static);

		public static readonly int SplashFrames;
		public static readonly bool MainMenuAfterSplash;
		public static readonly bool OpeningBgmAfterSplash;
		public static readonly bool OpeningBgmBeforeBoot;

		static Game()
		{
			string documents = Path.Combine(AppContext.BaseDirectory, "Documents");
			if (Directory.Exists(documents)) Directory.Delete(documents, true);
			Console.SetIn(new Script());
			SoundManager.StopBGM();
			SoundManager.StopAllSound();
			OpeningBgmBeforeBoot = SoundManager.IsBGMPlay("/Application/asset/sound/opening_00.mp3");
			AppMain.Initialize();

			while (Main.IsSplashScreen() && SplashFrames < 1000) {
				Step(1);
				SplashFrames++;
			}
			MainMenuAfterSplash = Menu.IsDisp(MenuID.MID_MAIN);
			OpeningBgmAfterSplash = SoundManager.IsBGMPlay("/Application/asset/sound/opening_00.mp3");
		}

		public static GameMain Main { get { return YTAppMain.GetGameMain(); } }
		public static MagicArrow Arrows { get { return Main.GetMagicArrows(); } }
		public static MenuManager Menu { get { return MenuManager.GetSharedInstance(); } }

		public static void Step(int frames)
		{
			for (int i = 0; i < frames; i++) {
				SystemEvents.CheckEvents();
				GraphicFont.ClearFontList();
				s_Update.Invoke(null, null);
				AppMain.Render();
			}
		}

		/// <summary>
		/// The pixel of the 960x544 screen under the middle of a cell of the upright board.
		/// </summary>
		private static string Finger(int x, int y)
		{
			int gx = 5 + 98 * x + 49;
			int gy = 165 + 98 * y + 49;
			return string.Format("{0} {1}", gy, 544 - gx);
		}

		/// <summary>
		/// A finger on each cell in turn, one frame each, then lifted for a frame.
		/// </summary>
		public static void Drag(params int[] cells)
		{
			for (int i = 0; i < cells.Length; i += 2) s_Lines.Enqueue(Finger(cells[i], cells[i + 1]));
			s_Lines.Enqueue("");
			Step(s_Lines.Count);
		}

		public static void Tap(int x, int y)
		{
			Drag(x, y);
		}

		/// <summary>
		/// A new endless game whose played cells are walls, which neither match nor relay, but for
		/// the cells given as "xyKCD": kind a(rrow), l(ink), o, p, b or w(all); colour digit;
		/// direction ^ v &lt; &gt; or . for none.
		/// </summary>
		public static MagicArrow Board(params string[] cells)
		{
			if (Menu.IsDisp(MenuID.MID_MAIN)) Tap(2, 3);
			MagicArrow ma = Arrows;
			ma.StartEndlessMode();
			for (int y = 1; y <= 6; y++) {
				for (int x = 0; x < 5; x++) {
					string cell = cells.FirstOrDefault(c => c[0] - '0' == x && c[1] - '0' == y) ?? "..w0.";
					ma.m_MAD.Panels[ma.GetPanelID(x, y)].bActive = false;
					ma.SetPanel(x, y, (PanelKind)"alopbw".IndexOf(cell[2]), (PanelColor)(cell[3] - '0'), (PanelDir)"^v<>".IndexOf(cell[4]));
				}
			}
			return ma;
		}

		public static int Id(int x, int y)
		{
			return Arrows.GetPanelID(x, y);
		}

		public static PanelData Cell(int x, int y)
		{
			return Arrows.m_MAD.Panels[Id(x, y)];
		}

		/// <summary>
		/// What the screen shows in words.
		/// </summary>
		public static string[] Words()
		{
			return Graphics2D.GetScene().Children.OfType<Label>().Select(label => label.Text).ToArray();
		}
	}
}
