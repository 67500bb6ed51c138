/*
 * Switches the application once to the Event2020 theme and skin, and while that theme is the
 * active UX, plays typing sounds on key presses in frame windows. The constructor hooks
 * FrameManager's frame-created and frame-closed events so that each new FrameWindow's
 * PreviewKeyDown reaches the sound handler. It also preloads five MediaPlayer channels per sound.
 * Run checks the already-ran flag, changes PathManager's UX and skin names, and then sets that
 * flag; both flags live in RecentManager rather than in this object. Dispose unhooks the events
 * before dropping the engine reference.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Foundation.UI.Addin;
using Talretec.Frame.Loader;
using Talretec.SplashScreen;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.IO;

namespace Talretec.Frame
{
	/// <summary>
	/// 이스터 에그용 클래스입니다.
	/// </summary>
	public class Drameza2020EasterEgg : ITalretecEasterEgg, IDisposable
	{
		/// <summary>
		/// Every property and handler here goes through this engine, so none of them may run after
		/// Dispose sets it to null.
		/// </summary>
		private FrameEngine FrameEngine { get; set; }

		/// <summary>
		/// 이스터 에그 수행 여부를 반환합니다.
		/// </summary>
		public bool IsAlreadyEasterEgg
		{
			get
			{
				// The getter reads through the static RecentManager, keyed by the app and version
				// names given to the constructor, while the setter writes through the engine's
				// RecentManager instance.
				return RecentManager.GetIsAlreadyEasterEgg(appName, versionName);
			}
			set
			{
				FrameEngine.ControlEngine.RecentManager.SetIsAlreadyEasterEgg(value);
			}
		}

		/// <summary>
		/// InitOptionInfo loads the option set for the version even when the result is false, so
		/// calling this has a side effect on the framework.
		/// </summary>
		public static bool IsOption(Framework framework, string versionName)
		{
			framework.InitOptionInfo(versionName);

			if (!framework.IsOption("RetroTrial"))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 이스터 에그 생성자입니다.
		/// </summary>
		/// <param name="frameEngine"></param>
		/// <param name="appName"></param>
		/// <param name="versionName"></param>
		public Drameza2020EasterEgg(FrameEngine frameEngine, string appName, string versionName)
		{
			this.FrameEngine = frameEngine;
			this.appName = appName;
			this.versionName = versionName;
            // Only frames created after this point are hooked, and with no FrameManager no key
            // sound is wired at all.
            if (FrameEngine.FrameManager != null)
            {
                FrameEngine.FrameManager.FrameCreated += FrameManager_FrameCreated;
                FrameEngine.FrameManager.FrameClosed += FrameManager_FrameClosed;
            }

			// This needs ControlEngine.PathManager, so the engine must already hold its
			// ControlEngine when this object is built.
			InitSoundPlayers();
		}

		/// <summary>
		/// 해당 instance의 모든 자원을 해제합니다.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			// Once disposed is set, repeated calls do nothing.
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				// This must run before FrameEngine is cleared, because UnregisterEvent reaches
				// FrameManager through it and skips the removal when it is null.
				UnregisterEvent();
				this.FrameEngine = null;
            
				if (timer != null)
				{
					timer.Stop();
					timer = null;
				}

				if (splash != null)
				{
					splash.Dispose();
					splash = null;
				}

				if (keySoundPlayers != null)
				{
					keySoundPlayers.Clear();
					keySoundPlayers = null;
				}

				if (enterSoundPlayers != null)
				{
					enterSoundPlayers.Clear();
					enterSoundPlayers = null;
				}

				if (backSoundPlayers != null)
				{
					backSoundPlayers.Clear();
					backSoundPlayers = null;
				}
			}

			disposed = true;
		}

		private void UnregisterEvent()
		{
			if (FrameEngine != null && FrameEngine.FrameManager != null)
			{
				FrameEngine.FrameManager.FrameCreated -= FrameManager_FrameCreated;
				FrameEngine.FrameManager.FrameClosed -= FrameManager_FrameClosed;
			}
		}

		private void FrameManager_FirstFrameLoaded(object sender, EventArgs e)
		{
			FrameEngine.FrameManager.FirstFrameLoaded -= FrameManager_FirstFrameLoaded;
		}

		private void FrameManager_FrameCreated(object sender, EventArgs e)
		{
			// Senders that are not a FrameWindow are ignored.
			FrameWindow frame = sender as FrameWindow;

			if (frame != null)
			{
				frame.PreviewKeyDown += Frame_PreviewKeyDown;
			}
		}
        
		private void FrameManager_FrameClosed(object sender, EventArgs e)
		{
			FrameWindow frame = sender as FrameWindow;

			if (frame != null)
			{
				frame.PreviewKeyDown -= Frame_PreviewKeyDown;
			}
		}

		private void Frame_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// A sound plays only while the Event2020 UX is active, DisableKeyboardSound is not 1,
			// and no element holds keyboard focus.
			if (!IsActivated) return;

			if (FrameEngine.ControlEngine.Framework.GetOption("DisableKeyboardSound") == 1) return;

			if (Keyboard.FocusedElement != null) return;

			// Backspace and Return each get their own sound, and every other key uses the typing
			// sound. Each branch stores the next channel that PlaySound returns.
			Key realKey = e.GetRealKey();
			if (realKey == Key.Back)
			{
				lastBackSoundChannelIndex = PlaySound(backSoundPlayers, lastBackSoundChannelIndex);
			}
			else if (realKey == Key.Return)
			{
				lastEnterSoundChannelIndex = PlaySound(enterSoundPlayers, lastEnterSoundChannelIndex);
			}
			else
			{
				lastKeySoundChannelIndex = PlaySound(keySoundPlayers, lastKeySoundChannelIndex);
			}
		}

		public string GetThemeName()
		{
			return ThemeName;
		}
		public string GetSkinName()
		{
			return SkinName;
		}

		/// <summary>
		/// 실행된 상태인지를 가져오거나 설정합니다.
		/// </summary>
		public bool IsStarted
		{
			get
			{
				return FrameEngine.ControlEngine.RecentManager.GetIsStartedEasterEgg();
			}
			set
			{
                FrameEngine.ControlEngine.RecentManager.SetIsStartedEasterEgg(value);
			}
		}

		/// <summary>
		/// 실행 중인지를 가져옵니다.
		/// </summary>
		public bool IsActivated
		{
			get
			{
                // This is true when the event theme, whether set by ChangeEventTheme or loaded at
                // start-up, is the current UX name.
                return FrameEngine.ControlEngine.PathManager.UxXmlName == ThemeName;
			}
		}

		/// <summary>
		/// 이스터에 수행합니다.
		/// </summary>
		public void Run()
		{
			// Once IsAlreadyEasterEgg is true, Run returns at once, so the switch happens at most
			// once per stored flag.
			if (!CheckCondition()) return;
			ChangeEventTheme();

			IsAlreadyEasterEgg = true;
			return;
		}

		public bool CheckCondition()
		{
			if (IsAlreadyEasterEgg) return false;
			return true;
		}

		private bool ShowMessageBox()
		{
            string message = FrameEngine.ControlEngine.StringManager.GetString("IDS_AskEventTheme");
            string[] buttonText = new string[] { FrameEngine.ControlEngine.StringManager.GetString("IDS_Yes"), FrameEngine.ControlEngine.StringManager.GetString("IDS_No") };

			if (Talretec.Controls.MessageBox.Show(FrameEngine.ControlEngine, message, "", Talretec.Controls.MessageBox.ButtonStyle.YesNo, Talretec.Controls.MessageBox.IconStyle.Warning, buttonText) == Talretec.Controls.MessageBox.Result.Yes)
			{
				ChangeEventTheme();
				return true;
			}

			return false;
		}

		private void ChangeEventTheme()
		{
			// The started flag is set before the names are swapped; FrameEngine.Init pairs the
			// same UX and skin names at start-up.
			IsStarted = true;

			FrameEngine.ControlEngine.PathManager.UxXmlName = ThemeName;
            FrameEngine.ControlEngine.PathManager.SkinName = SkinName;
		}

		private void CloseAfterDelay(object sender, EventArgs e)
		{
			if (timer != null && splash != null)
			{
				timer.Stop();
				splash.Close();
			}
		}

		private void InitSoundPlayers()
		{
			// If the theme's sound folder is missing, the player lists stay null and PlaySound
			// then plays nothing.
			string soundFolder = FrameEngine.ControlEngine.PathManager.GetSkinFileDir(ThemeName) + "\\sound\\";
			if (!Directory.Exists(soundFolder))
			{
				return;
			}

			lastKeySoundChannelIndex = 0;
			lastEnterSoundChannelIndex = 0;
			lastBackSoundChannelIndex = 0;

			if (keySoundPlayers == null)
			{
				keySoundPlayers = new List<MediaPlayer>();
			}
			else
			{
				keySoundPlayers.Clear();
			}

			if (enterSoundPlayers == null)
			{
				enterSoundPlayers = new List<MediaPlayer>();
			}
			else
			{
				enterSoundPlayers.Clear();
			}

			if (backSoundPlayers == null)
			{
				backSoundPlayers = new List<MediaPlayer>();
			}
			else
			{
				backSoundPlayers.Clear();
			}

			// Five players per sound act as channels, so quick key presses play on different
			// players instead of rewinding one clip that is still sounding.
			for (int i = 0; i < 5; i++)
			{
				MediaPlayer keySoundPlayer = new MediaPlayer();
				keySoundPlayer.Volume = 1.0;
				keySoundPlayer.Open(new Uri(soundFolder + "Typing_key.wav"));
				keySoundPlayers.Add(keySoundPlayer);

				MediaPlayer enterSoundPlayer = new MediaPlayer();
				enterSoundPlayer.Volume = 1.0;
				enterSoundPlayer.Open(new Uri(soundFolder + "Typing_ent.wav"));
				enterSoundPlayers.Add(enterSoundPlayer);

				MediaPlayer backSoundPlayer = new MediaPlayer();
				backSoundPlayer.Volume = 1.0;
				backSoundPlayer.Open(new Uri(soundFolder + "Typing_back.wav"));
				backSoundPlayers.Add(backSoundPlayer);
			}
		}

		private int PlaySound(List<MediaPlayer> targetPlayers, int lastPlayedChannelIndex)
		{
			if (targetPlayers == null)
			{
				return 0;
			}

			// An out-of-range index plays nothing and restarts the rotation at 0.
			if (lastPlayedChannelIndex < 0 || lastPlayedChannelIndex >= targetPlayers.Count)
			{
				return 0;
			}

			MediaPlayer player = targetPlayers[lastPlayedChannelIndex];
			player.Volume = 1.0;
			// The position is rewound before Play, so a reused channel starts its clip from the
			// beginning.
			player.Position = TimeSpan.Zero;

			player.Play();

			// For example, with five players, index 4 plays player 4 and returns (4 + 1) % 5 = 0,
			// so the next press uses player 0.
			return (lastPlayedChannelIndex + 1) % targetPlayers.Count;
		}

		private System.Windows.Threading.DispatcherTimer timer = null;
		private Talretec.SplashScreen.SplashScreen splash;
		/// <summary>
		/// These hold the next channel for each sound, and PlaySound keeps each one within
		/// 0..Count-1.
		/// </summary>
		private int lastKeySoundChannelIndex = 0;
		private int lastEnterSoundChannelIndex = 0;
		private int lastBackSoundChannelIndex = 0;

		/// <summary>
		/// IsActivated and FrameEngine.Init compare this with PathManager.UxXmlName, and the sound
		/// files come from the skin folder of this name.
		/// </summary>
		public static readonly string ThemeName = "Event2020";
		public static readonly string SkinName = "Event2020";

		private List<MediaPlayer> keySoundPlayers;
		private List<MediaPlayer> enterSoundPlayers;
		private List<MediaPlayer> backSoundPlayers;

		private string appName;
		private string versionName;
		private bool disposed;
	}
}
