using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Frame;
using Talretec.Frame.UxXml;
using Talretec.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Windows;

namespace Talretec.Foundation.UI.Addin
{
    /// <summary>
    /// Dll 애드인 어댑터
    /// </summary>
    internal sealed class DllAddinAdapter : AddinAdapter
    {
        #region Private Constants
        /// <summary>
        /// 문자열 리소스 파일명
        /// </summary>
        private const string StringResourceFileName = "strings.xaml";
        #endregion Private Constants

        #region Private Field
        private Assembly assembly;
        private Dictionary<string, TalretecWorkspaceItemBase> workspaceItemBases;
        private List<ICommandObserver> commandObservers;
        private bool disposed;
        #endregion Private Field

        #region Private Property
        /// <summary>
        /// dll 어셈블리
        /// </summary>
        private Assembly Assembly
        {
            // Loading is lazy and happens once. The first access loads the assembly, creates the
            // main add-in class and calls OnStartup. If loading fails, assembly stays null and
            // every later access retries.
            get
            {
                if (assembly == null)
                {
                    try
                    {
                        // Load failures are swallowed on purpose. The adapter then simply has no
                        // DLL content.
                        assembly = Assembly.LoadFile(Manifest.GetEntryAssemblyPath());
                    }
                    catch (Exception) { }

                    if (assembly!=null)
                    {
                        System.Type[] types = assembly.GetTypes();
                        foreach (System.Type type in types)
                        {
                            // Only direct subclasses of TalretecAddinBase count; deeper subclasses
                            // are not matched. The first one that constructs with the frame-engine
                            // argument becomes AddinMain.
                            if (type.BaseType == typeof(TalretecAddinBase))
                            {
                                try
                                {
                                    TalretecAddinBase m = Activator.CreateInstance(type, TalretecFrameEngine) as TalretecAddinBase;
                                    if (m != null)
                                    {
                                        AddinMain = m;
                                        break;
                                    }
                                }
                                catch (Exception) { }
                            }
                        }
                    }

                    // OnStartup is attempted even when the load failed. InvokeAddinBaseMethod does
                    // nothing while AddinMain is null.
                    InvokeAddinBaseMethod("OnStartup");
                }
                return assembly;
            }
        }

        /// <summary>
        /// 워크스페이스 아이템 기본 클래스 컬렉션
        /// </summary>
        private Dictionary<string, TalretecWorkspaceItemBase> WorkspaceItemBases
        {
            get
            {
                if (workspaceItemBases == null)
                {
                    workspaceItemBases = new Dictionary<string, TalretecWorkspaceItemBase>();
                }
                return workspaceItemBases;
            }
        }

        /// <summary>
        /// 커맨드 옵저버 컬렉션
        /// </summary>
        private List<ICommandObserver> CommandObservers
        {
            get
            {
                if (commandObservers == null)
                {
                    commandObservers = new List<ICommandObserver>();
                }
                return commandObservers;
            }
        }
        #endregion Private Property

        #region Ctor
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="manifest"></param>
        public DllAddinAdapter(FrameEngine engine, AddinManifest manifest)
            : base(engine, manifest)
        {
            // The adapter subscribes here so it can notify command observers after each actor
            // runs. It unsubscribes in Dispose, which keeps the ActorManager from holding this
            // adapter alive.
            engine.ControlEngine.ActorManager.AfterRunActor += ActorManager_AfterRunActor;
        }
        #endregion Ctor

        /// <summary>
        /// Loads the entry assembly, which creates the add-in's main class and runs its OnStartup;
        /// false when the assembly cannot be loaded.
        /// </summary>
        internal bool Startup()
        {
            return Assembly != null;
        }

        #region Implements AddinAdapter
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // OnShutdown must run before the workspace items and observers are torn down, so
                // the add-in still sees its state.
                InvokeAddinBaseMethod("OnShutdown");

                if (FrameEngine != null)
                {
                    // Unsubscribing before the observer list is cleared keeps notifications from
                    // reaching disposed items.
                    FrameEngine.ControlEngine.ActorManager.AfterRunActor -= ActorManager_AfterRunActor;
                }

                if (workspaceItemBases != null)
                {
                    foreach (TalretecWorkspaceItemBase item in workspaceItemBases.Values)
                    {
                        item.Dispose();
                    }
                    workspaceItemBases = null;
                }

                if (commandObservers != null)
                {
                    commandObservers.Clear();
                    commandObservers = null;
                }

                AddinMain = null;
                assembly = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }


        /// <summary>
        /// 문자열 사전 로드
        /// </summary>
        /// <returns></returns>
        protected override ResourceDictionary LoadStrings()
        {
            // When the entry DLL is missing, this returns null instead of throwing. GetString then
            // yields null for every id.
            if (File.Exists(Manifest.GetEntryAssemblyPath()))
            {
                string resourceUri = GetResourceUri(StringResourceFileName);
                return new ResourceDictionary { Source = new Uri(resourceUri) };
            }
            return null;
        }

        /// <summary>
        /// 이미지 로드
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        protected override Controls.Image LoadImage(string fileName)
        {
            //dll은 리소스에 바이너리 파일로 존재함으로 Dll 리소스 Uri를 만들어 주어야한다.
            string resourceUri = GetResourceUri(fileName);
            // The image source is a pack URI into the DLL's culture-specific resources, not a file
            // path.
            return new Controls.Image(FrameEngine.ControlEngine, resourceUri);
        }

        /// <summary>
        /// 워크스페이스 아이템 로드
        /// </summary>
        /// <param name="ownerFrame"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        protected override Controls.Views.WorkspaceItem LoadWorkspaceItem(Controls.Views.FrameWindow ownerFrame, string id)
        {
            // The workspace item's UxXml is an embedded resource, and its lookup is
            // culture-specific.
            XmlNode xmlDoc = GetEmbededUxXmlDoc(ElementName.WorkspaceItem, id);
            if (xmlDoc == null) return null;

            WorkspaceItem workspaceItem = FrameEngine.UxXmlLoader.LoadView(xmlDoc) as WorkspaceItem;

            if (workspaceItem != null)
            {
                // The add-in class is found by scanning the assembly. It must directly subclass
                // TalretecWorkspaceItemBase and report the same Id. Every candidate is constructed
                // during the search, and the ones with a different Id are discarded without
                // disposal.
                foreach (var type in Assembly.GetTypes())
                {
                    if (type.BaseType == typeof(TalretecWorkspaceItemBase))
                    {
                        TalretecWorkspaceItemBase m = Activator.CreateInstance(type, new object[]{ AddinMain,
                        ownerFrame.Id, workspaceItem, TalretecFrameEngine}) as TalretecWorkspaceItemBase;

                        if (m != null && m.Id == id)
                        {
                            // The key is the frame id plus the item id, so the same item in two
                            // frames gets separate backing objects. Add throws on a duplicate key,
                            // and GetWorkspaceItem swallows that exception.
                            string key = ownerFrame.Id + id;
                            WorkspaceItemBases.Add(key, m);
                            // Only the items that opt in through ICommandObserver are told about
                            // command execution.
                            if (m is ICommandObserver)
                            {
                                CommandObservers.Add(m as ICommandObserver);
                            }
                            break;
                        }
                    }
                }
            }

            return workspaceItem;
        }

        #endregion

        #region Event Handler
        /// <summary>
        /// 명령 실행 후 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ActorManager_AfterRunActor(object sender, RunEventArgs e)
        {
            // The property getter never returns null, so this check always passes. Reading it just
            // creates an empty list.
            if (CommandObservers != null)
            {
                foreach (ICommandObserver observer in CommandObservers)
                {
                    observer.OnCommandExecuted(e.Command, e.RunningSourceType);
                }
            }
        }
        #endregion

        #region Private Method

        /// <summary>
        /// 다이얼로그 로드
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        protected override Controls.Views.Dialog LoadDialog(string id)
        {
            XmlNode xmlDoc = GetEmbededUxXmlDoc(ElementName.Dialog, id);
            if (xmlDoc == null) return null;

            // The dialog is built fresh each time, then paired with the first direct
            // TalretecDialogBase subclass whose Id matches. If there is no match, the dialog has
            // no DialogBase.
            DllAddinDialog dialog = new DllAddinDialog(FrameEngine.ControlEngine, xmlDoc);
            dialog.AddinAdapter = this;
            foreach (var type in Assembly.GetTypes())
            {
                if (type.BaseType == typeof(TalretecDialogBase))
                {
                    TalretecDialogBase m = Activator.CreateInstance(type, new object[] { AddinMain, dialog, TalretecFrameEngine }) as TalretecDialogBase;
                    if (m != null && m.Id == id)
                    {
                        dialog.DialogBase = m;
                        break;
                    }
                }
            }
            
            return dialog;
        }

        /// <summary>
        /// 액터 생성
        /// </summary>
        /// <param name="nameOrExpression"></param>
        /// <returns></returns>
        protected override ITalretecAddinActor LoadAddinActor(string nameOrExpression)
        {
            // UxXml expressions handled by the base class take priority. Only after that is the
            // name treated as a type in the assembly.
            ITalretecAddinActor actor = base.LoadAddinActor(nameOrExpression);

            if (actor == null)
            {
                actor = CreateAddinActorFromAssembly(nameOrExpression);
            }

            return actor;
        }

        /// <summary>
        /// 업데이터 생성
        /// </summary>
        /// <param name="nameOrExpression"></param>
        /// <returns></returns>
        protected override ITalretecAddinUpdater LoadAddinUpdater(string nameOrExpression)
        {
            ITalretecAddinUpdater updater = base.LoadAddinUpdater(nameOrExpression);

            if (updater == null)
            {
                updater = CreateAddinUpdaterFromAssembly(nameOrExpression);
            }

            return updater;
        }

        /// <summary>
        /// dll 리소스 Uri 형식 얻기
        /// </summary>
        /// <param name="resourceName"></param>
        /// <returns></returns>
        private string GetResourceUri(string resourceName)
        {
            return string.Format("pack://application:,,,/{0};component/Resource/{1}/{2}",
                Assembly.GetName().Name,
                FrameEngine.ControlEngine.PathManager.CultureName,
                resourceName);
        }

        /// <summary>
        /// 임베드 된 UxXml문서를 찾아 해당 문서를 리턴한다.
        /// </summary>
        /// <param name="nodeName"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private XmlNode GetEmbededUxXmlDoc(string nodeName, string id)
        {
            string source = Manifest.GetSourceAttrValue(nodeName, id);
            if (source == null) return null;

            // The manifest resource name follows the form Assembly.Resource.Culture.source.
            // Example: A, C and v.xml give A.Resource.C.v.xml.
            string resourceName = string.Format("{0}.Resource.{1}.{2}",
                Assembly.GetName().Name,
                FrameEngine.ControlEngine.PathManager.CultureName,
                source);
            //(-)하이픈을 (_)언더바로 변경
            resourceName = resourceName.Replace("-", "_");

            XmlDocument xmlDoc = FrameEngine.UxXmlLoader.GetXmlDocFromAssembly(resourceName, Assembly);
            if (xmlDoc == null)
            {
                return null;
            }
            else
            {
                // Each loaded node is tagged with this add-in's id, so the UxXml it produces can
                // be traced back to this add-in.
                AddinManifestLoader.AddAddinIdAttr(xmlDoc, xmlDoc.DocumentElement, Manifest.Id);
                return xmlDoc.DocumentElement;
            }
        }

        /// <summary>
        /// 어셈블리에 포함된 클래스에서 액터 생성하기
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private ITalretecAddinActor CreateAddinActorFromAssembly(string name)
        {
            // The instance is kept only if it implements the actor interface. Otherwise the
            // created object is dropped.
            object instance = ReflectionUtil.CreateInstance(Assembly, name);
            if (instance == null) return null;

            if (instance is ITalretecAddinActor)
            {
                return instance as ITalretecAddinActor;
            }

            return null;
        }

        /// <summary>
        /// 어셈블리에 포함된 클래스에서 업데이터 생성하기
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private ITalretecAddinUpdater CreateAddinUpdaterFromAssembly(string name)
        {
            object instance = ReflectionUtil.CreateInstance(Assembly, name);
            if (instance == null) return null;

            if (instance is ITalretecAddinUpdater)
            {
                return instance as ITalretecAddinUpdater;
            }

            return null;
        }

        /// <summary>
        /// TalretecAddinBase의 메서드 실행
        /// </summary>
        /// <param name="methodName"></param>
        /// <returns></returns>
        private bool InvokeAddinBaseMethod(string methodName)
        {
            try
            {
                if (AddinMain != null)
                {
                    // The method is looked up as a non-public instance method on the base type, so
                    // add-ins can override lifecycle hooks without exposing them. All failures are
                    // swallowed and reported as false.
                    MethodInfo mi = typeof(TalretecAddinBase).GetMethod(methodName,
                            BindingFlags.Instance | BindingFlags.NonPublic);

                    if (mi != null)
                    {
                        mi.Invoke(AddinMain, null);
                        return true;
                    }
                }
            }
            catch { }
            return false;
        }
        #endregion
    }
}
