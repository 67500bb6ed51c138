/*
 * Base class for add-in adapters. It keeps one add-in's manifest and the host FrameEngine, and
 * builds per-adapter caches of strings, images, workspace items, context menus, commands, actors
 * and updaters, each only when first needed. Images, workspace items, actors and updaters follow
 * one pattern: look in the dictionary, and on a miss call a Load method the subclass supplies,
 * catching its exceptions as a null result. Only non-null results are cached, so a failed load is
 * tried again on the next request. Dialogs are loaded anew on every request. Dispose releases
 * every cached object, then the helper engine and interpreter, and finally drops FrameEngine.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Frame;
using Talretec.Frame.UxXml;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;

namespace Talretec.Foundation.UI.Addin
{
    /// <summary>
    /// 애드인 어댑터
    /// </summary>
    public abstract class AddinAdapter : IDisposable
    {
        #region Private Field
        /// <summary>
        /// Created on first use of the TalretecFrameEngine property and disposed together with the
        /// adapter.
        /// </summary>
        private TalretecFrameEngine talretecFrameEngine;
        /// <summary>
        /// Keyed by the actor value followed by the updater value, as built in GetAddinCommand.
        /// </summary>
        private Dictionary<string, Command> addinCommands;
        private Dictionary<string, ITalretecAddinActor> addinActors;
        private Dictionary<string, ITalretecAddinUpdater> addinUpdaters;
        private ResourceDictionary stringDic;
        private Dictionary<string, Controls.Image> images;
        private UxXmlCommandInterpreter uxXmlCommandInterpreter;
        /// <summary>
        /// Keyed by manifest Id, owner frame Id and item id, joined with no separator.
        /// </summary>
        private Dictionary<string, WorkspaceItem> workspaceItems;
        private Dictionary<string, ContextMenu> contextMenus;
        /// <summary>
        /// Set at the end of Dispose(bool) so that later calls return at once.
        /// </summary>
        private bool disposed;
        #endregion Private Field

        #region Internal Property
        /// <summary>
        /// 애드인 메인 클래스
        /// </summary>
        public TalretecAddinBase AddinMain { get; protected set; }

        /// <summary>
        /// 프레임 엔진
        /// </summary>
        protected FrameEngine FrameEngine { get; set; }

        /// <summary>
        /// 애드인 UI모듈용 프레임엔진
        /// </summary>
        internal TalretecFrameEngine TalretecFrameEngine
        {
            get
            {
                if (talretecFrameEngine == null)
                {
                    // The helper wraps this adapter and its FrameEngine. After Dispose has set
                    // FrameEngine to null, a new access here makes the constructor throw
                    // ArgumentNullException.
                    talretecFrameEngine = new TalretecFrameEngine(FrameEngine, this);
                }
                return talretecFrameEngine;
            }
        } 
        #endregion Internal Property

        #region Private Property
        /// <summary>
        /// 애드인 명령
        /// </summary>
        private Dictionary<string, Command> AddinCommands
        {
            get
            {
                if (addinCommands == null)
                {
                    addinCommands = new Dictionary<string, Command>();
                }
                return addinCommands;
            }
        }

        /// <summary>
        /// 애드인 액터 컬렉션
        /// </summary>
        protected Dictionary<string, ITalretecAddinActor> AddinActors
        {
            get
            {
                if (addinActors == null)
                {
                    addinActors = new Dictionary<string, ITalretecAddinActor>();
                }
                return addinActors;
            }
        }

        /// <summary>
        /// 애드인 업데이터 컬렉션
        /// </summary>
        protected Dictionary<string, ITalretecAddinUpdater> AddinUpdaters
        {
            get
            {
                if (addinUpdaters == null)
                {
                    addinUpdaters = new Dictionary<string, ITalretecAddinUpdater>();
                }
                return addinUpdaters;
            }
        }

        /// <summary>
        /// 이미지 컬렉션
        /// </summary>
        protected Dictionary<string, Controls.Image> Images
        {
            get
            {
                if (images == null)
                {
                    images = new Dictionary<string, Controls.Image>();
                }
                return images;
            }
        }

        /// <summary>
        /// 문자열 사전
        /// </summary>
        protected ResourceDictionary StringDic
        {
            get
            {
                if (stringDic == null)
                {
                    //문자열 사전은 빈 값이라도 인스턴스가 생성되어 있어야 한다.
                    stringDic = new ResourceDictionary();

                    // If LoadStrings throws, the empty dictionary created above stays. If it
                    // returns null, the field becomes null and the next access tries to load
                    // again, which is why GetString also checks for null.
                    try
                    {
                        stringDic = LoadStrings();
                    }
                    catch (Exception) { }
                }
                return stringDic;
            }
        }

        /// <summary>
        /// UxML 명령 해석기
        /// </summary>
        protected UxXmlCommandInterpreter UxXmlCommandInterpreter
        {
            get
            {
                if (uxXmlCommandInterpreter == null)
                {
                    uxXmlCommandInterpreter = new UxXmlCommandInterpreter();
                }
                return uxXmlCommandInterpreter;
            }
        }

        /// <summary>
        /// 워크스페이스 아이템
        /// </summary>
        protected Dictionary<string, WorkspaceItem> WorkspaceItems
        {
            get
            {
                if (workspaceItems == null)
                {
                    workspaceItems = new Dictionary<string, WorkspaceItem>();
                }
                return workspaceItems;
            }
        }

        /// <summary>
        /// 우클릭 메뉴
        /// </summary>
        protected Dictionary<string, ContextMenu> ContextMenus
        {
            get
            {
                if (contextMenus == null)
                {
                    contextMenus = new Dictionary<string, ContextMenu>();
                }
                return contextMenus;
            }
        }
        #endregion Private Property
        
        #region Public Property
        /// <summary>
        /// 매니패스트
        /// </summary>
        public AddinManifest Manifest { get; private set; }
        #endregion

        #region Ctor/Dtor
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="manifest"></param>
        public AddinAdapter(FrameEngine engine, AddinManifest manifest)
        {
            FrameEngine = engine;
            Manifest = manifest;
        }

        /// <summary>
        /// 소멸자
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// 소멸자
        /// </summary>
        /// <param name="disposing">소멸 컨텐츠</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Cached objects are disposed before the helper engine and interpreter.
                if (addinCommands != null)
                {
                    foreach (Command item in addinCommands.Values)
                    {
                        item.Dispose();
                    }
                    addinCommands = null;
                }

                if (addinActors != null)
                {
                    foreach (ITalretecAddinActor item in addinActors.Values)
                    {
                        ((IDisposable)item).Dispose();
                    }
                    addinActors = null;
                }

                if (addinUpdaters != null)
                {
                    foreach (ITalretecAddinUpdater item in addinUpdaters.Values)
                    {
                        ((IDisposable)item).Dispose();
                    }
                    addinUpdaters = null;
                }

                // The string dictionary is only dropped, not disposed.
                stringDic = null;

                if (images != null)
                {
                    foreach (Controls.Image image in images.Values)
                    {
                        image.Dispose();
                    }
                    images.Clear();
                }

                if (workspaceItems != null)
                {
                    foreach (WorkspaceItem item in workspaceItems.Values)
                    {
                        item.Dispose();
                    }
                    workspaceItems = null;
                }

                if (contextMenus != null)
                {
                    foreach (ContextMenu item in contextMenus.Values)
                    {
                        item.Dispose();
                    }
                    contextMenus = null;
                }

                // FrameEngine is cleared last. Subclasses call base.Dispose after their own
                // cleanup, so that cleanup still sees FrameEngine set.
                if (talretecFrameEngine != null)
                {
                    talretecFrameEngine.Dispose();
                    talretecFrameEngine = null;
                }

                if (uxXmlCommandInterpreter != null)
                {
                    uxXmlCommandInterpreter.Dispose();
                    uxXmlCommandInterpreter = null;
                }

                FrameEngine = null;
            }
            // Marked as disposed even when called with disposing false, in which case nothing is
            // released.
            disposed = true;
        }
        #endregion


        #region Protected Method
        /// <summary>
        /// 문자열 사전을 로딩한다.
        /// </summary>
        /// <returns></returns>
        protected abstract ResourceDictionary LoadStrings();

        /// <summary>
        /// 이미지를 로딩한다.
        /// </summary>
        /// <param name="fileNameOrUrl">파일 이름</param>
        /// <returns></returns>
        protected abstract Controls.Image LoadImage(string fileNameOrUrl);

        /// <summary>
        /// FrameWindow에 포함될 WorkspaceItem을 로드한다.
        /// </summary>
        /// <param name="ownerFrame">소속 프레임 객체</param>
        /// <param name="id">워크스페이스 아이템 식별자</param>
        /// <returns></returns>
        protected abstract Controls.Views.WorkspaceItem LoadWorkspaceItem(Controls.Views.FrameWindow ownerFrame, string id);

        /// <summary>
        /// 다이얼로그를 로딩한다.
        /// </summary>
        /// <param name="id">다이얼로그 식별자</param>
        /// <returns></returns>
        protected abstract Dialog LoadDialog(string id);
        #endregion
        #region Public Method
        /// <summary>
        /// 문자열 사전에서 해당되는 아이디의 값을 리턴한다.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetString(string id)
        {
            // A null or empty id, a missing dictionary, a missing key or a non-string value all
            // give null.
            if (string.IsNullOrEmpty(id)) return null;
            if (StringDic == null) return null;

            return StringDic[id] as string;
        }

        /// <summary>
        /// 이미지를 리턴
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public Controls.Image GetImage(string fileName)
        {
            Controls.Image image;

            // A cached image is returned as it is; RefCount is raised only once, when the image
            // first enters the cache.
            if (Images.TryGetValue(fileName, out image))
            {
                return image;
            }

            try
            {
                // Exceptions from LoadImage are swallowed, which leaves image null.
                image = LoadImage(fileName);
            }
            catch (Exception) { }

            // An image whose Source did not resolve is not cached and the call returns null, so
            // the next request tries loading again.
            if (image != null && image.Source != null)
            {
                Images.Add(fileName, image);
                image.RefCount++;
                return image;
            }

            return null;
        }

        /// <summary>
        /// 워크스페이스 아이템을 리턴
        /// </summary>
        /// <param name="ownerFrame"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public Controls.Views.WorkspaceItem GetWorkspaceItem(Controls.Views.FrameWindow ownerFrame, string id)
        {
            // For example, manifest Id "m", frame Id "f" and id "ws" give the key "mfws", so one
            // instance is kept per add-in, frame and item.
            string key = Manifest.Id + ownerFrame.Id + id;
            WorkspaceItem item;

            if (!WorkspaceItems.TryGetValue(key, out item))
            {
                try
                {
                    //워크스페이스아이템은 다이얼로그와 달리 한 번만 생성된다.
                    item = LoadWorkspaceItem(ownerFrame, id);
                }
                catch (Exception) { }

                if (item != null)
                {
                    WorkspaceItems.Add(key, item);
                }
            }

            // A missing Id, Caption or Image is filled from the requested id, the manifest name
            // and the manifest icon on every call, cached or new. Values that are already set are
            // left alone.
            if (item != null)
            {
                if (item.Id == null)
                {
                    item.Id = id;
                }
                if (item.Caption == null)
                {
                    item.Caption = Manifest.Name;
                }
                if (item.Image == null)
                {
                    item.Image = Manifest.GetIcon("16");
                }
            }

            return item;
        }

        /// <summary>
        /// 컨텍스트 메뉴 로드
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Controls.Views.ContextMenu GetContextMenu(string id)
        {
            ContextMenu menu;
            // Only menus described in the manifest are built, through the frame's UxXml loader. A
            // node that does not load as a ContextMenu gives null and nothing is cached. This path
            // has no try/catch, so exceptions from the loader reach the caller.
            if (!ContextMenus.TryGetValue(id, out menu))
            {
                XmlNode node = Manifest.GetContextMenuNode(id);
                if (node != null)
                {
                    menu = FrameEngine.UxXmlLoader.LoadView(node) as ContextMenu;
                    if (menu != null)
                    {
                        ContextMenus.Add(id, menu);
                    }
                }
            }
            return menu;
        }

        /// <summary>
        /// 다이얼로그 로드
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Dialog GetDialog(string id)
        {
            Dialog dialog = null;
            //다이얼로그는 캐슁을 하지 않도록 한다.
            try
            {
                // Exceptions from LoadDialog are swallowed and the call then returns null.
                dialog = LoadDialog(id);
            }
            catch (Exception) { }

            if (dialog != null)
            {
                // Id and Caption default to the requested id and the manifest name.
                if (dialog.Id == null)
                {
                    dialog.Id = id;
                }
                if (dialog.Caption == null)
                {
                    dialog.Caption = Manifest.Name;
                }
            }

            return dialog;
        }

        /// <summary>
        /// WPS 스크립트 명령 생성
        /// </summary>
        /// <param name="actorAttrValue"></param>
        /// <param name="updaterAttrValue"></param>
        /// <returns></returns>
        public Command GetAddinCommand(string actorAttrValue, string updaterAttrValue = null)
        {
            // A null updater formats as an empty string. Actor "{x}" with no updater therefore
            // gets the key "{x}", and the same pair always returns the same Command, created once
            // with the manifest's name and description.
            string key = string.Format("{0}{1}", actorAttrValue, updaterAttrValue);

            Command command = null;
            if (!AddinCommands.TryGetValue(key, out command))
            {
                command = Command.Create(key);
                command.Caption = Manifest.Name;
                command.Desc = Manifest.Desc;
                command.Actor = actorAttrValue;
                command.Updater = updaterAttrValue;
                AddinCommands.Add(key, command);
            }

            return command;
        }      

        /// <summary>
        /// 액터 객체 리턴
        /// </summary>
        /// <param name="actorAttrValue"></param>
        /// <returns></returns>
        public ITalretecAddinActor GetAddinActor(string actorAttrValue)
        {
            ITalretecAddinActor actor = null;

            // A failed or null load is not cached, so a later call with the same value runs
            // LoadAddinActor again.
            if (!AddinActors.TryGetValue(actorAttrValue, out actor))
            {
                try
                {
                    actor = LoadAddinActor(actorAttrValue);
                }
                catch (Exception) { }
                
                if (actor != null)
                {
                    AddinActors.Add(actorAttrValue, actor);
                }
            }
            
            return actor;
        }

        /// <summary>
        /// 업데이터 객체 리턴
        /// </summary>
        /// <param name="updaterAttrValue"></param>
        /// <returns></returns>
        public ITalretecAddinUpdater GetAddinUpdater(string updaterAttrValue)
        {
            ITalretecAddinUpdater updater = null;

            // Same caching rule as for actors: only a non-null updater is stored.
            if (!AddinUpdaters.TryGetValue(updaterAttrValue, out updater))
            {
                try
                {
                    updater = LoadAddinUpdater(updaterAttrValue);
                }
                catch (Exception) { }

                if (updater != null)
                {
                    AddinUpdaters.Add(updaterAttrValue, updater);
                }
            }

            return updater;
        }

        /// <summary>
        /// 액터 생성
        /// </summary>
        /// <param name="nameOrExpression"></param>
        /// <returns></returns>
        protected virtual ITalretecAddinActor LoadAddinActor(string nameOrExpression)
        {
            //UxXml 명령 액터
			if (nameOrExpression.StartsWith("{") && nameOrExpression.EndsWith("}")) 
            {
                // Any value wrapped in braces becomes a UxXmlCommandActor. The whole expression,
                // braces included, is captured and passed to the interpreter each time the actor
                // runs, and the bool result is stored in e.EventData.
                UxXmlCommandActor actor = new UxXmlCommandActor();
                actor.OnRun += (object sender, ItemEventArgs<bool> e) => {
                    // The interpreter is created by its property on the first run, not when the
                    // actor is built.
                    e.EventData = UxXmlCommandInterpreter.Interpret(FrameEngine, this, nameOrExpression);
                };
                return actor;
            }

            // Other values give null here; subclasses add their own lookup by overriding this
            // method.
            return null;
        }

        /// <summary>
        /// 업데이터 생성
        /// </summary>
        /// <param name="nameOrExpression"></param>
        /// <returns></returns>
        protected virtual ITalretecAddinUpdater LoadAddinUpdater(string nameOrExpression)
        {
 	        // There are no built-in updaters, so this returns null unless a subclass overrides it.
 	        return null;
        }

        /// <summary>
        /// 애드인 경로에 파일의 풀 경로 리턴
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string GetFullPath(string fileName)
        {
            // Joins the add-in root directory, the manifest's DirName and fileName with
            // backslashes: root R, dir "tool" and "a.png" give "R\tool\a.png".
            return string.Format("{0}\\{1}\\{2}",
                FrameEngine.ControlEngine.PathManager.AddinRootDir,
                Manifest.DirName,
                fileName);
        }

        /// <summary>
        /// 소스 파일명 리턴
        /// </summary>
        /// <param name="nodeName"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        protected string GetTargetSource(string nodeName, string id)
        {
            string source = null;
            if (Manifest.FrameOverrides != null)
            {
                // Selects the first nodeName element anywhere in FrameOverrides whose attribute
                // named by AttributeName.Id equals id. For example, nodeName "Dialog" and id "d1"
                // match a Dialog element with that attribute set to 'd1'.
                string xmlPath = string.Format("//{0}[@{1}='{2}']",
                       nodeName,
                       AttributeName.Id,
                       id);

                XmlNode workItem = Manifest.FrameOverrides.SelectSingleNode(xmlPath);

                if (workItem != null &&
                    workItem.Attributes[AttributeName.Source] != null)
                {
                    source = workItem.Attributes[AttributeName.Source].Value;
                }
            }

            // Having no overrides, no matching element or no Source attribute all mean no target,
            // and callers get null.
            if (source == null)
            {
                return null;
            }

            // An absolute URI is used as it is, except for WebInstall add-ins, whose sources are
            // always resolved under the add-in directory.
            if (Manifest.Type != AddinType.WebInstall && System.Uri.IsWellFormedUriString(source, UriKind.Absolute))
            {
                return source;
            }

            return GetFullPath(source);
        }
        #endregion
    }
}
