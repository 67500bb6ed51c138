/*
 * Creates and owns the application's manager objects, initialises them in a fixed order from
 * product, skin and culture settings, and tears them down on exit. Construction only builds the
 * objects, and its flags can skip the framework, the recent list or the context menu; Init then
 * hands the settings to PathManager and initialises the managers one by one. Exit disposes most of
 * the managers and nulls their references. The engine also supplies the default measurement unit
 * and the ad-view flag, and raises property-change notifications for DefaultUnit.
 */
using Talretec.Base.Type;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;

namespace Talretec.Controls
{
	public class Engine
	{
		public Framework Framework { get; set; }
		public FrameSite FrameSite { get; private set; }
		public PathManager PathManager { get; private set; }
		public StringVariables StringVariables { get; set; }
		public StringManager StringManager { get; private set; }
		public ImageManager ImageManager { get; private set; }
		public ContextMenuManager ContextMenuManager { get; set; }
		public SmartTagManager SmartTagManager { get; set; }
		public SkinManager SkinManager { get; private set; }
		public DlgManager DlgManager { get; protected set; }
		public ActorManager ActorManager { get; private set; }
		public UpdaterManager UpdaterManager { get; private set; }
		public RecentManager RecentManager { get; set; }
		public LivePreviewManager LivePreviewManager { get; private set; }
		public CompatManager CompatManager { get; set; }
		public FloatingPopupManager FloatingPopupManager { get; set; }
		public LogManager LogManager { get; set; }
		public LauncherManager LauncherManager { get; set; }
		public VfsManager VfsManager { get; private set; }
		/// <summary>
		/// Returns the unit stored by RecentManager when there is one. Otherwise it picks a unit
		/// from the framework culture: "en-US" gives Inch, "de-DE" gives Centimeter, and an
		/// unlisted culture such as "fr-FR" gives Milimeter. Both RecentManager and Framework must
		/// exist for this path.
		/// </summary>
		public UnitType DefaultUnit
		{
			get
			{
				UnitType? defaultUnit = RecentManager.GetDefaultUnit();
				if (defaultUnit.HasValue == false)
				{
					switch (Framework.GetCulture())
					{
						case "ko-KR": return UnitType.Milimeter;
						case "en-US": return UnitType.Inch;
						case "ja-JP": return UnitType.Milimeter;
						case "ar-SA": return UnitType.Centimeter;
						case "zh-TW": return UnitType.Centimeter;
						case "zh-CN": return UnitType.Centimeter;
						case "de-DE": return UnitType.Centimeter;
						case "pt-PT": return UnitType.Centimeter;
						case "ru-RU": return UnitType.Centimeter;
						case "es-ES": return UnitType.Centimeter;
						case "fa-IR": return UnitType.Centimeter;
						default: return UnitType.Milimeter;
					}
				}
				return defaultUnit.Value;
			}
			// The culture table in the getter applies only while RecentManager reports no stored
			// unit; the new value is handed to RecentManager before listeners are notified.
			set
			{
				RecentManager.SetDefaultUnit(value);
				OnNotifyPropertyChanged("DefaultUnit");
			}
		}

		public bool ActiveXMode { get; set; }
		public IntPtr Owner { get; set; }

		public bool IsShowAdView { get; private set; }

		//UI 레이어가 필요한 엔진 초기화
		public Engine()
			: this(true, true, true, true, true) { }

		/// <summary>
		/// Each shorter overload passes its flags through and sets every remaining flag to true, so
		/// new Engine() creates all optional managers and turns ActiveXMode on.
		/// </summary>
		public Engine(bool isCreateFramework)
			: this(isCreateFramework, true, true, true, true) { }

		public Engine(bool isCreateFramework, bool isCreateRecentManager)
			: this(isCreateFramework, isCreateRecentManager, true, true, true) { }

		public Engine(bool isCreateFramework, bool isCreateRecentManager, bool isCreateContextMenuManager)
			: this(isCreateFramework, isCreateRecentManager, isCreateContextMenuManager, true, true) { }

		public Engine(bool isCreateFramework, bool isCreateRecentManager, bool isCreateContextMenuManager, bool isCreateCompatManager)
			: this(isCreateFramework, isCreateRecentManager, isCreateContextMenuManager, isCreateCompatManager, true){ }


		/// <summary>
		/// PathManager is created first and unconditionally. Framework, RecentManager and
		/// ContextMenuManager depend on their flags, and the remaining managers are always created,
		/// most of them receiving this engine. None of them is initialised until Init runs.
		/// </summary>
		public Engine(bool isCreateFramework, bool isCreateRecentManager, bool isCreateContextMenuManager, bool isCreateCompatManager, bool isActiveXMode)
		{
			PathManager = new PathManager();

			if (isCreateFramework)
			{
				Framework = new Framework();
			}

			if (isCreateRecentManager)
			{
				RecentManager = new RecentManager();
			}

			StringVariables = new StringVariables();
			StringManager = new StringManager(this);
			ImageManager = new ImageManager(this);
			if (isCreateContextMenuManager)
			{
				ContextMenuManager = new ContextMenuManager(this);
			}
			SmartTagManager = new SmartTagManager(this);
			SkinManager = new SkinManager(this);
			DlgManager = new DlgManager(this);
			ActorManager = new ActorManager(this);
			UpdaterManager = new UpdaterManager(this);
			LivePreviewManager = new LivePreviewManager();
			CompatManager = new CompatManager();
			FloatingPopupManager = new FloatingPopupManager(this);
			LogManager = new LogManager(this);
			LauncherManager = new LauncherManager(this);
			VfsManager = new VfsManager(this);

			ActiveXMode = isActiveXMode;

			IsShowAdView = false;
		}



		/// <summary>
		/// Stores FrameSite and initialises PathManager before any other manager, then Framework
		/// when present. RecentManager.Init is called without a null check, so Init needs an engine
		/// constructed with isCreateRecentManager true.
		/// </summary>
		public virtual void Init(string productName, string versionName, string appName, string uxXmlName, string skinName, string cultureName, string helpMainUrl, FrameSite frameSite)
		{
			FrameSite = frameSite;

			PathManager.Init(this, productName, versionName, appName, uxXmlName, skinName, cultureName, helpMainUrl);

			if (Framework != null)
			{
				Framework.Init(this);
			}

			RecentManager.Init(this);

			LogManager.Init();


			StringManager.Init();
			ImageManager.Init();

			if (ContextMenuManager != null)
			{
				ContextMenuManager.Init();
			}

			if (SmartTagManager != null)
			{
				SmartTagManager.Init(null);
			}

			DlgManager.Init();
			FloatingPopupManager.Init();

			SkinManager.Init(isExternalUse: false);

			if (LauncherManager != null)
			{
				LauncherManager.Init();
			}
		}

		/// <summary>
		/// Saves the usability log first, while LogManager is still present. Each released manager
		/// is disposed and its property nulled, so a second Exit skips them. Framework,
		/// PathManager, RecentManager, LogManager, LivePreviewManager and CompatManager are not
		/// disposed here.
		/// </summary>
		public virtual void Exit()
		{
			LogManager.SaveUsabilityLog();
			UnregisterEvent();

			if (FloatingPopupManager != null)
			{
				FloatingPopupManager.Dispose();
				FloatingPopupManager = null;
			}

			if (ContextMenuManager != null)
			{
				ContextMenuManager.Dispose();
				ContextMenuManager = null;
			}

			if (SmartTagManager != null)
			{
				SmartTagManager.Dispose();
				SmartTagManager = null;
			}

			if (DlgManager != null)
			{
				DlgManager.Dispose();
				DlgManager = null;
			}

			if (ActorManager != null)
			{
				ActorManager.Dispose();
				ActorManager = null;
			}

			if (UpdaterManager != null)
			{
				UpdaterManager.Dispose();
				UpdaterManager = null;
			}

			if (SkinManager != null)
			{
				SkinManager.Dispose();
				SkinManager = null;
			}

			if (StringVariables != null)
			{
				StringVariables.Dispose();
				StringVariables = null;
			}

			if (StringManager != null)
			{
				StringManager.Dispose();
				StringManager = null;
			}

			if (LauncherManager != null)
			{
				LauncherManager.Dispose();
				LauncherManager = null;
			}

			if (ImageManager != null)
			{
				ImageManager.Dispose();
				ImageManager = null;
			}

			if (FrameSite != null)
			{
				FrameSite.Dispose();
				FrameSite = null;
			}

			if (VfsManager != null)
			{
				VfsManager.Dispose();
				VfsManager = null;
			}
		}

	 private void UnregisterEvent()
	 {
	 	PropertyChanged.Dispose();
	 }

	 /// <summary>
	 /// The "EnableAd" framework option turns the ad view on regardless of the argument; otherwise
	 /// the argument decides. Framework must not be null here.
	 /// </summary>
	 public void SetShowAdView(bool isShowAdView)
		{
			if (Framework.IsOption("EnableAd"))
			{
				this.IsShowAdView = true;
			}
			else
			{
				this.IsShowAdView = isShowAdView;
			}
		}
		#region INotifyPropertyChanged 멤버
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The handler is copied to a local before the null check, so a subscriber removed between
		/// the check and the call cannot cause a null invocation.
		/// </summary>
		protected void OnNotifyPropertyChanged(string propertyName)
		{
			Debug.AssertThrow(propertyName != null, ErrorCode.NullArgument);
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
}
