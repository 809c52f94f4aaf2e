/*
 * Holds an editable copy of one spotlight's settings for the dialog that binds to it. The
 * constructor and CopyFromDatum pull every field from a SpotLightData into plain properties,
 * widening floats to doubles. ResetDatum does the same from a freshly constructed SpotLightData.
 * Save is the only step that touches the stored lamp: it narrows the values back to float, writes
 * them into the object given at construction, sends that object through the app's m_sc and asks
 * the app to refresh its groups. Property setters raise no change notification, so the view
 * updates only when NotifyPropertyChanged is called after a bulk change.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using Xceed.Wpf.Toolkit;
using System.Windows;
using System.Xml.Serialization;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace ValdeTra
{
    public class SpotLightViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The lamp passed to the constructor. Save writes into this same object, so any other
        /// holder of the reference sees the saved values, while CopyFromDatum and ResetDatum leave
        /// it untouched.
        /// </summary>
        private SpotLightData m_datum;
        private App m_app;

        public SpotLightViewModel(SpotLightData datum, App app)
        {
            this.m_datum = datum;
            this.m_app = app;
            CopyFromDatum(datum);
        }

        #region Events

        /// <summary>
        /// These events allow us to easily reuse this viewmodel in either a DialogWindow or a DocumentWindow
        /// </summary>
        public event EventHandler CloseEvent;
        public void OnCloseEvent()
        {
            // The null check lets the event be raised with no subscribers without throwing; the
            // other raisers below work the same way.
            if (CloseEvent != null)
                CloseEvent(this, EventArgs.Empty);
        }

        public event EventHandler ProjectWasInitialized;
        public void OnProjectInitialized()
        {
            if (ProjectWasInitialized != null)
                ProjectWasInitialized(this, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// Overwrites every edited property except SelectedGroup; it changes only this view model,
        /// never m_datum, and raises no PropertyChanged itself.
        /// </summary>
        public void CopyFromDatum(SpotLightData newData)
        {
            this.HasModel = newData.HasModel;
            this.Group = newData.Group;
            this.Description = newData.Description;

            this.Brightness = newData.Brightness;
            this.VisibleByVCOnly = newData.VisibleByVCOnly;
            this.OverbrightEffect = newData.OverbrightEffect;

            this.Position_X = newData.Position_X;
            this.Position_Y = newData.Position_Y;
            this.Position_Z = newData.Position_Z;

            this.Pitch = newData.Pitch;
            this.Heading = newData.Heading;

            this.OuterAngle = newData.OuterAngle;
            this.InnerAngle = newData.InnerAngle;

            this.Range = newData.Range;
            this.FalloffExponent = newData.FalloffExponent;

            this.DiffuseColourDay = newData.DiffuseColourDay;
            this.DiffuseColourNight = newData.DiffuseColourNight; 
        }

        public void ResetDatum()
        {
            // A new SpotLightData supplies the defaults, and nothing is sent to the app until Save
            // runs.
            CopyFromDatum(new SpotLightData());
        }

        /// <summary>
        /// Writes the dialog's values into the lamp it was made with, sends the lamp and refreshes the
        /// groups view.
        /// </summary>
        public void Save()
        {
            m_datum.HasModel = this.HasModel;
            m_datum.Group = this.Group;
            m_datum.Description = this.Description;

            // Each numeric value narrows from double to float, so precision beyond float is lost:
            // 1.23456789 is stored as about 1.2345679.
            m_datum.Brightness = (float)this.Brightness;
            m_datum.VisibleByVCOnly = this.VisibleByVCOnly;
            m_datum.OverbrightEffect = this.OverbrightEffect;

            m_datum.Position_X = (float)this.Position_X;
            m_datum.Position_Y = (float)this.Position_Y;
            m_datum.Position_Z = (float)this.Position_Z;

            m_datum.Pitch = (float)this.Pitch;
            m_datum.Heading = (float)this.Heading;

            m_datum.OuterAngle = (float)this.OuterAngle;
            m_datum.InnerAngle = (float)this.InnerAngle;

            m_datum.Range = (float)this.Range;
            m_datum.FalloffExponent = (float)this.FalloffExponent;

            m_datum.DiffuseColourDay = this.DiffuseColourDay;
            m_datum.DiffuseColourNight = this.DiffuseColourNight;

            // The send happens only after every field is written, so the client receives the
            // complete edit in one object.
            m_app.m_sc.SetClientData(m_datum);
            m_app.RefreshGroups();
        }

        public bool CanSave()
        {
            // Always true, so saving is never blocked here; CanExportCFG below behaves the same.
            return true;
        }

        public bool CanExportCFG()
        {
            return true;
        }

        public int SelectedGroup { get; set; }
        public bool HasModel { get; set; }
        public string Group { get; set; }
        public string Description { get; set; }

        public double Brightness { get; set; }
        public bool VisibleByVCOnly { get; set; }
        public bool OverbrightEffect { get; set; }

        public double Position_X { get; set; }
        public double Position_Y { get; set; }
        public double Position_Z { get; set; }

        public double Pitch { get; set; }
        public double Heading { get; set; }

        public double OuterAngle { get; set; }
        public double InnerAngle { get; set; }

        public double Range { get; set; }
        public double FalloffExponent { get; set; }
        
        public Color DiffuseColourDay { get; set; }
        public Color DiffuseColourNight { get; set; }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with whatever name it is given; NotifyPropertyChanged below is
        /// the public entry point the window uses.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        public void NotifyPropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(propertyName);
        }

        #endregion
    }

}
