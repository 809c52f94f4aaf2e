/*
 * Lets the user sort lamp records (SpotLightData) into named groups, switch a group on or off, set
 * its brightness, and edit or copy single lamps, sending each change through
 * mainApp.m_sc.SetClientData. GroupViewModel builds the group lists from the lamp array and
 * creates and deletes groups. A drag passes through three handlers sharing the payload keys
 * "DragData", "IsDropSuccessful" and "DestinationGroup": the source packs the lamp, the target
 * records its group name, and the completion handler moves the lamp, stores it in mainApp.m_Data
 * and calls RefreshGroups. The item menu keeps the clicked lamp in two fields while open.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Telerik;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.DragDrop;
using Telerik.Windows.DragDrop.Behaviors;

using RadWrapper;
using FSL.SimConnect;

namespace ValdeTra {
    /// <summary>
    /// Interaction logic for GroupControl.xaml
    /// </summary>
    public partial class GroupControl : UserControl {
        /// <summary>
        /// Cached App instance; the handlers reach the shared lamp array m_Data, the connection
        /// m_sc and the main window through it.
        /// </summary>
        private App _mainApp = null;
        public App mainApp {
            get { return _mainApp;} 
            set { _mainApp = value; } 
        }

        public GroupControl() {
            InitializeComponent();

            // Taken from Application.Current at construction, so it is set before any handler
            // runs.
            mainApp = ((App)Application.Current);
        }

        #region DragDrop
        /// <summary>
        /// Runs on the source list. Wraps the lamp under the pointer, read from the DataContext of
        /// the element the drag started on, in a payload under the key "DragData"; the later
        /// handlers read it back with that key.
        /// </summary>
        private void OnDragInitialize(object sender, DragInitializeEventArgs e) {
            e.AllowedEffects = System.Windows.DragDropEffects.All;
            IDragPayload payload = DragDropPayloadManager.GeneratePayload(null);
            SpotLightData dragData = (SpotLightData)((FrameworkElement)e.OriginalSource).DataContext;
            payload.SetData("DragData", dragData);
            e.Data = payload;
            e.Handled = true;
        }

        /// <summary>
        /// Runs on the target list. Only marks the drop as successful and records the target
        /// group's name; the lamp itself is moved later in OnDragDropCompleted, so a payload
        /// without "DragData" leaves nothing for that handler to do.
        /// </summary>
        private void OnDrop(object sender, Telerik.Windows.DragDrop.DragEventArgs e) {
            RadListBox listBox = sender as RadListBox;
            Group group = listBox.DataContext as Group;

            SpotLightData dropData = (SpotLightData)DragDropPayloadManager.GetDataFromObject(e.Data, "DragData");
            if (dropData != null) {
                DragDropPayloadManager.SetData(e.Data, "IsDropSuccessful", true);
                DragDropPayloadManager.SetData(e.Data, "DestinationGroup", group.Name);
                e.Handled = true;
            }
        }
        
        /// <summary>
        /// Runs on the source once the drag ends and acts only when OnDrop set "IsDropSuccessful"
        /// to true, so a drag released outside a group list changes nothing.
        /// </summary>
        private void OnDragDropCompleted(object sender, DragDropCompletedEventArgs e)
        {
            object dropSuccessElem = DragDropPayloadManager.GetDataFromObject(e.Data, "IsDropSuccessful");
            if (dropSuccessElem != null && (bool)dropSuccessElem == true)
            {
                SpotLightData dragData = (SpotLightData)DragDropPayloadManager.GetDataFromObject(e.Data, "DragData");
                string szGroupName = (string)DragDropPayloadManager.GetDataFromObject(e.Data, "DestinationGroup");
                
                GroupViewModel viewModel = (GroupViewModel)(this.DataContext);
                Group group;
                // "(Unused)" is the name GroupViewModel gives its fixed unused group; a lamp
                // dropped there is stored with group "None", switched off and at brightness 0,
                // which the view model constructor sorts back into the unused group.
                if (szGroupName == "(Unused)") {
                    group = viewModel.UnusedGroup.Single<Group>(x => x.Name == szGroupName);
                    dragData.szGroup = "None";
                    dragData.iActive = 0;
                    dragData.fBrightness = 0;
                } else {
                    // A lamp dropped into a named group takes over that group's current state, so
                    // dropping into a group with Active 1 and Brightness 0.6 turns the lamp on at
                    // 0.6.
                    group = viewModel.Groups.Single<Group>(x => x.Name == szGroupName);
                    if (group != null) {
                        dragData.szGroup = szGroupName;
                        dragData.iActive = group.Active;
                        dragData.fBrightness = group.Brightness;
                    }
                }
                // The lamp is written back into the shared array at its own lamp number and sent,
                // and only then are the group lists rebuilt from the updated data.
                mainApp.m_Data[dragData.iNumLight] = dragData;
                mainApp.m_sc.SetClientData(dragData);
                mainApp.RefreshGroups();
                e.Handled = true;
            }
        }
        #endregion

        /* Volume Controls */
        #region Volume control
        private void volToggle_Checked(object sender, RoutedEventArgs e) {
            // The group is taken from the tile that contains the toggle, not from the toggle's own
            // DataContext.
            RadTileViewItem r = (sender as RadToggleButton).ParentOfType<RadTileViewItem>();
            Group group = (Group)(r.DataContext);

            group.Active = 1;

            // Every lamp of the group is switched on as well, so the lamps match the group flag
            // before the request goes out.
            for (int i = 0; i < group.Data.Count; i++)
            {
                group.Data[i].iActive = 1;
            }

            // Request toggle              
            GroupRequest req = new GroupRequest();
            // One GroupRequest describes the whole group by name with its flag and brightness; the
            // lamps are not sent one by one here.
            req.szGroup = group.Name;
            req.iActive = group.Active;
            req.fBrightness = group.Brightness;
            mainApp.m_sc.SetClientData(req);
        }

        private void volToggle_Unchecked(object sender, RoutedEventArgs e) {
            RadTileViewItem r = (sender as RadToggleButton).ParentOfType<RadTileViewItem>();
            Group group = (Group)(r.DataContext);

            // Mirror of volToggle_Checked: the group and all its lamps are switched off, then the
            // same kind of group request is sent.
            group.Active = 0;

            for (int i = 0; i < group.Data.Count; i++)
            {
                group.Data[i].iActive = 0;
            }

            // Request toggle              
            GroupRequest req = new GroupRequest();
            req.szGroup = group.Name;
            req.iActive = group.Active;
            req.fBrightness = group.Brightness;
            mainApp.m_sc.SetClientData(req);
        }

        /// <summary>
        /// Each slider change sets only the group's Brightness and sends a group request carrying
        /// the current Active flag; unlike the toggles, the lamps' own fBrightness fields are left
        /// as they are.
        /// </summary>
        private void volSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {            
            RadSlider s = sender as RadSlider;
            RadTileViewItem r = s.ParentOfType<RadTileViewItem>();
            Group g = (Group)(r.DataContext);
            g.Brightness = (float)s.Value;
            

            GroupRequest req = new GroupRequest();
            req.szGroup = g.Name;
            req.iActive = g.Active;
            req.fBrightness = g.Brightness;
            mainApp.m_sc.SetClientData(req);
        }

        #endregion 

        /* Menu */
        #region Menu
        private void SpotLight_ItemClick(object sender, Telerik.Windows.RadRoutedEventArgs e) {
            RadMenuItem touchedMenuItem = e.OriginalSource as RadMenuItem;
            RadContextMenu menu = sender as RadContextMenu;

            // Only the "Edit" item on a clicked list entry does anything. The edit window is
            // modal; m_originalData is filled from the lamp through Clone before it opens, and
            // after it closes the same lamp object is stored again in m_Data at its number.
            RadListBoxItem lbi = menu.GetClickedElement<RadListBoxItem>();
            if (lbi != null && touchedMenuItem.Name == "Edit") {
                SpotLightData spotLightData = (SpotLightData)(lbi.DataContext);
                SpotLightViewModel spotLightViewModel = new SpotLightViewModel(spotLightData, mainApp);
                SpotLightWindow sWin = new SpotLightWindow(spotLightData.iNumLight);
                sWin.Owner = mainApp.m_main;
                sWin.m_iActiveLight = spotLightData.iNumLight;
                sWin.m_originalData.Clone(spotLightData);
                sWin.DataContext = spotLightViewModel;
                sWin.ShowDialog();
                mainApp.m_Data[spotLightData.iNumLight] = spotLightData;
            }
        }

        private void CreateGroup_Click(object sender, Telerik.Windows.RadRoutedEventArgs e) {
            GroupViewModel vm = (GroupViewModel)(this.DataContext);
            // With no view model there is no group list yet; the message appears only when the
            // connection reports it is not connected, otherwise the click does nothing.
            if (vm != null) {
                vm.CreateNewGroup();
            } else {
                /* Sim is not connected */
                if (!mainApp.m_sc.IsConnected()) {
                    RadMessageBox.Show(mainApp.m_main, "Please start Flight Simulator first.", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }
            
        private void DeleteGroup_Click(object sender, Telerik.Windows.RadRoutedEventArgs e) {
            GroupViewModel vm = (GroupViewModel)(this.DataContext);
            // The group to delete is the tile the group menu was opened on; a click outside a tile
            // deletes nothing.
            RadTileViewItem t = GroupMenu.GetClickedElement<RadTileViewItem>();
            if (t != null) {
                vm.DeleteGroup((Group)t.Content);
            }
        }

        private void EditGroupName_Click(object sender, Telerik.Windows.RadRoutedEventArgs e) {
        }

        private void copyFromListBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Copies the selected lamp's settings into the lamp stored by ItemMenu_Opened, then
            // stores, sends and regroups it; once ItemMenu_Closed has cleared that field, a
            // selection has no effect.
            if (e.AddedItems != null && e.AddedItems.Count > 0 && m_menuSpotLightDatum != null) {
                SpotLightData copyFromItem = e.AddedItems[0] as SpotLightData;
                m_menuSpotLightDatum.CopyFrom(copyFromItem);
                mainApp.m_Data[m_iMenu_NumLight] = m_menuSpotLightDatum;
                mainApp.m_sc.SetClientData(mainApp.m_Data[m_iMenu_NumLight]);
                mainApp.RefreshGroups();
            }
        }
        #endregion

        /* Groups */
        #region Groups
        private void GroupName_TextChanged(object sender, TextChangedEventArgs e) {
            // Runs on every keystroke: each lamp in the group and its entry in m_Data get the
            // box's full text as group name and are sent at once, so typing a five-letter name
            // sends each lamp five times.
            TextBox tb = sender as TextBox;
            RadTileViewItem t = tb.ParentOfType<RadTileViewItem>();
            Group g = (Group)(t.DataContext);
            foreach (SpotLightData datum in g.Data) {
                datum.szGroup = tb.Text;
                mainApp.m_Data[datum.iNumLight].szGroup = tb.Text;
                mainApp.m_sc.SetClientData(mainApp.m_Data[datum.iNumLight]);
            }
        }
        #endregion

        /// <summary>
        /// Lamp number and record of the lamp whose item menu is open; -1 and null while no menu is
        /// open.
        /// </summary>
        private int m_iMenu_NumLight;
        private SpotLightData m_menuSpotLightDatum = null;
        private void ItemMenu_Opened(object sender, RoutedEventArgs e) {
            RadContextMenu menu = sender as RadContextMenu;
            RadListBoxItem lbi = menu.GetClickedElement<RadListBoxItem>();
            // A menu opened away from a list item leaves both fields as they were.
            if (lbi != null) {
                SpotLightData spotLightDatum = lbi.DataContext as SpotLightData;
                m_iMenu_NumLight = spotLightDatum.iNumLight;
                m_menuSpotLightDatum = spotLightDatum;
            }
        }

        private void ItemMenu_Closed(object sender, RoutedEventArgs e) {
            m_iMenu_NumLight = -1;
            m_menuSpotLightDatum = null;
        }

        private void groupListBox_Loaded(object sender, RoutedEventArgs e) {
            RadListBox listBox = sender as RadListBox;
            // Handlers are attached when each group list loads; the final true lets them run even
            // for events another handler already marked handled.
            DragDropManager.AddDragInitializeHandler(listBox, OnDragInitialize, true);
            DragDropManager.AddDragDropCompletedHandler(listBox, OnDragDropCompleted, true);
            DragDropManager.AddDropHandler(listBox, OnDrop, true);
        }
    }

    /// <summary>
    /// Drag and drop behaviour for the group lists; every override passes the decision and the work
    /// on to ListBoxDragDropBehavior.
    /// </summary>
    public class GroupListBoxDragDropBehavior : ListBoxDragDropBehavior {
        public override bool CanStartDrag(DragDropState state) {
            return base.CanStartDrag(state);
        }

        public override bool CanDrop(DragDropState state) {
            return base.CanDrop(state);
        }

        public override void Drop(DragDropState state) {
            RadListBox lb = this.GetVisualParent<RadListBox>();
            List<SpotLightData> dragDatumList = state.DraggedItems.OfType<SpotLightData>().ToList<SpotLightData>();

            base.Drop(state);
        }

        public override void DragDropCompleted(DragDropState state) {
            List<SpotLightData> list = state.DraggedItems.OfType<SpotLightData>().ToList<SpotLightData>();
            foreach (SpotLightData dragDatum in list) {
            }
            base.DragDropCompleted(state);
        }
    }

    class ItemTemplateSelector : DataTemplateSelector {
        public DataTemplate HeaderTemplate { get; set; }
        public DataTemplate UnusedTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            // The group named "(Unused)" gets UnusedTemplate, every other group HeaderTemplate;
            // the item must be a Group.
            if ((item as Group).Name == "(Unused)")
                return UnusedTemplate;
            else
                return HeaderTemplate;
        }
    }

    /// <summary>
    /// noGroupExists stays true until a named group is found or created and turns true again when
    /// the last group is deleted; only CreateNewGroup and DeleteGroup raise its change notice.
    /// </summary>
    class GroupViewModel : INotifyPropertyChanged {
        public App mainApp;
        public bool noGroupExists { get; set; }

        private ObservableCollection<SpotLightData> allData;
        private ObservableCollection<Group> groups;
        private ObservableCollection<Group> unusedGroup;
        
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string info) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Splits the lamp array into named groups and one fixed "(Unused)" group. Null entries are
        /// skipped; lamps whose szGroup is empty, "None" or "Unused" go to the unused group, every
        /// other name gets a Group created on first use in array order. E.g. groups "A", "", "A",
        /// "B" give A with two lamps, B with one, and one unused lamp.
        /// </summary>
        public GroupViewModel(SpotLightData[] data, App app) {
            this.noGroupExists = true;
            this.mainApp = app;

            List<Group> groupList = new List<Group>();
            List<Group> unusedGroupList = new List<Group>();
            List<SpotLightData> allDataList = new List<SpotLightData>();

            Group uGroup = new Group();
            uGroup.Name = "(Unused)";
            uGroup.Data = new ObservableCollection<SpotLightData>();
            unusedGroupList.Add(uGroup);
            // The unused group cannot be deleted; named groups get CanDelete true.
            uGroup.CanDelete = false;

            foreach (SpotLightData o in data) {
                if (o != null) {
                    allDataList.Add(o);
                    if (o.szGroup != "") {
                        if (o.szGroup == "None" || o.szGroup == "Unused") {
                            o.group = uGroup;
                            uGroup.Data.Add(o);
                        } else {
                            Group temp = groupList.FirstOrDefault<Group>(x => x.Name == o.szGroup);
                            if (temp == null) {
                                temp = new Group();
                                temp.Name = o.szGroup;
                                temp.Data = new ObservableCollection<SpotLightData>();
                                temp.CanDelete = true;
                                groupList.Add(temp);
                            }
                            // Every lamp of the group feeds its Active (any lamp on) and its
                            // Brightness (the largest).
                            temp.Active |= o.iActive;
                            temp.Brightness = Math.Max(temp.Brightness, o.fBrightness);
                            o.group = temp;
                            temp.Data.Add(o);
                            this.noGroupExists = false;
                        }
                    } else {
                        o.group = uGroup;
                        uGroup.Data.Add(o);
                    }
                }
            }

            // The lists become observable collections only after the loop, so bound views see the
            // finished state.
            groups = new ObservableCollection<Group>(groupList);
            unusedGroup = new ObservableCollection<Group>(unusedGroupList);
            allData = new ObservableCollection<SpotLightData>(allDataList);
        }

        public ObservableCollection<SpotLightData> AllData {
            get {
                return allData;
            }
        }

        public ObservableCollection<Group> Groups {
            get {
                return groups;
            }
        }

        public ObservableCollection<Group> UnusedGroup {
            get {
                return unusedGroup;
            }
        }

        public void CreateNewGroup() {
            bool success = false;
            // Takes the first free name from "Group #0" to "Group #127": with "Group #0" and
            // "Group #2" present the new group is "Group #1". A new group starts on, at brightness
            // 1 and empty; with all 128 names taken it throws.
            for (int i = 0; i < 128; ++i) {
                string newGroupName = String.Format("Group #{0}", i);
                Group test = groups.FirstOrDefault<Group>(x => x.Name == newGroupName);
                if (test == null) {
                    Group newGroup = new Group();
                    newGroup.Name = newGroupName;
                    newGroup.Active = 1;
                    newGroup.Brightness = 1f;
                    newGroup.Data = new ObservableCollection<SpotLightData>();
                    groups.Add(newGroup);
                    success = true;
                    break;
                }
            }

            if (!success) {
                /* Should never happen */
                throw new Exception("No more Groups available...");
            }

            this.noGroupExists = false;
            this.NotifyPropertyChanged("noGroupExists");
        }
        
        public void DeleteGroup(Group g) {
            // Every lamp of the group goes to the unused group reset to "None", off, brightness 0,
            // a "Lamp #n" description and the default lamp settings, and is sent before the group
            // is removed.
            if (g != null) {
                ObservableCollection<SpotLightData> tempList = unusedGroup[0].Data;
                foreach (SpotLightData spotLightData in g.Data) {
                    spotLightData.szGroup = "None";
                    spotLightData.szDescription = String.Format("Lamp #{0}", spotLightData.iNumLight);
                    spotLightData.fBrightness = 0;
                    spotLightData.iActive = 0;
                    spotLightData.Reset(mainApp.m_DefaultDatum);
                    mainApp.m_sc.SetClientData(spotLightData);

                    /* Insert sorted by lamp number */
                    int i = 0;
                    // Finds the first unused lamp whose number is not smaller, e.g. lamp 5 into 1,
                    // 4, 9 lands at index 2, giving 1, 4, 5, 9; the order holds only if the list
                    // was sorted before.
                    for (; i < tempList.Count; ++i) {
                        if (tempList[i].iNumLight >= spotLightData.iNumLight) break;
                    }
                    unusedGroup[0].Data.Insert(i, spotLightData);
                }

                g.Data = null;
                groups.Remove(g);

                if (groups.Count < 1) {
                    this.noGroupExists = true;
                    this.NotifyPropertyChanged("noGroupExists");
                }
            }
        }
    }
}
