/*
 * Drives list widgets whose items are owner-drawn images. OnUpdate first lets OnCheckItemCount
 * empty the list when the helper's count has changed. An empty list is then built with blank
 * placeholder images, while a filled one only refreshes items whose image is no longer valid.
 * Every image carries an OwnerDrawingInfo tag with the group index and its Data, so the inherited
 * drawing code can fetch the bitmap and caption later, and subclasses pick counts, groups and
 * selection through the virtual hooks.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace MathEditor.Updater
{
    /// <summary>
    /// 处理list类控件中自绘的Updater父类
    /// </summary>
    internal abstract class MathEditorListOwnerDrawUpdater : MathEditorOwnerDrawUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

			List list = widget as List;
			if (list == null)
			    return;
            
            // OnInit runs before the frame check, so it is called even when no frame exists.
            OnInit(widget);              
                    
            var frame = MathEditorApp.Instance.Frame;

            // Without a frame, the count, enabled state, items and selection are left as they
            // were.
            if (frame == null)
                return;

            OnCheckItemCount(list);      
               
            list.IsEnabled = OnIsEnable();
                
            //如果第一次则初始化list
            if (0 == list.Count)
            {
                OnInitList(list);
                
                for (int loop = 0; loop < OnGetItemCount(list.Id); ++loop)
                {
                    var data = new Data();
                    // The real bitmap is drawn later, when the placeholder raises RequestSource.
                    data.Image = Image.CreateNullImage(MathEditorApp.Instance.Engine.ControlEngine, ImageWidth, ImageHeight);
                    // Every item in one list gets the same group, taken from the list id.
                    data.Image.Tag = new OwnerDrawingInfo(OnGetGroupIndex(list.Id), data);
                    data.Image.RequestSource += Image_RequestSource;
                    list.Add((Talretec.Foundation.Interface.ITalretecData)data);
                }
            }
            //刷新list
            else
            {
                // Only items whose image is not drawn yet are refreshed; drawn ones are kept.
                for (int index = 0; index < list.Count; ++index)
                {
                    var data = list.ItemsSource.GetAt(index);
                    if (data == null || data.Image.IsValid)
                        continue;
                    // With IsOwnerDrawItemClear true, which is the default, the item gets a new
                    // blank image and waits for its next RequestSource. Otherwise the current
                    // image is marked invalid and a redraw is queued at once.
                    if (IsOwnerDrawItemClear())
                    {
                        data.Image = Image.CreateNullImage(MathEditorApp.Instance.Engine.ControlEngine, ImageWidth, ImageHeight);
                        data.Image.Tag = new OwnerDrawingInfo(OnGetGroupIndex(list.Id), data);
                        data.Image.RequestSource += Image_RequestSource;
                    }
                    else
                    {
                        data.Image.IsValid = false;
                        data.Image.Tag = new OwnerDrawingInfo(OnGetGroupIndex(list.Id), data);
                        ReOwnerDrawItem((OwnerDrawingInfo)data.Image.Tag);
                    }

                }
            }

            // Both branches reach this step, so the selection is reapplied on every update that
            // passed the frame check.
            list.SelectedIndex = OnGetSelectedIndex(list.Id);
        }

        protected virtual void OnInit(Widget widget) { }

        protected virtual void OnCheckItemCount(List list)
        {
            var frame = MathEditorApp.Instance.Frame;

            if (frame == null)
                return;
            MathAppModule.MathEditorUIHelper helper = frame.GetUIHelper();

            if (null == helper)
                return;

            int intCount = 0;
            // For IDC_Recent the count comes from OnGetRecentItemCount, and the list is not
            // cleared here.
            if (list.Id == "IDC_Recent")  //如果获取最近使用则不请求代理取数量
            {
               intCount = OnGetRecentItemCount();
            }
            else
            {
                intCount = helper.GetItemCount(ActionID, 0);
                // A count of -1 from the helper leaves the list untouched.
                if (-1 == intCount) return;

                // For example, a list holding 10 items is cleared when the helper reports 12, and
                // OnUpdate then rebuilds it with OnGetItemCount items.
                if (list.Count != intCount)
                {
                    list.Clear();
                }
            }
        }

        /// <summary>
        /// 实现这个方法来初始化需要刷新的list
        /// </summary>
        /// <param name="list"></param>
        protected virtual void OnInitList(List list)
        {         
            list.SelectedIndex = -1;
        }

        protected virtual int OnGetItemCount(string id)
        {
            var frame = MathEditorApp.Instance.Frame;

            if (frame == null)
                return 0;
            MathAppModule.MathEditorUIHelper helper = frame.GetUIHelper();

            if (null == helper)
                return 0;

            int intCount = 0;

            if (id == "IDC_Recent")  //如果获取最近使用则不请求代理取数量
            {
                intCount = OnGetRecentItemCount();
            }
            else
            {
                intCount = helper.GetItemCount(ActionID, 0);
            }

            return intCount;
        }

        protected virtual int OnGetRecentItemCount()
        {
            return 0;
        }

        protected virtual int OnGetGroupIndex(string id)
        {
            // Returns group 0 unless a subclass maps the list id to another group.
            return 0;
        }

        protected virtual int OnGetSelectedIndex(string id)
        {
            var frame = MathEditorApp.Instance.Frame;

            if (frame == null)
                return -1;
            MathAppModule.MathEditorUIHelper helper = frame.GetUIHelper();

            if (null == helper)
                return -1;

           	if (id == "IDC_Recent")
            {
                return -1;
            }
             
            // Other lists take the helper's selected index for ActionID in group 0.
            return helper.GetSelectedItemIndex(ActionID, 0);
        }

        protected virtual bool OnIsEnable()
        {
            return true;
        }
    }
}
