/*
 * Lists the objects known to the current frame's marker object manager in a combo and shows their
 * properties in an attribute grid, and grid edits are written back to those objects. Update and
 * OnInitialized refresh in a fixed order. ResetObjectProperty refills the per-object property
 * containers, UpdateCombo lists the objects and settles the combo choice, and UpdateAttribute
 * fills the grid from the selected objects. With several objects selected, the grid keeps only the
 * rows they share and marks differing values as don't-care. Edits, font choices and picture
 * choices are applied to the selected objects one by one, and an error box reports failed writes.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using Hsl.Updater;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;


namespace Hsl.Dlg
{
    public class AttributePropertyWS : WorkspaceItem
    {
        /// <summary>
        /// Fetched lazily from the current frame's marker. Once set, it is reused until Dispose
        /// clears it.
        /// </summary>
        private HslAppModule.HslAxObjectManagerProxy axObjectManager;
        /// <summary>
        /// Holds one container per object, where position i belongs to object i of the manager.
        /// Indexes from the manager and the combo can therefore index this list directly.
        /// </summary>
        private List<HslAppModule.HslAxObjectPropertyContainer> axObjectPropertys;
        /// <summary>
        /// Positions into axObjectPropertys that the grid and the edit handlers act on.
        /// UpdateAttribute refreshes them from the manager, and so does UpdateCombo when no combo
        /// choice is remembered.
        /// </summary>
        private IList<int> selectedIndexs;
        private Talretec.Controls.Widgets.Combo shapeCombo;
        private Talretec.Controls.Widgets.AttributeGrid attributeGrid;
        /// <summary>
        /// Set only while the error box for a failed write is shown, so that grid change events
        /// raised in that time are ignored.
        /// </summary>
        private bool isEventLock;
        /// <summary>
        /// The remembered combo choice, where -1 means none. It survives refreshes until Update
        /// clears it or two or more objects become selected.
        /// </summary>
        private int comboSelectIndex = -1;
        private bool disposed;

        public AttributePropertyWS() : base(HslApp.ControlEngine)
        {
            this.Initialized += new EventHandler(OnInitialized);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                // The containers are disposed here before the list is dropped, the same way
                // ResetObjectProperty disposes them before refilling.
                if (axObjectPropertys != null)
                {
                    foreach (var item in axObjectPropertys)
                    {
                        item.Dispose();
                    }
                    axObjectPropertys.Clear();
                    axObjectPropertys = null;
                }
                this.axObjectManager = null;
            }
            base.Dispose(disposing);
            disposed = true;
        }

        public override void Update(int flag)
        {
            // All work is skipped while the panel is hidden, when there is no frame or frame
            // window, or while the frame window is update-locked.
            if (this.Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Visible)
                return;
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            if (frame.FrameWindow == null)
                return;
            if (frame.FrameWindow.IsUpdateLock)
                return;
            // Both controls are re-enabled first, so the layout check below can disable them again
            // for this pass only.
            shapeCombo.IsEnabled = true;
            attributeGrid.IsEnabled = true;
            // Any of these flags rebuilds the containers before the combo and the grid read them.
            if (HslUpdaterFlag.IsContain(flag, 8) ||
                HslUpdaterFlag.IsContain(flag, 2) ||
                HslUpdaterFlag.IsContain(flag, 64) ||
                HslUpdaterFlag.IsContain(flag, 32) ||
                HslUpdaterFlag.IsContain(flag, 2048))
            {
                ResetObjectProperty();
            }

            // A flag of exactly 1 drops the remembered choice, so UpdateCombo takes the selection
            // from the manager again.
            if (flag == 1)
            {
                comboSelectIndex = -1;
            }

            if (HslUpdaterFlag.IsContain(flag, 8) ||
                HslUpdaterFlag.IsContain(flag, 64) ||
                HslUpdaterFlag.IsContain(flag, 32))
            {
                comboSelectIndex = -1;
            }
            // For a layout type outside the listed ones, both controls end disabled and keep their
            // earlier contents. For example, type 2 returns here, while type 3 goes on to the
            // refresh.
            if (frame != null && frame.IsLoaded && frame.LayoutManager != null)
            {
                int param = frame.LayoutManager.GetActiveLayoutType();
                if (param != 1 &&
                    param != 3 &&
                    param != 4 &&
                    param != 5 &&
                    param != 6 &&
                    param != 8)
                {
                    shapeCombo.IsEnabled = false;
                    attributeGrid.IsEnabled = false;
                    return;
                }
            }


            UpdateCombo();
            UpdateAttribute();
        }

        /// <summary>
        /// Looks the grid and the combo up by name and attaches the handlers. It then runs the same
        /// reset, combo fill and grid fill as Update, without Update's visibility, lock and layout
        /// checks.
        /// </summary>
        void OnInitialized(object sender, EventArgs e)
        {
            InitObjectManager();
            attributeGrid = Find("IDC_Attribute", true) as Talretec.Controls.Widgets.AttributeGrid;
            shapeCombo = Find("IDC_Combo", true) as Talretec.Controls.Widgets.Combo;
            shapeCombo.Commanding += new EventHandler(shapeCombo_Commanding);
            attributeGrid.DlgRunnerClicked += new RoutedEventHandler(attributeGrid_DlgRunnerClicked);
            attributeGrid.PropertyChanged += new PropertyChangedEventHandler(attributeGrid_PropertyChanged);
            attributeGrid.KeyDown += new KeyEventHandler(attributeGrid_KeyDown);

            // Grouping and sorting are set before the first rows are added.
            attributeGrid.IsGroup = false;
            attributeGrid.Sort = true;
            ResetObjectProperty();
            UpdateCombo();
            UpdateAttribute();
        }

        /// <summary>
        /// Delete on a picture row passes an empty path to ApplyPicture for each selected object
        /// and writes the result back. If any apply or write fails, one error box is shown and the
        /// grid is not redrawn.
        /// </summary>
        private void attributeGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // The grid raises the key with itself as sender; the row pressed on is its selected item.
            var attrItem = attributeGrid.SelectedItem;
            if (attrItem == null || attrItem.DataType != Talretec.Controls.Native.ItemType.UserDefineData)
                return;

            var hslAxAttrItem = attrItem.Tag as HslAppModule.HslAxAttrItem;
            if (hslAxAttrItem == null)
                return;
            // With nothing selected there is no object to write to.
            if (selectedIndexs.Count == 0)
                return;
            var attrItemType = hslAxAttrItem.GetItemType();
            if (attrItemType == HslAppModule.HslAxAttrItemType.Uri && Talretec.Controls.Native.ExtensionMethods.GetRealKey(e) == Key.Delete)
            {

                var firstAxObjectProperty = this.axObjectPropertys[this.selectedIndexs[0]];
                if (firstAxObjectProperty == null)
                    return;
                bool bError = false;

                // Failures do not stop the loop; bError gathers them so a single box covers all
                // objects. A missing property with the same caption ends the loop early.
                foreach (var shape in this.selectedIndexs)
                {
                    var axObjectProperty = this.axObjectPropertys[shape];
                    if (firstAxObjectProperty == null)
                        break;
                    // The row's Tag belongs to the first selected object, so each object's own
                    // property is found by the row caption.
                    var pictureAttrItem = axObjectProperty.GetProperty(attrItem.Caption);
                    if (pictureAttrItem == null)
                        break;

                    if (pictureAttrItem.ApplyPicture(""))
                    {
                        //set property
                        if (!axObjectProperty.SetProperty(pictureAttrItem))
                            bError = true;
                    }
                    else
                    {
                        bError = true;
                    }
                }
                if (bError)
                {
                    ShowErrorMessage("IDS_ATTRIBUTE_PICTURE_ERROR");
                    return;
                }
                UpdateAttribute();
            }
        }

        /// <summary>
        /// Stores the chosen row and asks the manager to select that object. The grid is then
        /// redrawn, and UpdateAttribute reloads the selection from the manager. With no row chosen,
        /// only the redraw happens.
        /// </summary>
        void shapeCombo_Commanding(object sender, EventArgs e)
        {
            if (shapeCombo.SelectedIndex != -1)
            {
                comboSelectIndex = shapeCombo.SelectedIndex;
                axObjectManager.SelectShape(shapeCombo.SelectedIndex);
            }
            UpdateAttribute();
        }

        /// <summary>
        /// Handles the button on font and picture rows. The sender's DataContext gives the row. A
        /// font row opens a font chooser owned by the frame window and copies the chosen font to
        /// the selected objects. A picture row opens the image file dialog and applies the chosen
        /// file to each selected object.
        /// </summary>
        void attributeGrid_DlgRunnerClicked(object sender, RoutedEventArgs e)
        {
            // The grid raises the click with the clicked button as sender; its row item is the button's data context.
            var attrItem = (sender as FrameworkElement)?.DataContext as Talretec.Controls.Native.AttrItem;
            if (attrItem == null || attrItem.DataType != Talretec.Controls.Native.ItemType.UserDefineData)
                return;

            var hslAxAttrItem = attrItem.Tag as HslAppModule.HslAxAttrItem;
            if (hslAxAttrItem == null)
                return;

            if (selectedIndexs.Count == 0)
                return;
            var attrItemType = hslAxAttrItem.GetItemType();
            switch (attrItemType)
            {
                case HslAppModule.HslAxAttrItemType.ActiveX:   //font
                    {
                        var firstAxObjectProperty = this.axObjectPropertys[this.selectedIndexs[0]];
                        if (firstAxObjectProperty == null)
                            return;
                        // ApplyChooseFont runs on the row's own item, which belongs to the first
                        // object. The font it reports is then set on each object's property with
                        // the same caption. A false result shows the warning and changes nothing.
                        if (hslAxAttrItem.ApplyChooseFont(HslApp.Instance.Current.FrameWindow.GetWindowHandle(true)))
                        {
                            var fontDesc = hslAxAttrItem.GetFontDesc();
                            if (fontDesc != null)
                            {

                                foreach (var shape in this.selectedIndexs)
                                {
                                    var axObjectProperty = this.axObjectPropertys[shape];
                                    if (firstAxObjectProperty == null)
                                        break;
                                    var fontAttrItem = axObjectProperty.GetProperty(attrItem.Caption);
                                    if (fontAttrItem == null)
                                        break;
                                    fontAttrItem.SetFont(fontDesc);
                                    // Each failing write shows its own warning. With three failing
                                    // objects, the user sees three boxes, while the picture branch
                                    // shows one box in total.
                                    if (!axObjectProperty.SetProperty(fontAttrItem))
                                    {
                                        ShowErrorMessage("IDS_AX_PUT_PROPERTY_WARNING");
                                    }
                                }
                                // The font description is released after the loop has copied it to
                                // the objects.
                                fontDesc.Dispose();
                                fontDesc = null;
                            }
                            UpdateAttribute();
                        }
                        else
                        {
                            ShowErrorMessage("IDS_AX_PUT_PROPERTY_WARNING");

                        }
                    }
                    break;
                case HslAppModule.HslAxAttrItemType.Uri:    //picture
                    {
                        var firstAxObjectProperty = this.axObjectPropertys[this.selectedIndexs[0]];
                        if (firstAxObjectProperty == null)
                            return;
                        HslFileDialogManager.HslFileDialogInfo picturePath = null;
                        if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.AxImage, string.Empty, out picturePath))
                        {
                            if (picturePath == null)
                                return;
                        }
                        // A dialog result without a file name leaves all objects unchanged.
                        if (string.IsNullOrEmpty(picturePath.FileName))
                        {
                            return;
                        }

                        bool bError = false;

                        foreach (var shape in this.selectedIndexs)
                        {
                            var axObjectProperty = this.axObjectPropertys[shape];
                            if (firstAxObjectProperty == null)
                                break;
                            var pictureAttrItem = axObjectProperty.GetProperty(attrItem.Caption);
                            if (pictureAttrItem == null)
                                break;

                            // As in the Delete key path, failures are collected, and one picture
                            // error box replaces the grid redraw.
                            if (pictureAttrItem.ApplyPicture(picturePath.FileName))
                            {
                                //set property
                                if (!axObjectProperty.SetProperty(pictureAttrItem))
                                    bError = true;
                            }
                            else
                            {
                                bError = true;
                            }
                        }
                        if (bError)
                        {
                            ShowErrorMessage("IDS_ATTRIBUTE_PICTURE_ERROR");
                            return;
                        }
                        UpdateAttribute();
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs with the edited grid row as sender. For each selected object, the row's Data is
        /// converted to the property's type and written. The old value is kept first, so that a
        /// failed write can restore it.
        /// </summary>
        void attributeGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (isEventLock)
                return;
            if (shapeCombo == null)
                return;
            var attrItem = sender as Talretec.Controls.Native.AttrItem;
            if (attrItem == null)
                return;

            foreach (var shape in this.selectedIndexs)
            {
                var axObjectProperty = this.axObjectPropertys[shape];
                if (axObjectProperty == null)
                    break;

                var caption = attrItem.Caption;
                // A row whose caption equals the localized name caption renames an object. After
                // the write, the combo's selected entry is relabelled from the object's name.
                var nameCaption = HslApp.StringManager.GetString("IDS_AX_NAME_PROPERTY_CAPTION", false);
                bool isName = false;
                if (nameCaption == caption)
                    isName = true;
                var shapeAttrItem = axObjectProperty.GetProperty(caption);
                if (shapeAttrItem == null)
                    break;

                object oldDataValue = null;
                switch (attrItem.DataType)
                {
                    case Talretec.Controls.Native.ItemType.Int:
                        oldDataValue = shapeAttrItem.GetNumber();
                        // An Int row may hold text or a boxed int. Text that does not parse leaves
                        // the number as it was, yet the write below still runs. For example, "12a"
                        // writes the old number back.
                        if (attrItem.Data is string)
                        {
                            int value = 0;
                            if (Int32.TryParse(attrItem.Data as string, out value))
                            {
                                shapeAttrItem.SetNumber(value);
                            }
                            break;
                        }
                        else if (attrItem.Data is int)
                        {
                            shapeAttrItem.SetNumber((int)attrItem.Data);
                        }

                        break;
                    case Talretec.Controls.Native.ItemType.Float:
                        oldDataValue = shapeAttrItem.GetFloat();
                        if (attrItem.Data is string)
                        {
                            double value = 0.0;
                            if (double.TryParse(attrItem.Data as string, out value))
                            {
                                shapeAttrItem.SetFloat(value);
                            }
                        }
                        else if (attrItem.Data is double)
                        {
                            shapeAttrItem.SetFloat((double)attrItem.Data);
                        }

                        break;
                    case Talretec.Controls.Native.ItemType.StringList:
                        oldDataValue = shapeAttrItem.GetEnum();
                        // The value written is the one stored with the chosen entry, not the
                        // entry's position. If no entry exists at the chosen position, the whole
                        // handler returns without a grid redraw.
                        if (attrItem.Data is Talretec.Controls.Native.ComboData)
                        {
                            var comboData = attrItem.Data as Talretec.Controls.Native.ComboData;
                            var item = comboData.DataSource.GetAt(comboData.SelectedIndex);
                            if (item != null)
                            {
                                shapeAttrItem.SetEnum((int)item.Tag);
                            }
                            else
                            {
                                return;
                            }
                        }
                        break;
                    case Talretec.Controls.Native.ItemType.Bool:
                        oldDataValue = shapeAttrItem.GetBool();
                        // Bool rows carry 0 or 1, as MakeAttrItem sets them. Any non-zero int is
                        // read as true.
                        shapeAttrItem.SetBool(((int)attrItem.Data == 0 ? false : true));

                        break;
                    case Talretec.Controls.Native.ItemType.Text:
                        oldDataValue = shapeAttrItem.GetText();
                        shapeAttrItem.SetText((string)attrItem.Data);

                        break;
                    case Talretec.Controls.Native.ItemType.Color:
                        oldDataValue = (Color)shapeAttrItem.GetColor();
                        shapeAttrItem.SetColor((Color)attrItem.Data);
                        break;

                }

                //set property
                if (!axObjectProperty.SetProperty(shapeAttrItem))
                {
                    // The lock covers only the message box. The restore below runs unlocked and
                    // changes the property item, not the grid row.
                    isEventLock = true;
                    ShowErrorMessage("IDS_AX_PUT_PROPERTY_WARNING");
                    isEventLock = false;
                    //restore
                    if (oldDataValue != null)
                    {
                        switch (attrItem.DataType)
                        {
                            case Talretec.Controls.Native.ItemType.Int:
                                shapeAttrItem.SetNumber((int)oldDataValue);
                                break;
                            case Talretec.Controls.Native.ItemType.Float:
                                shapeAttrItem.SetFloat((double)oldDataValue);
                                break;
                            case Talretec.Controls.Native.ItemType.StringList:
                                shapeAttrItem.SetEnum((int)oldDataValue);
                                break;
                            case Talretec.Controls.Native.ItemType.Bool:
                                shapeAttrItem.SetBool((bool)oldDataValue);
                                break;
                            case Talretec.Controls.Native.ItemType.Text:
                                shapeAttrItem.SetText((string)oldDataValue);
                                break;
                            case Talretec.Controls.Native.ItemType.Color:
                                shapeAttrItem.SetColor((Color)oldDataValue);
                                break;
                        }
                    }
                }
                if (isName)
                {
                    var selectedItem = shapeCombo.GetSelectedItem();
                    if (selectedItem != null)
                    {
                        selectedItem.Caption = MakeItemName(axObjectProperty);
                    }
                }
            }
            // Redrawing from the objects shows the values they hold after the writes.
            UpdateAttribute();
        }


        /// <summary>
        /// Fetches the manager from the current frame's marker only if none is cached. A null
        /// marker leaves the field null, and GetAxObjectManager tries again later.
        /// </summary>
        private void InitObjectManager()
        {
            if (this.axObjectManager != null)
                return;
            var marker = HslApp.Instance.Current.GetMarker();
            if (marker != null)
            {
                this.axObjectManager = marker.GetAxObjectManager();
            }
        }

        /// <summary>
        /// Returns the cached manager. Otherwise it asks the marker again, unless the frame has no
        /// layout manager or its active layout type is 0; in that case it returns null and caches
        /// nothing.
        /// </summary>
        private HslAppModule.HslAxObjectManagerProxy GetAxObjectManager()
        {
            if (axObjectManager != null)
                return axObjectManager;
            if (HslApp.Instance.Current.LayoutManager == null ||
                HslApp.Instance.Current.LayoutManager.GetActiveLayoutType() == 0)
                return null;
            var marker = HslApp.Instance.Current.GetMarker();
            if (marker != null)
            {
                this.axObjectManager = marker.GetAxObjectManager();
            }
            return this.axObjectManager;
        }

        /// <summary>
        /// Disposes the old containers and then asks the manager for one container per object in
        /// order, so list position i matches object i. With no manager, or a count of zero or less,
        /// the list stays empty.
        /// </summary>
        private void ResetObjectProperty()
        {
            if (this.axObjectPropertys == null)
            {
                this.axObjectPropertys = new List<HslAppModule.HslAxObjectPropertyContainer>();
            }
            else
            {
                foreach (var item in axObjectPropertys)
                {
                    item.Dispose();
                }
            }
            this.axObjectPropertys.Clear();
            if (GetAxObjectManager() == null)
                return;
            // The field is safe to read directly here, because the call above has just cached the
            // manager.
            int objectCount = this.axObjectManager.GetCount();
            if (objectCount <= 0)
            {
                return;
            }
            for (int i = 0; i < objectCount; i++)
            {
                var property = GetAxObjectManager().GetProperty(i);
                this.axObjectPropertys.Add(property);
            }
        }

        /// <summary>
        /// The combo is cleared and refilled with every object only while fewer than two are
        /// selected. With two or more, it stays empty and the remembered choice is dropped.
        /// </summary>
        private void UpdateCombo()
        {
            this.shapeCombo.Clear();
            if (GetAxObjectManager() == null)
                return;
            if (this.GetAxObjectManager().GetSelectedCount() < 2)
            {
                foreach (var item in axObjectPropertys)
                {
                    var itemName = MakeItemName(item);
                    InsertItem(itemName);
                }
                // With no remembered choice, a single selected index becomes the choice. For
                // example, the selection [3] gives 3, while any other count keeps -1. This also
                // refreshes selectedIndexs as a side effect.
                if (comboSelectIndex == -1)
                {
                    selectedIndexs = GetAxObjectManager().GetSelectedIndexs();
                    if (selectedIndexs != null)
                    {
                        if (selectedIndexs.Count == 1)
                        {
                            comboSelectIndex = selectedIndexs[0];
                        }
                    }
                }
                shapeCombo.SelectedIndex = comboSelectIndex;
            }
            else
            {
                shapeCombo.SelectedIndex = -1;
                comboSelectIndex = -1;
            }
        }

        private void InsertItem(string name)
        {
            shapeCombo.Add(new Talretec.Controls.Data(name));
        }

        /// <summary>
        /// Returns oldName when one is given, otherwise the object's attribute name.
        /// </summary>
        private string MakeItemName(HslAppModule.HslAxObjectPropertyContainer objectProperty, string oldName = null)
        {
            String props = string.Empty;
            if (oldName != null)
            {
                props += oldName;
            }
            else
            {
                props += objectProperty.GetAttrName();
            }
            return props;
        }

        /// <summary>
        /// Rebuilds the grid from the current selection. The first selected object supplies the row
        /// list. Each later object removes the rows whose caption it lacks, and marks a row as
        /// don't-care when its type or value differs.
        /// </summary>
        private void UpdateAttribute()
        {
            this.attributeGrid.Clear();
            if (GetAxObjectManager() == null)
                return;
            this.selectedIndexs = GetAxObjectManager().GetSelectedIndexs();
            // If the manager reports no selection, the combo's choice is used as a one-element
            // selection. With neither, the grid stays empty.
            if (this.selectedIndexs == null)
            {
                if (shapeCombo.SelectedIndex != -1)
                {
                    selectedIndexs = new List<int>();
                    selectedIndexs.Add(shapeCombo.SelectedIndex);
                }
                else
                    return;
            }
            var nameCaption = HslApp.StringManager.GetString("IDS_AX_NAME_PROPERTY_CAPTION", false);
            List<Talretec.Controls.Native.AttrItem> attrItems = new List<Talretec.Controls.Native.AttrItem>();
            List<Talretec.Controls.Native.AttrItem> deleteItems = new List<Talretec.Controls.Native.AttrItem>();
            bool firstDraw = true;
            foreach (var shape in this.selectedIndexs)
            {
                // The manager's indexes are used as positions in the container list, so they
                // depend on ResetObjectProperty having filled it in the manager's order.
                var axObjectProperty = this.axObjectPropertys[shape];
                if (axObjectProperty == null)
                    break;

                var count = axObjectProperty.GetCount();
                if (firstDraw)
                {
                    for (int i = 0; i < count; ++i)
                    {
                        var shapeAttrItem = axObjectProperty.GetProperty(i);
                        if (shapeAttrItem != null)
                        {
                            var itemName = shapeAttrItem.GetName();
                            Talretec.Controls.Native.AttrItem attrItem = new Talretec.Controls.Native.AttrItem();
                            if (MakeAttrItem(itemName, attrItem, shapeAttrItem))
                            {
                                attrItems.Add(attrItem);
                            }
                        }
                    }
                    firstDraw = false;
                }
                else
                {
                    List<Talretec.Controls.Native.AttrItem> otherAttrItems = new List<Talretec.Controls.Native.AttrItem>();
                    for (int i = 0; i < count; ++i)
                    {
                        var shapeAttrItem = axObjectProperty.GetProperty(i);
                        if (shapeAttrItem != null)
                        {
                            var itemName = shapeAttrItem.GetName();
                            Talretec.Controls.Native.AttrItem attrItem = new Talretec.Controls.Native.AttrItem();
                            if (MakeAttrItem(itemName, attrItem, shapeAttrItem))
                            {
                                otherAttrItems.Add(attrItem);
                            }
                        }
                    }

                    foreach (var item in attrItems)
                    {
                        bool bFind = false;
                        // Rows with the name caption or MouseIcon are always removed once a second
                        // object is seen. For example, two objects with Width 10 and 12 keep a
                        // Width row marked don't-care, while a row only the first object has is
                        // removed.
                        if (item.Caption == nameCaption || item.Caption == "MouseIcon")   //IDS_AX_NAME_PROPERTY_CAPTION
                        {
                            //Name or MouseIcon
                            bFind = false;
                        }
                        else
                        {
                            foreach (var otherItem in otherAttrItems)
                            {
                                if (item.Caption == otherItem.Caption)
                                {
                                    if (!item.IsDontCare && item != null)
                                    {
                                        if (item.DataType != otherItem.DataType)
                                        {
                                            item.IsDontCare = true;
                                            break;
                                        }

                                        // A row that is already don't-care is not compared again,
                                        // so three objects with values 1, 2 and 1 still end up as
                                        // don't-care.
                                        switch (item.DataType)
                                        {
                                            case Talretec.Controls.Native.ItemType.Int:
                                                if (item.Data == null || (int)item.Data == (int)otherItem.Data)
                                                    break;
                                                item.IsDontCare = true;
                                                break;
                                            case Talretec.Controls.Native.ItemType.Float:
                                                if (item.Data == null || (double)item.Data == (double)otherItem.Data)
                                                    break;
                                                item.IsDontCare = true;
                                                break;
                                            case Talretec.Controls.Native.ItemType.StringList:
                                                var cmbdata1 = item.Data as Talretec.Controls.Native.ComboData;
                                                var cmbdata2 = otherItem.Data as Talretec.Controls.Native.ComboData;

                                                if (cmbdata1 == null || cmbdata2 == null || cmbdata1.SelectedIndex == cmbdata2.SelectedIndex)
                                                    break;
                                                item.IsDontCare = true;

                                                break;
                                            case Talretec.Controls.Native.ItemType.Bool:
                                                if (item.Data == null || (int)item.Data == (int)otherItem.Data)
                                                    break;
                                                item.IsDontCare = true;

                                                break;
                                            case Talretec.Controls.Native.ItemType.Text:
                                                if (item.Data == null || (string)item.Data == (string)otherItem.Data)
                                                    break;
                                                item.IsDontCare = true;

                                                break;
                                            case Talretec.Controls.Native.ItemType.Color:
                                                if (item.Data == null || (Color)item.Data == (Color)otherItem.Data)
                                                    break;
                                                item.IsDontCare = true;

                                                break;
                                            // Font and picture rows are compared by their button
                                            // text only.
                                            case Talretec.Controls.Native.ItemType.UserDefineData:
                                                var buttondata1 = item.Data as Talretec.Controls.Native.UserData;
                                                var buttondata2 = otherItem.Data as Talretec.Controls.Native.UserData;
                                                if (buttondata1 != null && buttondata2 != null && buttondata1.Text != buttondata2.Text)
                                                    item.IsDontCare = true;
                                                break;
                                        }
                                    }
                                    bFind = true;
                                    break;
                                }
                            }
                        }
                        if (!bFind)
                        {
                            deleteItems.Add(item);
                        }
                    }
                    otherAttrItems.Clear();
                    otherAttrItems = null;
                    // deleteItems keeps growing across objects, and removing an item already gone
                    // from attrItems does nothing.
                    foreach (var item in deleteItems)
                    {
                        attrItems.Remove(item);
                    }
                }
            }
            deleteItems.Clear();
            deleteItems = null;
            foreach (var item in attrItems)
            {
                attributeGrid.AddItem(item);
            }
            attrItems.Clear();
            attrItems = null;
        }

        /// <summary>
        /// Maps the property's type to a grid row type and fills Data and Tag. Tag keeps the
        /// property item for the click and key handlers. IsEventLock is on while the fields are set
        /// and off again before returning. The method always returns true, so an unknown type still
        /// yields a row that holds only its caption.
        /// </summary>
        private bool MakeAttrItem(string attrName, Talretec.Controls.Native.AttrItem attrItem, HslAppModule.HslAxAttrItem shapeAttrItem)
        {
            //LockUpdateEvent
            attrItem.IsEventLock = true;
            var attrItemType = shapeAttrItem.GetItemType();
            switch (attrItemType)
            {
                case HslAppModule.HslAxAttrItemType.Number:
                    attrItem.DataType = Talretec.Controls.Native.ItemType.Int;
                    attrItem.Data = shapeAttrItem.GetNumber();
                    attrItem.Tag = shapeAttrItem;
                    break;
                case HslAppModule.HslAxAttrItemType.Float:
                    attrItem.DataType = Talretec.Controls.Native.ItemType.Float;
                    attrItem.Data = shapeAttrItem.GetFloat();
                    attrItem.Tag = shapeAttrItem;
                    break;
                case HslAppModule.HslAxAttrItemType.Bool:
                    attrItem.DataType = Talretec.Controls.Native.ItemType.Bool;
                    // Stored as 1 or 0, which is the form that PropertyChanged and the Bool
                    // comparison in UpdateAttribute read back.
                    attrItem.Data = (shapeAttrItem.GetBool() ? 1 : 0);
                    attrItem.Tag = shapeAttrItem;
                    break;
                case HslAppModule.HslAxAttrItemType.String:
                    attrItem.DataType = Talretec.Controls.Native.ItemType.Text;
                    attrItem.Data = shapeAttrItem.GetText();
                    attrItem.Tag = shapeAttrItem;
                    break;
                case HslAppModule.HslAxAttrItemType.Enum:
                    attrItem.DataType = Talretec.Controls.Native.ItemType.StringList;
                    var currentValue = shapeAttrItem.GetEnum();

                    var source = new Talretec.Controls.DataSource(HslApp.ControlEngine);
                    // The combo position is the entry whose value equals the current value, or -1
                    // if none matches. For example, values 0, 4 and 8 with current value 4 give
                    // position 1.
                    var itemCount = shapeAttrItem.GetEnumCount();
                    int selectedIndex = -1;
                    for (int index = 0; index < itemCount; ++index)
                    {
                        var itemName = shapeAttrItem.GetEnumString(index);
                        var itemValue = shapeAttrItem.GetEnumValue(index);
                        source.Add(new Talretec.Controls.Data(itemName, null, itemValue));

                        if (currentValue == itemValue)
                            selectedIndex = index;
                    }
                    attrItem.Data = new Talretec.Controls.Native.ComboData(source, selectedIndex);
                    attrItem.Tag = shapeAttrItem;
                    break;
                case HslAppModule.HslAxAttrItemType.Color:
                    attrItem.DataType = Talretec.Controls.Native.ItemType.Color;
                    attrItem.Data = shapeAttrItem.GetColor();
                    attrItem.Tag = shapeAttrItem;
                    break;
                // Font and picture rows show text on a button; their values change only through
                // attributeGrid_DlgRunnerClicked.
                case HslAppModule.HslAxAttrItemType.ActiveX:   //only font
                    attrItem.DataType = Talretec.Controls.Native.ItemType.UserDefineData;
                    var buttonData1 = new Talretec.Controls.Native.UserData(shapeAttrItem.GetFontName(), null);
                    attrItem.Data = buttonData1;
                    attrItem.Tag = shapeAttrItem;
                    break;
                case HslAppModule.HslAxAttrItemType.Uri:   //only picture
                    attrItem.DataType = Talretec.Controls.Native.ItemType.UserDefineData;
                    var buttonData2 = new Talretec.Controls.Native.UserData(shapeAttrItem.GetPictureText(), null);
                    attrItem.Data = buttonData2;
                    attrItem.Tag = shapeAttrItem;
                    break;

            }
            attrItem.Caption = attrName;

            attrItem.IsEventLock = false;
            return true;
        }

        private void ShowErrorMessage(string resID)
        {
            // Looks up the localized text for resID and shows it in an OK box with an error icon,
            // titled with the app name.
            var error = HslApp.StringManager.GetString(resID, false);
            Talretec.Controls.MessageBox.Show(HslApp.ControlEngine,
                             error, HslApp.ControlEngine.StringManager.AppName,
                             Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Error);
        }
    }
}
