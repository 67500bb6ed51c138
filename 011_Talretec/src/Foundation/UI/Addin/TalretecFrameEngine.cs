/*
 * Facade handed to add-in code as ITalretecFrameEngine. It forwards requests for application info,
 * workspace item visibility, dialogs, context menus, toasts, commands, images, skin values and
 * data exchange to the host FrameEngine and to the one AddinAdapter it belongs to. Dispose only
 * drops both references, after which most members return null, false or a default value instead of
 * acting. Calls for visibility and dialogs pass the adapter's manifest Id to the add-in manager.
 */
using System;
using System.Collections.Generic;

using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Frame;
using Talretec.Frame.UxXml;

using Talretec.Foundation.Interface;
using static Talretec.Foundation.Interface.AttrType;

namespace Talretec.Foundation.UI.Addin
{
	/// <summary>
	/// Tool 모듈의 Frame 레벨 엔진
	/// </summary>
	internal sealed class TalretecFrameEngine : ITalretecFrameEngine, IDisposable
	{
		#region Internal Property

		/// <summary>
		/// 프레임 엔진
		/// </summary>
		private FrameEngine FrameEngine { get; set; }

		/// <summary>
		/// 애드인 어댑터
		/// </summary>
		private AddinAdapter AddinAdapter { get; set; }

		#endregion

		#region Ctor/Dtor

		public TalretecFrameEngine(FrameEngine engine, AddinAdapter adapter)
		{
			// Both arguments are required; a null for either throws before any state is set.
			if (engine == null || adapter == null)
			{
				throw new ArgumentNullException("TalretecFrameEngine 생성 실패");
			}

			FrameEngine = engine;
			AddinAdapter = adapter;
		}

		public void Dispose()
		{
			// Only the references are cleared; neither the frame engine nor the adapter is
			// disposed here.
			FrameEngine = null;
			AddinAdapter = null;
		}

		#endregion

		#region Base
		public string AppName 
		{
			get
			{
				// Any missing link in the chain, for example after Dispose, gives null.
				if (FrameEngine != null &&
					FrameEngine.ControlEngine != null &&
					FrameEngine.ControlEngine.PathManager != null)
				{
					return FrameEngine.ControlEngine.PathManager.AppName;
				}
				return null;
			}
		}

		public string AppVersion 
		{
			get
			{
				if (FrameEngine != null &&
					FrameEngine.ControlEngine != null &&
					FrameEngine.ControlEngine.PathManager != null)
				{
					return FrameEngine.ControlEngine.PathManager.VersionName;
				}
				return null;
			}
		}

		public string CultureName 
		{
			get
			{
				if (FrameEngine != null &&
					FrameEngine.ControlEngine != null &&
					FrameEngine.ControlEngine.PathManager != null)
				{
					return FrameEngine.ControlEngine.PathManager.CultureName;
				}
				return null;
			}
		}

		#endregion

		#region Private Property

		/// <summary>
		/// 애드인 매니저
		/// </summary>
		private AddinManager AddinManager
		{
			get
			{
				if (FrameEngine != null)
				{
					return FrameEngine.AddinManager;
				}
				return null;
			}
		}

		#endregion

		#region Frame

		public Visibility GetWorkspaceItemVisibility(string id)
		{
			// Visibility is always read for the current frame. When there is no current frame, or
			// the manager is missing, default(Visibility) is returned.
			if (FrameEngine != null &&
				AddinManager != null &&
				FrameEngine.FrameManager != null &&
				FrameEngine.FrameManager.CurrentFrame != null)
			{
				return AddinManager.GetWorkspaceItemVisibility(AddinAdapter.Manifest.Id,
															   FrameEngine.FrameManager.CurrentFrame,
															   id);
			}
			return default(Visibility);
		}

		public void SetWorkspaceItemVisibility(string id, Visibility visibility)
		{
			// With no current frame the change is silently skipped.
			if (FrameEngine != null &&
				AddinManager != null &&
				FrameEngine.FrameManager != null &&
				FrameEngine.FrameManager.CurrentFrame != null)
			{
				AddinManager.SetWorkspaceItemVisibility(AddinAdapter.Manifest.Id,
														FrameEngine.FrameManager.CurrentFrame,
														id, visibility);
			}
		}

		public ITalretecDialog GetDialog(string id)
		{
			if (string.IsNullOrEmpty(id)) return null;
			
			// Dialogs go through the add-in manager with this add-in's manifest Id, while context
			// menus go straight to the adapter.
			if (AddinManager != null && AddinAdapter != null)
			{
				return AddinManager.GetDialog(AddinAdapter.Manifest.Id, id);
			}
			return null;
		}

		public ITalretecContextMenu GetContextMenu(string id)
		{
			if (string.IsNullOrEmpty(id)) return null;

			if (AddinAdapter != null)
			{
				return AddinAdapter.GetContextMenu(id);
			}
			return null;
		}

		public void ShowToast(string message)
		{
			if (FrameEngine != null &&
				FrameEngine.FrameManager != null &&
				FrameEngine.FrameManager.CurrentFrame != null)
			{
				// The toast is shown in the current frame only; with no frame the message is
				// dropped.
				FrameEngine.FrameManager.CurrentFrame.ShowToast(message, false, null);
			}
		}

		#endregion

		#region Create
		public ITalretecDataSource CreateDataSource()
		{
			Controls.DataSource dataSource = new Controls.DataSource(FrameEngine.ControlEngine);
			// Each Create method returns a new object with RefCount already raised by one.
			dataSource.RefCount++;
			return dataSource;
		}

		public ITalretecData CreateData(string caption, ITalretecImage image, object tag)
		{
			Controls.Data data = new Controls.Data(caption, image, tag);
			data.RefCount++;
			return data;
		}

		public ITalretecImage CreateImage(System.Windows.Media.Imaging.BitmapSource source)
		{
			Controls.Image image = new Controls.Image((System.Windows.Media.ImageSource)source);
			image.RefCount++;
			return image;
		}

		public ITalretecImage GetImageByPath(string path)
		{
			return FrameEngine.ControlEngine.ImageManager.GetFullPathImage(path);
		}

		public ITalretecImage GetImageByName(string name)
		{
			return FrameEngine.ControlEngine.ImageManager.GetImage(name);
		}

		public ITalretecCommand GetCommand(string commandName)
		{
			if (FrameEngine != null && FrameEngine.CommandManager != null)
			{
				return FrameEngine.CommandManager.GetCommand(commandName);
			}
			return null;
		}

		public bool ExecuteCommand(ITalretecCommand command)
		{
			// Returns false as soon as any link in the chain is missing. The command is passed to
			// Run as a Controls.Command, with a null second argument.
			return FrameEngine != null &&
				FrameEngine.ControlEngine != null &&
				FrameEngine.ControlEngine.ActorManager != null &&
				FrameEngine.ControlEngine.ActorManager.Run(command as Controls.Command, null);
		}

		public IList<string> GetShortcuts(string commandName)
		{
			if (FrameEngine != null &&
				FrameEngine.ControlEngine != null)
			{
				return FrameEngine.FrameManager.GetShortcutStrings(commandName);
			}
			return null;
		}

		public string SendDataToApp(string data)
		{
			// Sends the data without a target frame Id.
			return SendDataToApp(data, null);
		}

		public string SendDataToApp(string data, string targetFrameId)
		{
			if (FrameEngine != null)
			{
				// The adapter goes along with the data and the optional target frame Id, and the
				// reply string is returned unchanged.
				return FrameEngine.OnReceiveAddinData(AddinAdapter, data, targetFrameId);
			}
			return null;
		}

		public object GetSkinDicObject(string key)
		{
			if (FrameEngine != null &&
				FrameEngine.ControlEngine != null &&
				FrameEngine.ControlEngine.SkinManager != null)
			{
				// The value is read straight from the skin manager's dictionary by key.
				return FrameEngine.ControlEngine.SkinManager.Dic[key];
			}
			return null;
		}

		#endregion Create
	}
}
