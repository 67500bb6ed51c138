/*
 * Acts as the process-wide application object for a frame-based document editor: one lazily
 * created instance owns the list of open frames, the frame engine and the property objects, and
 * forwards most work to the native side through HslAppProxy. Startup goes through CreateAppEngine,
 * InitAppEngine and PostInitAppEngine to build the proxy, then PreProcessShellCommand and
 * ProcessShellCommand to act on the parsed command line. Frames are made by CreateFrame,
 * registered in the frame list, found by proxy, path or window, and removed by RemoveFrame, which
 * shuts the application down once the list is empty. A thread message hook and OnIdle tie the WPF
 * message loop to the native side, and ExitAppEngine disposes the properties and closes the shared
 * browser process at the end.
 */
using TalretecOfficeModule;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Office.Util;
using Hsl.Controls;
using Hsl.Define;
using Hsl.Util;
using HslAppModule;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using HslControlEngineSite = Lannelia.Controls.Widget.LanneliaControlEngineSite;

namespace Hsl {
	/// <summary>
	/// Implements the site interface handed to the native proxy in CreateAppEngine, so the proxy
	/// can call back into CreateFrame, CreateSmartTag and the other members here.
	/// </summary>
	internal sealed class HslApp : IHslAppSiteCli {

		/// <summary>
		/// Win32 message and virtual-key codes compared against the raw MSG in the thread message
		/// hook.
		/// </summary>
		const int WM_KEYDOWN = 0x0100;
		const int VK_TAB = 0x09;
		const int VK_RETURN = 0x0D;
		const int VK_ESCAPE = 0x1B;

		/// <summary>
		/// Backing field for Instance; it stays null until the first read of Instance or of any
		/// static accessor that goes through it.
		/// </summary>
		static HslApp s_Instance = null;
		/// <summary>
		/// Set by the first ClearNativeMemory call; once set, start-up calls with isFirst true no
		/// longer reach the native side.
		/// </summary>
		bool clearMemory = false;
		/// <summary>
		/// Only when this is true do ResetRecentFile and ResetEnv do anything; SetResetEnv is the
		/// only place that sets it.
		/// </summary>
		bool isResetEnv = false;

		/// <summary>
		/// 単一アプリケーション
		/// </summary>
		public static HslApp Instance
		{
			// Builds the instance on first read, and the private constructor then creates the
			// frame engine and hooks the thread's message loop, so the first caller decides when
			// that set-up happens.
			get
			{
				if (null == s_Instance)
				{
					s_Instance = new HslApp();
				}
				return s_Instance;
			}
		}

		/// <summary>
		/// Interopへのアクセサ
		/// </summary>
		public HslAppProxy AppProxy { get { return HslAppProxy.GetInstance(); } }

		/// <summary>
		/// フレーム配列
		/// </summary>
		private List<HslFrame> Frames { get; set; }

		/// <summary>
		/// カレントフレーム
		/// </summary>
		public HslFrame Current { get { return Get(FrameManager.CurrentFrame); } }

		/// <summary>
		/// アプリケーションプロパティ
		/// </summary>
		public HslAppProperty AppProperty { get; set; }

		/// <summary>
		/// ワークスペースプロパティ
		/// </summary>
		public HslWorkspaceProperty WorkspaceProperty { get; set; }

		/// <summary>
		/// フレームエンジン
		/// </summary>
		public HslFrameEngine FrameEngine { get; private set; }

		/// <summary>
		/// アプリケーションの単位
		/// </summary>
		public Unit AppUnit { get; private set; }

		/// <summary>
		/// CLIからの終了時エラー
		/// </summary>
		public static HslDef.FrameErrorType LastError { get; set; }

		/// <summary>
		/// 新規作成時のドキュメント格納
		/// </summary>
		public bool IsDefaultNewDocument { get; set; }

		/// <summary>
		/// コマンドマネージャ
		/// </summary>
		public static CommandManager CommandManager { get { return Instance.FrameEngine.CommandManager; } }

		/// <summary>
		/// Uxxmlローダ
		/// </summary>
		public static UxXmlLoader UxXmlLoader { get { return Instance.FrameEngine.UxXmlLoader; } }

		/// <summary>
		/// フレームマネージャ
		/// </summary>
		public static FrameManager FrameManager { get { return Instance.FrameEngine.FrameManager; } }

		/// <summary>
		/// データソースマネージャ
		/// </summary>
		public static DataSourceManager DataSourceManager { get { return Instance.FrameEngine.DataSourceManager; } }

		/// <summary>
		/// コントロールエンジン
		/// </summary>
		public static Talretec.Controls.Engine ControlEngine { get { return Instance.FrameEngine.ControlEngine; } }
		/// <summary>
		/// フレームワーク
		/// </summary>
		public static HslOfficeFramework Framework { get { return Instance.FrameEngine.ControlEngine.Framework as HslOfficeFramework; } }

		/// <summary>
		/// コンテキストメニューマネージャ
		/// </summary>
		public static ContextMenuManager ContextMenuManager { get { return Instance.FrameEngine.ControlEngine.ContextMenuManager; } }

		/// <summary>
		/// アクターマネージャ
		/// </summary>
		public static ActorManager ActorManager { get { return Instance.FrameEngine.ControlEngine.ActorManager; } }

		/// <summary>
		/// 更新マネージャー
		/// </summary>
		public static UpdaterManager UpdaterManager { get { return Instance.FrameEngine.ControlEngine.UpdaterManager; } }

		/// <summary>
		/// 文字列管理
		/// </summary>
		public static StringManager StringManager { get { return Instance.FrameEngine.ControlEngine.StringManager; } }

		/// <summary>
		/// 相対パスを絶対パスへ
		/// </summary>
		public static PathManager PathManager { get { return Instance.FrameEngine.ControlEngine.PathManager; } }

		/// <summary>
		/// 画像
		/// </summary>
		public static ImageManager ImageManager { get { return Instance.FrameEngine.ControlEngine.ImageManager; } }

		/// <summary>
		/// Like the other static accessors, this reaches through Instance and FrameEngine on every
		/// call, so reading it creates the singleton if it does not exist yet.
		/// </summary>
		public static SkinManager SkinManager { get { return Instance.FrameEngine.ControlEngine.SkinManager; } }

		/// <summary>
		/// 最近使ったファイル管理
		/// </summary>
		public static OfficeRecentManager RecentManager { get { return Instance.FrameEngine.ControlEngine.RecentManager as OfficeRecentManager; } }

		/// <summary>
		/// The six resource sites stay null until CreateAppEngine builds them and passes them to
		/// HslAppProxy.CreateInstance.
		/// </summary>
		public ShapeEngineResSite ShapeEngineResSite { get; set; }

		public UIEngineResSite UIEngineResSite { get; set; }

		public EditorResSite EditorResSite { get; set; }

		public TableResSite TableResSite { get; set; }

		public ChartResSite ChartResSite { get; set; }

		public DiagramEngineResSite DiagramEngineResSite { get; set; }

		/// <summary>
		/// アプリケーション
		/// </summary>
		public HslAppMain AppMain { get; set; }

		/// <summary>
		/// True until the first OnIdle, which uses it to run the start-up native memory release
		/// just once.
		/// </summary>
		bool firstIdle = true;

		/// <summary>
		/// Captured by SetResetEnv so ResetEnv can clear the recent-file section later using the
		/// app name and ini path as they were at that moment.
		/// </summary>
		string resetAppName = string.Empty;
		string pathRecentInfo = string.Empty;

		/// <summary>
		/// The control engine is given to the widget site and to the edit extension before any
		/// frame exists, and the message hook is added to the thread that builds the singleton,
		/// which is the thread whose messages it sees.
		/// </summary>
		private HslApp() {
			Frames = new List<HslFrame>();
			clearMemory = false;

			AppProperty = new HslAppProperty();
			WorkspaceProperty = new HslWorkspaceProperty();
			FrameEngine = new HslFrameEngine();
			// Fixes the application unit from this constant once, and AppUnit has no public setter
			// to change it afterwards.
			AppUnit = Unit.Create(914400);

			HslControlEngineSite.Instance.Engine = FrameEngine.ControlEngine;

			Talretec.Controls.Manager.EditExt.Instance.Start(FrameEngine.ControlEngine, new Talretec.Office.Dlg.OfficeEditExtSite(FrameEngine.ControlEngine));

			//CommDialogをOfficeで個別実装
			Talretec.Office.Dlg.CommCtrlManager.Instance.CommCtrlCreater = (Talretec.Office.Dlg.ICommCtrlCreater)new Hsl.Communicator.HslCommCtrlCreater();

			//このスレッドで送られてくるメッセージをフック
			System.Windows.Interop.ComponentDispatcher.ThreadPreprocessMessage += new System.Windows.Interop.ThreadMessageEventHandler(ComponentDispatcher_ThreadPreprocessMessage);

			IsDefaultNewDocument = true;

			// Clears any error left over in the static LastError before frames are made.
			LastError = HslDef.FrameErrorType.No;
		}

		/// <summary>
		/// フレーム作成
		/// </summary>
		/// <param name="isShow">表示するかどうかのフラグ</param>
		/// <param name="isNewDoc">新規ドキュメントを作成するかどうかのフラグ</param>
		/// <returns></returns>
		public HslFrameProxy CreateFrame(bool isShow, bool isNewDoc) {
			// Starts from the frame that owns the current frame window; it is null when no frame
			// exists yet.
			HslFrame frame = Instance.Current;
			// A file opened over an untouched new presentation takes its window.
			if (!isNewDoc && null != frame) {
				frame.GiveWayToOpenedFile();
			}
			// Instance.Current is read again here rather than taken from frame. A new frame is
			// made when there is no current frame or the current one already holds a document, so
			// a frame with no document attached is reused.
			if (null == Instance.Current || Instance.Current.IsAttachDocument()) {
				frame = Instance.CreateFrame();
				if (null == frame) {
					// CreateFrame(mode) returns null when the 30-window limit is hit, and that
					// null is passed on to the caller in place of a proxy.
					return null;
				}
			}
			// Init runs on whichever frame was chosen, the reused one or the new one, before any
			// document is added.
			frame.Init();

			if(isNewDoc)
			{
				// 新規ドキュメント作成
				frame.NewDocument(isShow, IsDefaultNewDocument);
			}

			return frame.FrameProxy;
		}

		/// <summary>
		/// スマートタグ作成
		/// </summary>
		/// <returns></returns>
		public IHslSmartTagCtrlCli CreateSmartTag() {
			return new HslSmartTag();
		}

		/// <summary>
		/// ヘルプ
		/// </summary>
		/// <param name="relativeHelp"></param>
		public void DoHTMLHelp(string relativeHelp) {
			// Passes null for both trailing arguments of the help call and gives only the relative
			// help path.
			Talretec.Controls.HelpUtil.DoDlgHelp(ControlEngine, relativeHelp, null, null);
		}

		/// <summary>
		/// 追加モジュールの利用可否チェック
		/// </summary>
		/// <param name="addinType"></param>
		/// <returns></returns>
		public bool IsUseableExternalAddin(int addinType) {
			// The int from the native side is cast straight to HslExternalAddinType without a
			// range check, so it must already be one of that enum's values.
			return FrameEngine.IsUseableExternalAddin((HslDef.HslExternalAddinType)addinType);
		}


		/// <summary>
		/// 外部モジュール機能を呼び出す
		/// </summary>
		/// <param name="commandId"></param>
		/// <param name="value"></param>
		public bool ExecuteExternalAddinCommand(int addinType, int commandId, int value) {
			return FrameEngine.ExecuteExternalAddinCommand((HslDef.HslExternalAddinType)addinType, commandId, value);
		}

		/// <summary>
		/// カレントフレームを設定(アクティブ化しない)
		/// </summary>
		/// <param name="frame"></param>
		public void SetCurrentFrameNoActivate(HslFrame frame) {
			// Does nothing when the frame is null or its window is already current.
			if (null != frame && FrameManager.CurrentFrame != frame.FrameWindow) {
				if (null == FrameManager.CurrentFrame) {
					FrameManager.CurrentFrame = frame.FrameWindow;
				} else if (FrameManager.CurrentFrame.OwnerFrameRef != frame.FrameWindow) {
					FrameManager.CurrentFrame = frame.FrameWindow;
				}

				// The native side is still told about the frame with false as the second argument,
				// even when the current frame window was left unchanged.
				AppProxy.SetActiveFrame(frame.FrameProxy, false);
			}
		}

		/// <summary>
		/// ドキュメント保存
		/// </summary>
		/// <param name="filePath"></param>
		public void OnNotifyFileSaveComplete(string filePath) {
			// An empty path ends here without upload; any other path is passed to the VfsManager
			// upload.
			if (filePath.ToString().Length == 0) return;

			ControlEngine.VfsManager.UploadFile(filePath);
		}

		/// <summary>
		/// メッセージループ処理意のフック
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="handled"></param>
		public void ComponentDispatcher_ThreadPreprocessMessage(ref System.Windows.Interop.MSG msg, ref bool handled) {
			// 未処理かつキーボードダウンの場合
			if (!handled && WM_KEYDOWN == msg.message) {
				// Only Return, Tab and Escape key-downs that WPF has not yet handled go to the
				// native PreTranslateMessage. Its result becomes handled, and in WPF a handled
				// message is not processed further, so a true return takes the key away from WPF.
				switch ((int)msg.wParam) {
					case VK_RETURN:
					case VK_TAB:
					case VK_ESCAPE:
						handled = Instance.AppProxy.PreTranslateMessage(msg);
						break;
				}
			}
		}

		/// <summary>
		/// アプリケーションプロキシクラスのインスタンス作成
		/// </summary>
		public void CreateAppEngine() {
			// The six resource sites must exist before HslAppProxy.CreateInstance, which receives
			// them.
			ShapeEngineResSite = new ShapeEngineResSite(ControlEngine);
			UIEngineResSite = new UIEngineResSite(ControlEngine);
			EditorResSite = new EditorResSite(ControlEngine);
			TableResSite = new TableResSite(ControlEngine);
			ChartResSite = new ChartResSite(ControlEngine);
			DiagramEngineResSite = new DiagramEngineResSite(ControlEngine);

			HslAppProxy.GetInstance().CreateInstance(FrameEngine.ControlEngine.Framework as IOfficeFrameworkSiteCli
													, ShapeEngineResSite
													, UIEngineResSite
													, EditorResSite
													, TableResSite
													, ChartResSite
													, DiagramEngineResSite);

			// Registers this instance as the proxy's site after the native instance exists, so
			// callbacks come back into this object.
			HslAppProxy.GetInstance().SetSite(Instance);
		}

		/// <summary>
		/// アプリケーロジック部初期化
		/// </summary>
		public bool InitAppEngine() {
			// Depends on CreateAppEngine having run first, since that is where the proxy instance
			// is created.
			return HslAppProxy.GetInstance().InitInstance();
		}

		/// <summary>
		/// アプリケーロジック部終了
		/// </summary>
		public void ExitAppEngine() {
			// AppMain is cleared before the native ExitInstance call runs.
			AppMain = null;

			HslAppProxy.GetInstance().ExitInstance();

			// Both property objects are disposed and nulled, so PostInitAppEngine, which passes
			// AppProperty to the proxy, must come before this.
			if (null != AppProperty) {
				AppProperty.Dispose();
				AppProperty = null;
			}

			if (null != WorkspaceProperty) {
				WorkspaceProperty.Dispose();
				WorkspaceProperty = null;
			}

			// IE共有プロセスの終了
			Talretec.Util.TalretecWebBrowserUtil.Shutdown();

			// Shutdown is followed by Close on the shared web browser utility, in that order.
			Talretec.Util.TalretecWebBrowserUtil.Close();
		}

		/// <summary>
		/// Passes AppProperty to the native side before its post-init step, then returns that
		/// step's result.
		/// </summary>
		public bool PostInitAppEngine() {
			HslAppProxy.GetInstance().SetAppPropertySite(AppProperty);
			return HslAppProxy.GetInstance().PostInitInstance();
		}

		/// <summary>
		/// 起動時の処理を行う
		/// </summary>
		/// <param name="commandParser"></param>
		/// <returns></returns>
		public static bool PreProcessShellCommand(HslCommandParser commandParser) {
			// Only HSL_REGSERVER with IsExit set returns false; every other case, including values
			// with no case here, returns true.
			switch ((HslCommandParser.HslShellCommandType)commandParser.HslShellCommand) {
				case HslCommandParser.HslShellCommandType.HSL_REGSERVER:		//実行ファイル自己をシェルサーバーとして実行
					bool isOnce = false;
					// A test run registers with the second argument true, a normal run with false.
					if (commandParser.IsTestApp) {
						isOnce = true;
					}
					HslAppProxy.GetInstance().RegisterServer(true, isOnce);
					if (commandParser.IsExit) {
						return false;
					}
					break;
				case HslCommandParser.HslShellCommandType.HSL_UNREGSERVER:	//シェルサーバとして登録してる実行ファイルを削除
					HslAppProxy.GetInstance().RegisterServer(false, false);
					break;
				case HslCommandParser.HslShellCommandType.HSL_EMBEDDED:			// OLEで実行された場合
					HslAppProxy.GetInstance().SetEmbedded(true);
					break;
				case HslCommandParser.HslShellCommandType.HSL_AUTOMATION:		// オートメーションで実行された場合
					HslAppProxy.GetInstance().SetAutomated(true);
					break;
			}
			return true;
		}

		/// <summary>
		/// コマンドを処理する
		/// </summary>
		/// <param name="commandParser"></param>
		/// <returns></returns>
		public bool ProcessShellCommand(HslCommandParser commandParser, bool isShowLauncher) {
			// Stays false for HSL_EXIT, which only runs the Exit actor, so that command reports
			// false.
			bool ret = false;

			switch ((HslCommandParser.HslShellCommandType)commandParser.HslShellCommand) {
				case HslCommandParser.HslShellCommandType.HSL_OPEN:				//指定したファイルを開く
					// The single-open command does not read any source path here; with the
					// launcher shown it only reports success, otherwise it makes a new document.
					if (isShowLauncher) {
						ret = true;
					} else {
						ret = HslFileManager.Instance.NewDocument(true);
					}
					break;
				case HslCommandParser.HslShellCommandType.HSL_OPENS:			//複数のファイルを開く
					// With no paths the multi-open command acts like HSL_OPEN, showing the
					// launcher or making a new document.
					if (commandParser.HslSourcePaths.Count == 0) {
						if (isShowLauncher)
						{
							ret = true;
						}else
						{
							ret = HslFileManager.Instance.NewDocument(true);
						}
					} else {
						foreach (string file in commandParser.HslSourcePaths) {
							// HnRecentFiles.ini内のパスを変換して返す
							string path = ConvertNetfficePath(file);

							// Empty means the path was empty to begin with or the protocol
							// conversion left nothing, and that file is skipped.
							if (string.IsNullOrEmpty(path)) {
								continue;
							}

							// プロトコルをパスに変更
							path = ControlEngine.VfsManager.ConvertProtocolToFilePath(path);

							//スライドショーファイルかどうかを取得
							bool isShowFile = false;
							// Either slide-show extension, current or old, turns on the fourth
							// argument of OpenDocument.
							if (HslPathUtil.IsPowerPointShowFile(path) || HslPathUtil.IsOldPowerPointShowFile(path)) {
								isShowFile = true;
							}


							// ret is overwritten on each pass, so the result of the last file
							// attempted is the one returned.
							ret = HslFileManager.Instance.OpenDocument(path, true, false, isShowFile, false);

							// 最大起動可能数オーバー
							// ファイルを開けないときに無視する
							if (!ret && LastError == HslDef.FrameErrorType.TooManyWindow) {
								LastError = HslDef.FrameErrorType.No;
								break;
							}
						}
					}
					break;
				case HslCommandParser.HslShellCommandType.HSL_NEW:				//新規作成
					ret = HslFileManager.Instance.NewDocument(true);
					break;
				case HslCommandParser.HslShellCommandType.HSL_PRINTTO:			//プリンタ指定で印刷
				case HslCommandParser.HslShellCommandType.HSL_PRINT:			//印刷
					ret = HslFileManager.Instance.PrintDocument(commandParser.HslSourcePath, commandParser.HslPrinterName, (int)commandParser.PrintOption, commandParser.PrintPageCount, (int)commandParser.ColorType);
					break;
                // Once registration is done by PreProcessShellCommand, these two commands continue
                // as a plain start with a new document.
                case HslCommandParser.HslShellCommandType.HSL_REGSERVER:		//実行ファイル自己をシェルサーバーとして実行
                case HslCommandParser.HslShellCommandType.HSL_UNREGSERVER:	    //シェルサーバとして登録してる実行ファイルを削除
                    ret = HslFileManager.Instance.NewDocument(true);
					break;
				case HslCommandParser.HslShellCommandType.HSL_AUTOMATION:		// オートメーションで実行された場合
					// Class objects are registered before the hidden document is made, and display
					// stays false for both the new and the open branch.
					HslAppProxy.GetInstance().RegisterClassObjects();

					bool display = false;
					if (string.IsNullOrEmpty(commandParser.HslSourcePath)) {
						ret = HslFileManager.Instance.NewDocument(display);
					} else {
						ret = HslFileManager.Instance.OpenDocument(commandParser.HslSourcePath, display, false, false, false);
					}
					break;
				case HslCommandParser.HslShellCommandType.HSL_EMBEDDED:			// OLEで実行された場合
					// An embedded start makes a document with false passed to NewDocument, then
					// registers the document object with the native side.
					ret = HslFileManager.Instance.NewDocument(false);
					HslAppProxy.GetInstance().RegisterDocObject();
					break;
				case HslCommandParser.HslShellCommandType.HSL_SHOW:				// スライドショーを開く
					// With no source path, both slide-show commands fall back to a new document.
					if (string.IsNullOrEmpty(commandParser.HslSourcePath)) {
						ret = HslFileManager.Instance.NewDocument(true);
					} else {
						// プロトコルをパスに変更
						string path = ConvertNetfficePath(commandParser.HslSourcePath);
						// A conversion that yields nothing leaves ret false.
						if (!string.IsNullOrEmpty(path)) {
							path = ControlEngine.VfsManager.ConvertProtocolToFilePath(path);
							ret = HslFileManager.Instance.OpenDocument(path, true, false, true, false);
						}
					}
					break;
				case HslCommandParser.HslShellCommandType.HSL_SILENTSHOW:		// スライドショーを開く(画面非表示)
					if (string.IsNullOrEmpty(commandParser.HslSourcePath)) {
						ret = HslFileManager.Instance.NewDocument(true);
					} else {
						// プロトコルをパスに変更
						string path = ConvertNetfficePath(commandParser.HslSourcePath);
						if (!string.IsNullOrEmpty(path)) {
							path = ControlEngine.VfsManager.ConvertProtocolToFilePath(path);

							// Opens a temporary copy named from "~X" and the source file's
							// extension, so the original file is not the one handed to
							// OpenDocument.
							string tmpPath = HslBasePath.HslMakePathTemp("~X", 0, Path.GetExtension(path));
							try {
								File.Copy(path, tmpPath);
							} catch (IOException) {
								// An IOException from the copy ends the whole call with false
								// before any document opens.
								return false;
							}
							if (string.IsNullOrEmpty(tmpPath)) {
								return false;
							}
							// Only this call passes true as the last OpenDocument argument.
							ret = HslFileManager.Instance.OpenDocument(tmpPath, true, false, false, true);
						}
					}
					break;
				case HslCommandParser.HslShellCommandType.HSL_EXIT:				// 終了
					ActorManager.Run("Exit", null);
					break;
				case HslCommandParser.HslShellCommandType.HSL_EXPORT_JSON:		// Jsonに変換
					// The export and import cases that follow each show a message box with the
					// result, pass or fail, and return the file manager's result.
					ret = HslFileManager.Instance.ExportJsonDocument(commandParser.HslSourcePath, commandParser.DestPath, commandParser.DocID, commandParser.IsDB, commandParser.IsCollection);
					//連携用ライブラリを呼び出してる都合で、CLIから呼び出されても、メッセージボックスを表示して通知を行う
					if (!ret) {
						Talretec.Controls.MessageBox.Show(ControlEngine, "Fail: Export Json", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Error);
					} else {
						Talretec.Controls.MessageBox.Show(ControlEngine, "Success: Export Json", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Error);
					}
					break;
				case HslCommandParser.HslShellCommandType.HSL_IMPORT_JSON:		// Jsonから取り込み
					string sourceFileName = "";
					string zipFileName = "";
					string extractDir = "";

					// In DB mode the source path is the input file and no folder is given;
					// otherwise the source path is the folder and DestPath is the file. In both
					// modes the same file name goes in as the zip name.
					if (commandParser.IsDB) {
						sourceFileName = commandParser.HslSourcePath;
					} else {
						extractDir = commandParser.HslSourcePath;
						sourceFileName = commandParser.DestPath;
					}
					zipFileName = sourceFileName;

					ret = HslFileManager.Instance.ImportJsonDocument(sourceFileName, zipFileName, extractDir, commandParser.DocID, commandParser.IsDB, commandParser.IsCollection);
					//連携用ライブラリを呼び出してる都合で、CLIから呼び出されても、メッセージボックスを表示して通知を行う
					if (!ret) {
						Talretec.Controls.MessageBox.Show(ControlEngine, "Fail: Import Json", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Error);
					} else {
						Talretec.Controls.MessageBox.Show(ControlEngine, "Success: Import Json", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Error);
					}
					break;
				case HslCommandParser.HslShellCommandType.HSL_EXPORT_HTML:		// Htmlに変換
					ret = HslFileManager.Instance.ExportHtml(commandParser.HslSourcePath, commandParser.DestPath);
					//連携用ライブラリを呼び出してる都合で、CLIから呼び出されても、メッセージボックスを表示して通知を行う
					if (!ret) {
						Talretec.Controls.MessageBox.Show(ControlEngine, "Fail: Export Html", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Error);
					} else {
						Talretec.Controls.MessageBox.Show(ControlEngine, "Success: Export Html", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Error);
					}
					break;
				case HslCommandParser.HslShellCommandType.HSL_EXPORT_IMAGE:		// ImageType指定
					ret = HslFileManager.Instance.ExportImage(commandParser.HslSourcePath, commandParser.DestPath, commandParser.ImageType, commandParser.Resolution, commandParser.ImageWidth, commandParser.ImageHeight);
					//連携用ライブラリを呼び出してる都合で、CLIから呼び出されても、メッセージボックスを表示して通知を行う
					if (!ret) {
						Talretec.Controls.MessageBox.Show(ControlEngine, "Fail: Export Image", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Error);
					} else {
						Talretec.Controls.MessageBox.Show(ControlEngine, "Success: Export Image", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Error);
					}
					break;
				case HslCommandParser.HslShellCommandType.HSL_EXPORT_TEXT:		// Textに変換
					ret = HslFileManager.Instance.ExportText(commandParser.HslSourcePath, commandParser.DestPath);
					//連携用ライブラリを呼び出してる都合で、CLIから呼び出されても、メッセージボックスを表示して通知を行う
					if (!ret) {
						Talretec.Controls.MessageBox.Show(ControlEngine, "Fail: Export Text", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Error);
					} else {
						Talretec.Controls.MessageBox.Show(ControlEngine, "Success: Export Text", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Error);
					}
					break;
				case HslCommandParser.HslShellCommandType.HSL_EXPORT_PDF:		// Pdfに変換
					ret = HslFileManager.Instance.ExportPdf(commandParser.HslSourcePath, commandParser.DestPath);
					//連携用ライブラリを呼び出してる都合で、CLIから呼び出されても、メッセージボックスを表示して通知を行う
					if (!ret) {
						Talretec.Controls.MessageBox.Show(ControlEngine, "Fail: Export Pdf", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Error);
					} else {
						Talretec.Controls.MessageBox.Show(ControlEngine, "Success: Export Pdf", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Error);
					}
					break;
				default:
					// Values with no case here return false at once.
					return false;
			}

			return ret;
		}

		/// <summary>
		/// Idle関数
		/// </summary>
		/// <returns></returns>
		public bool OnIdle() {

			// The first idle pass releases native memory once through the start-up path of
			// ClearNativeMemory.
			if (firstIdle) {
				// ネイティブメモリ解放
				ClearNativeMemory(true);
				firstIdle = false;
			}

			// Every frame in the list gets OnIdle on each pass, and the method returns true each
			// time.
			foreach (HslFrame frame in Frames) {
				frame.OnIdle();
			}

			return true;
		}

		/// <summary>
		/// 単一フレームを作成する
		/// </summary>
		public HslFrame CreateFrame() {
			return CreateFrame(HslDef.FrameModeFlag.Normal);
		}

		/// <summary>
		/// 単一フレームを作成するメソッド
		/// </summary>
		/// <param name="mode">FrameModeFlag.Normal：通常起動 FrameModeFlag.Ole：ole起動</param>
		/// <returns></returns>
		public HslFrame CreateFrame(HslDef.FrameModeFlag mode) {
			// FrameModeNone makes no frame and returns null without changing LastError.
			if (mode == HslDef.FrameModeFlag.FrameModeNone) {
				return null;
			}

			LastError = HslDef.FrameErrorType.No;
			// Thirty frame windows already counted by FrameManager means no new frame; the message
			// is shown and TooManyWindow is left in LastError for callers such as the multi-open
			// loop.
			if (FrameManager.GetCount() >= 30) {

				// 最大起動可能数
				Talretec.Controls.MessageBox.Show(ControlEngine, StringManager.GetString("IDS_TALRETEC_BASE_ERROR_TOOMANY_WINDOW", false), "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Error);
				LastError = HslDef.FrameErrorType.TooManyWindow;
				return null;
			}

			//フレーム作成
			HslFrame newFrame = new HslFrame();
			// ランチャー画面ファイル起動設定 ※最近使ったファイル一覧にチェックがついた状態で開く
			if ((mode != HslDef.FrameModeFlag.Ole) &&
				(mode != HslDef.FrameModeFlag.NormalNoLauncher) &&
				FrameManager.GetFrames().Count == 0 &&
				!RecentManager.GetLauncherDontShowAgain(PathManager.AppName)) {
				newFrame.IsShowLauncher = true;
			}
			// The frame is built before it is added to the list, so lookups in the list do not see
			// it until CreateNewFrame returns.
			newFrame.CreateNewFrame();
			Add(newFrame);
			return newFrame;
		}

		/// <summary>
		/// 単一フレームを削除する
		/// </summary>
		/// <param name="frame"></param>
		public void RemoveFrame(HslFrame frame) {
			// Removing the last frame shuts down the WPF application through HslAppMain, so no
			// frame list outlives its frames.
			Frames.Remove(frame);	// フレーム配列への登録を解除
			if (Frames.Count == 0) {
				HslAppMain.Global_Application.Shutdown();
			}
		}

		/// <summary>
		/// フレームを検索する
		/// </summary>
		/// <param name="frameProxy"></param>
		/// <returns></returns>
		public HslFrame GetFrame(HslFrameProxy frameProxy) {
			foreach (HslFrame frame in Frames) {
				// Matches by reference on the proxy object and returns null when no frame has it.
				if (frame.FrameProxy == frameProxy) {
					return frame;
				}
			}
			return null;
		}

		/// <summary>
		/// 単一フレームを取得する
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public HslFrame GetFrame(string filePath) {
			if (string.IsNullOrEmpty(filePath)) {
				return null;
			}

			foreach (HslFrame frame in Frames) {
				string framefilePath = frame.GetDocumentPath();
				// A case-sensitive exact match with each frame's document path; an empty or null
				// path returns null before the loop.
				if (filePath.Equals(framefilePath)) {
					return frame;
				}
			}
			return null;
		}

		/// <summary>
		/// [i]番目の単一フレームを返す
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public HslFrame GetAt(int index) {
			// The List indexer throws ArgumentOutOfRangeException for an index outside 0 to
			// GetFrameCount() minus one.
			return Frames[index];
		}

		/// <summary>
		/// フレーム数を取得する
		/// </summary>
		/// <returns></returns>
		public int GetFrameCount() {
			return Frames.Count;
		}

		/// <summary>
		/// ネイティブメモリ解放
		/// </summary>
		/// <param name="isFirst">起動時にtrue</param>
		public void ClearNativeMemory(bool isFirst) {
			// Example: OnIdle calls with true after an earlier call already set clearMemory, and
			// the native release is skipped; a call with false always reaches the native release.
			if (isFirst && clearMemory) {
				return;
			}

			clearMemory = true;

			// ネイティブメモリ解放
			HslAppProxy.GetInstance().ClearMemory();
		}

		/// <summary>
		/// 指定されたパスのドキュメントが開かれているかどうか調べる
		/// </summary>
		/// <returns></returns>
		public int FindDocumentOpened(string filePath) {
			// The int result comes straight from the native lookup and is not read here.
			return HslAppProxy.GetInstance().FindDocumentOpened(filePath);
		}

		/// <summary>
		/// 自動保存復旧
		/// </summary>
		public bool RecoverAutoSave() {
			// On success the current frame's launcher is closed, which requires a current frame to
			// exist at that time.
			if (HslAppProxy.GetInstance().RecoverAutoSave()) {
				//ランチャーを閉じる
				HslApp.Instance.Current.FrameWindow.Launcher.Close();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Snapshots the app name and recent-info path now, so ResetEnv later uses these values and
		/// not whatever the managers hold at that point.
		/// </summary>
		public void SetResetEnv(bool isReset) {
			isResetEnv = isReset;

			resetAppName = PathManager.AppName;
			pathRecentInfo = ControlEngine.PathManager.RecentInfoPath;
		}

		public void ResetRecentFile() {
			if (!isResetEnv) {
				return;
			}
			// Clears the recent-file list under the fixed key "HShow", and only when a reset was
			// requested.
			ControlEngine.RecentManager.ClearRecentFileList("HShow");
		}

		/// <summary>
		/// 最近使ったファイル情報を削除．
		/// </summary>
		public void ResetEnv() {
			if (!isResetEnv) {
				return;
			}

			// Clears the section named by the captured app name in the captured recent-info ini
			// file.
			IniManager recentIni = new IniManager(pathRecentInfo, false);
			recentIni.Clear(resetAppName, null, null, false);
		}

		/// <summary>
		/// DRMモジュールをネイティブ側に登録する
		/// </summary>
		public void RegisterDRMModule() {
			HslAppProxy.GetInstance().RegisterDRMModule();
		}

		/// <summary>
		/// テーマサムネイル化
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public IntPtr GetThemeThumbnail(string filePath) {
			return HslAppProxy.GetInstance().GetThemeThumbnail(filePath);
		}

		/// <summary>
		/// ユーザー配下デザイン(.POTX)格納用フォルダ取得
		/// </summary>
		/// <returns></returns>
		public string GetUserDesignFolderPath() {
			return HslAppProxy.GetInstance().GetUserDesignFolderPath();
		}

		/// <summary>
		/// フレーム配列を全て解放する
		/// </summary>
		void ClearFrame() {
			Frames.Clear();
		}

		/// <summary>
		/// フレームを取得する
		/// </summary>
		/// <param name="frameWindow"></param>
		/// <returns></returns>
		HslFrame Get(FrameWindow frameWindow) {
			// Returns null for a null window or a null frame list.
			if (null == frameWindow) {
				return null;
			}

			if (null == Frames) {
				return null;
			}
			// A child window is mapped to its owner first, so any window inside a frame resolves
			// to the HslFrame that owns it.
			if (null != frameWindow.OwnerFrameRef) {
				frameWindow = frameWindow.OwnerFrameRef;
			}

			// The comparison is by reference against each frame's own window, and null comes back
			// when nothing matches.
			foreach (HslFrame frame in Frames) {
				if (frame.FrameWindow == frameWindow) {
					return frame;
				}
			}
			return null;
		}


		/// <summary>
		/// フレーム配列に追加する
		/// </summary>
		/// <param name="frame"></param>
		void Add(HslFrame frame) {
			// No duplicate check is made, so the caller must add a frame only once;
			// CreateFrame(mode) is where new frames come in.
			Frames.Add(frame);
		}


		/// <summary>
		/// Netfficeパス→Url形式への変換
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns>変換された文字列</returns>
		string ConvertNetfficePath(string filePath) {
			// Null or empty input returns null, which the shell-command callers treat as a file to
			// skip.
			if (string.IsNullOrEmpty(filePath)) {
				return null;
			}

			string path = null;
			// Netffice形式かどうか判定
			if (AppProxy.IsNetfficeProtocol(filePath)) {
				// The conversion fills path through the ref argument; only the no-error code
				// returns at once.
				int ret = AppProxy.ConvertNetfficeProtocolToUrl(filePath, ref path);
				if (ret == (int)HnNetfficeDef.HnNetfficeConvertErrorCode.HNNETFFICECONVERTERRORCODE_NOERROR) {
					// エラーなし
					return path;
				}

				// Each failure code shows a warning chosen by its own key, with any other code
				// falling back to the general failure text, and then the method returns whatever
				// the conversion left in path.
				string resKey = "";

				// 失敗した場合は原因ごとにエラーメッセージを表示
				if (ret == (int)HnNetfficeDef.HnNetfficeConvertErrorCode.HNNETFFICECONVERTERRORCODE_ACCOUNT_NOT_MATCH) {
					// アカウント不一致エラー
					resKey = "IDS_NETFFICE_PROTOCOL_ACCOUNT_NOT_MATCH";
				} else if (ret == (int)HnNetfficeDef.HnNetfficeConvertErrorCode.HNNETFFICECONVERTERRORCODE_USER_CANCEL) {
					// ユーザキャンセル
					resKey = "IDS_NETFFICE_PROTOCOL_CONVERTING_USER_CANCEL";
				} else {
					resKey = "IDS_NETFFICE_PROTOCOL_CONVERTING_FAIL";
				}
				// エラーメッセージを表示
				Talretec.Controls.MessageBox.Show(ControlEngine
											, StringManager.GetString(resKey)
											, StringManager.GetString("IDS_TASKTITLE")
											, Talretec.Controls.MessageBox.ButtonStyle.Ok
											, Talretec.Controls.MessageBox.IconStyle.Warning);
			} else {
				// Paths that are not in the protocol format come back unchanged.
				path = filePath;
			}

			return path;
		}
	}
}
